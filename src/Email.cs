/*
 * Opens the webmail page at Program.url_email in a maximized Gecko browser, behind the splash
 * screen until a document completes. A click on a marked link stores its url attribute back in
 * Program.url_email and brings up the main SuAdministrador form, opening it if needed. New-window
 * requests are sent to the system handler, to a new Correo form through Program.url_webmail, or
 * opened as a Gecko window sized to the screen. Downloads go through SuAdministrador's static
 * handler.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gecko;

namespace WelteVan
{
    /// <summary>
    /// Webmail window. Links marked rel="btnweltevan" are passed to the main form, and new-window
    /// requests are routed by URL.
    /// </summary>
    public class Email : Form
    {
        private GeckoWebBrowser geckoWebBrowser1;
        private IContainer components = null;

        public Email()
        {
            InitializeComponent();
        }

        #region Eventos

        private void Email_Load(object sender, EventArgs e)
        {
            SplashForm.ShowSplashScreen();

            geckoWebBrowser1.Navigate(Program.url_email);

            geckoWebBrowser1.DocumentCompleted += browser_DocumentCompleted;
            geckoWebBrowser1.CreateWindow += browser_CreateWindow;

            // The event is static: the handler is removed first, so each download is saved once
            // however many times this window has opened.
            LauncherDialog.Download -= SuAdministrador.LauncherDialog_Download;
            LauncherDialog.Download += SuAdministrador.LauncherDialog_Download;
        }

        private static void browser_DocumentCompleted(object sender, EventArgs e)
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
        /// Runs on every click in the page and only reads the rel attribute of the clicked element;
        /// clicks on anything else have no effect.
        /// </summary>
        private void geckoWebBrowser1_DomClick(object sender, DomMouseEventArgs e)
        {
            string atr_rel = e.Target.CastToGeckoElement().GetAttribute("rel");

            if (atr_rel == "btnweltevan")
            {
                // The stored url is what any Email window opened later navigates to in its Load
                // handler.
                Program.url_email = e.Target.CastToGeckoElement().GetAttribute("url");

                // SingleOrDefault throws if more than one open form is named "Weltevan".
                Form formulario = (from pre in Application.OpenForms.OfType<Form>() where pre.Name == "Weltevan" select pre).SingleOrDefault();
                if (formulario != null)
                {
                    // If the open form named "Weltevan" is not a SuAdministrador, F is null and
                    // the click does nothing more.
                    SuAdministrador F = Application.OpenForms["Weltevan"] as SuAdministrador;
                    if (F != null)
                    {
                        F.Focus();
                        F.WindowState = FormWindowState.Maximized;
                    }
                }
                else
                {
                    SuAdministrador F = new SuAdministrador();
                    F.Show();
                }
            }            
        }

        /// <summary>
        /// Three routes: a URL without "/webmail/" never opens in Gecko, a webmail URL without
        /// "/Raw/" opens in a new Correo form, and a webmail "/Raw/" URL opens as a Gecko window as
        /// large as the working area of this window's screen.
        /// </summary>
        private void browser_CreateWindow(object sender, GeckoCreateWindowEventArgs e)
        {
            int indexOfWebMail = e.Uri.ToString().IndexOf("/webmail/");
            int indexOfRaw = e.Uri.ToString().IndexOf("/Raw/");
            if (indexOfWebMail == -1)
            {
                e.Cancel = true;
                // Only http, https and mailto links are handed to Process.Start; any other scheme,
                // or a relative URL, is dropped without opening anything.
                if (EsEnlaceExterno(e.Uri.ToString()))
                {
                    Process.Start(e.Uri.ToString());
                }
            }
            else
            {
                if (indexOfRaw == -1)
                {
                    e.Cancel = true;
                    // The Correo form is handed the URL through this shared field, so it has to be
                    // set before the form is created.
                    Program.url_webmail = e.Uri.ToString();
                    Correo F = new Correo();
                    F.Show();
                }
                else
                {
                    Rectangle workingArea = Screen.GetWorkingArea(this);
                    e.InitialWidth = workingArea.Width;
                    e.InitialHeight = workingArea.Height;
                }
            }
        }

        /// <summary>
        /// True only for an absolute URI whose scheme is http, https or mailto; a relative address
        /// fails TryCreate and returns false.
        /// </summary>
        private static bool EsEnlaceExterno(string uri)
        {
            Uri destino;
            if (!Uri.TryCreate(uri, UriKind.Absolute, out destino))
            {
                return false;
            }
            return destino.Scheme == Uri.UriSchemeHttp
                || destino.Scheme == Uri.UriSchemeHttps
                || destino.Scheme == Uri.UriSchemeMailto;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Email));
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
            this.geckoWebBrowser1.DomClick += new EventHandler<DomMouseEventArgs>(this.geckoWebBrowser1_DomClick);
            // 
            // Email
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Controls.Add(this.geckoWebBrowser1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Email";
            this.Text = "Correos";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Email_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
