/*
 * Shows Program.url_web maximized in an embedded Gecko browser, covering the load with the splash
 * screen.
 */
using System;
using System.Windows.Forms;
using Gecko;
using Gecko.Events;
using MySql.Data.MySqlClient;

namespace WelteVan
{
    public class Web : Form
    {

        public Web()
        {
            InitializeComponent();
        }

        private void Web_Load(object sender, EventArgs e)
        {
            // Called before Navigate; it returns only once the splash is shown, so even a quick
            // completion finds it open and closes it.
            SplashForm.ShowSplashScreen();
            geckoWebBrowser1.Navigate(Program.url_web);
            // The completion handler is attached here, not in InitializeComponent.
            geckoWebBrowser1.DocumentCompleted += new EventHandler<GeckoDocumentCompletedEventArgs>(browser_DocumentCompleted);
        }
        void browser_DocumentCompleted(object sender, EventArgs e)
        {

            // DocumentCompleted can fire for later documents too; once the splash is closed it is
            // no longer in OpenForms, so those calls do nothing.
            foreach (Form form2 in Application.OpenForms)
            {
                if (form2.GetType() == typeof(SplashForm))
                {
                    SplashForm.CloseForm();
                    break;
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
            // components is never assigned in this form, so only the base form is disposed.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Web));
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
            // 
            // Web
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.geckoWebBrowser1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Web";
            this.Text = "Web";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Web_Load);
            this.ResumeLayout(false);

        }
        private Gecko.GeckoWebBrowser geckoWebBrowser1;
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
