/*
 * Shows the page at Program.url_editor in a maximized embedded Gecko browser, behind the splash
 * screen until a document completes loading, and asks the user to confirm before the window
 * closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gecko;
using Gecko.Events;

namespace WelteVan
{
    public class Editor : Form
    {
        private GeckoWebBrowser geckoWebBrowser1;
        private IContainer components = null;

        public Editor()
        {
            InitializeComponent();

            // Initializing Gecko here, after the designer code, comes before Load navigates the
            // browser.
            Xpcom.Initialize("Firefox");
        }

        #region Eventos

        private void Editor_Load(object sender, System.EventArgs e)
        {
            SplashForm.ShowSplashScreen();

            geckoWebBrowser1.Navigate(Program.url_editor);

            // Each completed document closes the splash screen if one is still open; later
            // completions find none and do nothing.
            geckoWebBrowser1.DocumentCompleted += browser_DocumentCompleted;
            
        }
        
        private void browser_DocumentCompleted(object sender, System.EventArgs e)
        {
            foreach (Form fm in Application.OpenForms)
            {
                if (fm.GetType() == typeof(SplashForm))
                {
                    SplashForm.CloseForm();
                    break;
                }
            }
        }

        /// <summary>
        /// A close started by the user succeeds only after answering Yes, and one of undetermined
        /// cause is cancelled. Any other (the program's exit, the task manager, Windows shutdown)
        /// goes ahead.
        /// </summary>
        private void Editor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                DialogResult result = MessageBox.Show("¿Está seguro de salir?", "Cerrar Editor", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    // The close is held while Stop halts any page still loading, then allowed
                    // again, so the window closes with the browser stopped.
                    e.Cancel = true;
                    geckoWebBrowser1.Stop();
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else if (e.CloseReason == CloseReason.None)
            {
                e.Cancel = true;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Editor));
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
            // Editor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Controls.Add(this.geckoWebBrowser1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Editor";
            this.Text = "Editor";
            this.WindowState = FormWindowState.Maximized;
            this.FormClosing += new FormClosingEventHandler(this.Editor_FormClosing);
            this.Load += new System.EventHandler(this.Editor_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
