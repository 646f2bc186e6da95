using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gecko;

namespace WelteVan
{
    /// <summary>
    /// Ventana de una página del webmail (Program.url_webmail), con la pantalla de carga mientras
    /// se abre.
    /// </summary>
    public class Correo : Form
    {
        private GeckoWebBrowser geckoWebBrowser1;
        private IContainer components = null;

        public Correo()
        {
            InitializeComponent();
        }

        private void Correo_Load(object sender, EventArgs e)
        {
            // The splash covers the page while it loads; browser_DocumentCompleted closes it.
            SplashForm.ShowSplashScreen();
            geckoWebBrowser1.Navigate(Program.url_webmail);
            geckoWebBrowser1.DocumentCompleted += browser_DocumentCompleted;
        }

        private void browser_DocumentCompleted(object sender, EventArgs e)
        {
            // The handler stays subscribed, so later documents loaded in the browser run this too;
            // by then no splash is open and the loop finds nothing to close.
            foreach (Form fm in Application.OpenForms)
            {
                if (fm.GetType() == typeof(SplashForm))
                {
                    SplashForm.CloseForm();
                    break;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Correo));
            this.geckoWebBrowser1 = new GeckoWebBrowser();
            this.SuspendLayout();
            // 
            // geckoWebBrowser1
            // 
            this.geckoWebBrowser1.Dock = DockStyle.Fill;
            this.geckoWebBrowser1.Location = new Point(0, 0);
            this.geckoWebBrowser1.Name = "geckoWebBrowser1";
            this.geckoWebBrowser1.NoDefaultContextMenu = true;
            this.geckoWebBrowser1.Size = new Size(284, 261);
            this.geckoWebBrowser1.TabIndex = 0;
            this.geckoWebBrowser1.UseHttpActivityObserver = false;
            // 
            // Correo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Controls.Add(this.geckoWebBrowser1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Correo";
            this.Text = "Correo";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Correo_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
