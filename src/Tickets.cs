using System;
using System.Linq;
using System.Windows.Forms;
using Gecko;
using Gecko.Events;
using MySql.Data.MySqlClient;

namespace WelteVan
{
    public class Tickets : Form
    {


        public Tickets()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The splash is shown before navigating so it covers the page until the first document
        /// completes.
        /// </summary>
        private void Tickets_Load(object sender, EventArgs e)
        {
            SplashForm.ShowSplashScreen();
            geckoWebBrowser1.Navigate(Program.url_tickets);
            // This handler is also attached in InitializeComponent, so it runs twice for each
            // completed document.
            geckoWebBrowser1.DocumentCompleted += new EventHandler<GeckoDocumentCompletedEventArgs>(geckoWebBrowser1_DocumentCompleted);
        }

        //cierra el form splash cuando termina de visualizarse el institucional
        void geckoWebBrowser1_DocumentCompleted(object sender, GeckoDocumentCompletedEventArgs e)
        {
            
            // CloseForm is called only while a SplashForm is open, so later completions do
            // nothing.
            foreach (Form form2 in Application.OpenForms)
            {
                if (form2.GetType() == typeof(SplashForm))
                {
                    SplashForm.CloseForm();
                    break;
                }
            }
        }


        /// <summary>
        /// Si el usuario pincha en el btn para entrar a weltevan lo lleva hacia alli
        /// o en caso de estar ya dentro, le surge un mensaje para seguir en la web o irpara entrar en Weltevan
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void geckoWebBrowser1_DomClick(object sender, DomMouseEventArgs e)
        {
            // Only elements with rel="btnweltevan" react; their url attribute is stored in
            // Program.url_email before the form is focused or created.
            string rel = e.Target.CastToGeckoElement().GetAttribute("rel");
            if (rel == "btnweltevan")
            {
                Program.url_email = e.Target.CastToGeckoElement().GetAttribute("url");

                // SingleOrDefault throws if more than one open form is named Weltevan. If the
                // named form is not a SuAdministrador, nothing happens.
                Form welteVan = Application.OpenForms.OfType<Form>().SingleOrDefault(pre => pre.Name == "Weltevan");
                if (welteVan != null)
                {
                    SuAdministrador form1 = Application.OpenForms["Weltevan"] as SuAdministrador;
                    if (form1 != null)
                    {
                        form1.Focus();
                        form1.WindowState = FormWindowState.Maximized;
                    }
                }
                else
                {
                    SuAdministrador weltevan = new SuAdministrador();
                    weltevan.Show();
                }
            }
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tickets));
            this.geckoWebBrowser1 = new Gecko.GeckoWebBrowser();
            this.SuspendLayout();
            // 
            // geckoWebBrowser1
            // 
            this.geckoWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.geckoWebBrowser1.Location = new System.Drawing.Point(0, 0);
            this.geckoWebBrowser1.Name = "geckoWebBrowser1";
            this.geckoWebBrowser1.NoDefaultContextMenu = true;
            this.geckoWebBrowser1.Size = new System.Drawing.Size(284, 261);
            this.geckoWebBrowser1.TabIndex = 0;
            this.geckoWebBrowser1.UseHttpActivityObserver = false;
            this.geckoWebBrowser1.DocumentCompleted += new System.EventHandler<Gecko.Events.GeckoDocumentCompletedEventArgs>(this.geckoWebBrowser1_DocumentCompleted);
            this.geckoWebBrowser1.DomClick += new System.EventHandler<Gecko.DomMouseEventArgs>(this.geckoWebBrowser1_DomClick);
            // 
            // Tickets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.geckoWebBrowser1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Tickets";
            this.Text = "Tickets";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Tickets_Load);
            this.ResumeLayout(false);

        }
        private Gecko.GeckoWebBrowser geckoWebBrowser1;
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
