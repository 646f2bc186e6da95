/*
 * Shows the page at Program.url_documento in a maximized embedded Gecko browser, with the splash
 * screen covering the wait until a document finishes loading.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gecko;
using Gecko.Events;

namespace WelteVan
{
    public class Documento : Form
    {
        private GeckoWebBrowser geckoWebBrowser1;
        private IContainer components = null;

        public Documento()
        {
            InitializeComponent();

            // The Gecko engine is initialized in the constructor, after the designer code has
            // created the browser control and before Load navigates.
            Xpcom.Initialize("Firefox");
        }

        #region Eventos

        private void Documento_Load(object sender, EventArgs e)
        {
            SplashForm.ShowSplashScreen();
            
            geckoWebBrowser1.Navigate(Program.url_documento);

            // The handler is attached after Navigate is called, so the splash closes on a
            // completed document.
            geckoWebBrowser1.DocumentCompleted += browser_DocumentCompleted;
        }

        private void browser_DocumentCompleted(object sender, EventArgs e)
        {
            // The splash is closed only when a SplashForm is still open, so later completed
            // documents do nothing.
            foreach (Form fm in Application.OpenForms)
            {
                if (fm.GetType() == typeof(SplashForm))
                {
                    SplashForm.CloseForm();
                    break;
                }
            }
        }
        #endregion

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Documento));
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
            // Documento
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Controls.Add(this.geckoWebBrowser1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Documento";
            this.Text = "Documento";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Documento_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
