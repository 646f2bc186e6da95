/*
 * Shows a maximized embedded Gecko browser that loads Program.url_agenda behind a splash screen
 * and launches the main window from page clicks. Load shows the splash and starts navigation. A
 * finished document closes the splash if it is still open. Clicking an element with rel
 * "btnweltevan" stores its url attribute in Program.url_email, then reuses or creates the main
 * form.
 */
using WelteVan;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows.Forms;
using Gecko;
using System.Net.Cache;

namespace WelteVan
{
    public partial class Agenda : Form
    {
        public Agenda()
        {
            InitializeComponent();
        }
        private void Agenda_Load(object sender, EventArgs e)
        {
            SplashForm.ShowSplashScreen();
            geckoWebBrowser1.Navigate(Program.url_agenda);
            // The handler is attached after Navigate starts and runs for every completed document,
            // so later page loads check for a splash as well.
            geckoWebBrowser1.DocumentCompleted += browser_DocumentCompleted;
        }
        private static void browser_DocumentCompleted(object sender, EventArgs e)
        {
            foreach (Form s in Application.OpenForms)
            {
                // The splash is closed only when a SplashForm is actually open, so completions
                // after the first one do nothing.
                if (s.GetType() == typeof(SplashForm))
                {
                    SplashForm.CloseForm();
                    break;
                }
            }
        }

        private void geckoWebBrowser1_DomClick(object sender, DomMouseEventArgs e)
        {
            var rel = e.Target.CastToGeckoElement().GetAttribute("rel");
            // Only page elements with rel "btnweltevan" react. Their url attribute is stored
            // before the main window is opened or brought forward.
            if(rel == "btnweltevan")
            {
                Program.url_email = e.Target.CastToGeckoElement().GetAttribute("url");
                // SingleOrDefault throws if two open forms are named Weltevan. A form with that
                // name that is not a SuAdministrador is left as it is.
                var existe = Application.OpenForms.OfType<Form>().Where(pre => pre.Name == "Weltevan").SingleOrDefault();
                if (existe != null)
                {
                    SuAdministrador principal = Application.OpenForms["Weltevan"] as SuAdministrador;
                    if (principal != null)
                    {
                        principal.Focus();
                        principal.WindowState = FormWindowState.Maximized;
                    }
                }
                else
                {
                    var principal = new SuAdministrador();
                    principal.Show();
                }
            }
        }
    }
}
