using System;
using System.Net;
using System.Windows.Forms;
using Gecko;
using WelteVan.Properties;

namespace WelteVan
{
    /// <summary>
    /// Ventana principal: muestra el panel web y abre las demás ventanas según el atributo rel
    /// del elemento pulsado.
    /// </summary>
    public partial class SuAdministrador : Form
    {
        // Mensaje que difunde un segundo arranque (Program.Main); user32 solo existe en Windows.
        private static readonly int WM_SHOWME = Environment.OSVersion.Platform == PlatformID.Win32NT
            ? Program.RegisterWindowMessage("WM_SUADMINISTRADOR") : 0;

        public SuAdministrador()
        {
            InitializeComponent();

            Xpcom.Initialize("Firefox");
        }

        private void SuAdministrador_Load(object sender, EventArgs e)
        {
            SplashForm.ShowSplashScreen();

            // Login en la web con los datos de Program.postString
            geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/net/Login?" + Program.postString);

            geckoWebBrowser1.DocumentCompleted += browser_DocumentCompleted;
        }

        /// <summary>
        /// This runs on every completed document, not just the first; once the splash is closed the
        /// search finds none and nothing happens.
        /// </summary>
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

        protected override void WndProc(ref Message m)
        {
            // Off Windows WM_SHOWME stays 0, the number of WM_NULL, so the first test keeps that
            // message from bringing the window forward.
            if (WM_SHOWME != 0 && m.Msg == WM_SHOWME)
            {
                Focus();
                WindowState = FormWindowState.Maximized;
            }
            base.WndProc(ref m);
        }

        private void SuAdministrador_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This is the main window: closing it ends the application and every window opened
            // from it.
            Application.Exit();
        }

        private void geckoWebBrowser1_DomClick(object sender, DomMouseEventArgs e)
        {
            GeckoElement elemento = e.Target.CastToGeckoElement();
            string rel = elemento.GetAttribute("rel");

            // The rel values are compared exactly, so an element with no rel or another value
            // opens nothing. Every matching click opens a new window, so two clicks give two.
            if (rel == "btnweb")
            {
                Program.url_web = elemento.GetAttribute("url");
                new Web().Show();
            }
            if (rel == "btnemail")
            {
                Program.url_email = elemento.GetAttribute("url");
                new Email().Show();
            }
            if (rel == "btneditor")
            {
                Program.url_editor = elemento.GetAttribute("url");
                new Editor().Show();
            }
            if (rel == "btndocumento")
            {
                Program.url_documento = elemento.GetAttribute("url");
                new Documento().Show();
            }
            if (rel == "btnagenda")
            {
                Program.url_agenda = elemento.GetAttribute("url");
                new Agenda().Show();
            }
            if (rel == "btntickets")
            {
                Program.url_tickets = elemento.GetAttribute("url");
                new Tickets().Show();
            }
            if (rel == "btnimportar")
            {
                Program.import = elemento.GetAttribute("import");
                new Importar().Show();
            }
            if (rel == "btngestion")
            {
                Program.idcom = elemento.GetAttribute("idcom");
                new Gestion().Show();
            }
            if (rel == "btnexportar")
            {
                new NetFincas().Show();
            }
        }

        /// <summary>
        /// Guarda la descarga en el fichero que elija el usuario.
        /// </summary>
        public static void LauncherDialog_Download(object sender, LauncherDialogEvent e)
        {
            SaveFileDialog dialogo = new SaveFileDialog();
            dialogo.FileName = e.Filename;
            dialogo.Title = "Guardar descarga";

            // Cancelling the dialog downloads nothing.
            if (dialogo.ShowDialog() == DialogResult.OK)
            {
                using (WebClient cliente = new WebClient())
                {
                    // A new WebClient fetches the URL again, without the browser's cookies, and
                    // blocks until the file is written; a failed download throws out of this
                    // handler.
                    cliente.DownloadFile(e.Url, dialogo.FileName);
                }
            }
        }
    }
}
