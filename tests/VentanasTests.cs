/*
 * Drives the program's main window and each window it opens, with every test body run through
 * Ui.Ejecutar on the shared UI thread. Abrir sets the login post data, shows SuAdministrador,
 * finds a button by its text inside the browser control and clicks it, then waits for a form of
 * the expected type. EsperarPagina waits for the page text and then for the splash form to close.
 * Ui.Respuesta answers message boxes, Ui.Mensajes records their texts, and Ui.Dialogo fills a file
 * dialog. Assertions read open forms and Program statics after each click.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gecko;
using Xunit;

namespace WelteVan.Tests
{
    /// <summary>
    /// Each window that the main window opens, reached by clicking the portal stand-in's panel.
    /// </summary>
    public class VentanasTests
    {
        private static Control Boton(GeckoWebBrowser navegador, string texto)
        {
            Control boton = null;
            // Searches only two levels below the browser, its children and their children, and
            // polls until a control whose Text equals texto appears. The assignment inside the
            // lambda carries the found control out. Ui.Esperar throws TimeoutException after its
            // 15 second default.
            Ui.Esperar(() => (boton = navegador.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).FirstOrDefault(c => c.Text == texto)) != null);
            return boton;
        }

        private static string Pagina(GeckoWebBrowser navegador)
        {
            // Single throws unless the browser holds exactly one TextBox; the loaded page is read
            // from that box's text.
            return navegador.Controls.OfType<TextBox>().Single().Text;
        }

        private static GeckoWebBrowser Navegador(Form ventana)
        {
            return ventana.Controls.OfType<GeckoWebBrowser>().Single();
        }

        /// <summary>Opens the main window as Login does and clicks one of its panel's buttons.</summary>
        private static Form Abrir(string boton, Type tipo)
        {
            // Set before the main window is shown, as Login does before opening it.
            Program.postString = "user=prueba&pass=secreta&net=yes";
            new SuAdministrador().Show();
            ((Button)Boton(SuAdministrador.geckoWebBrowser1, boton)).PerformClick();
            Form ventana = null;
            // Compares the exact type, so a subclass of tipo would not match.
            Ui.Esperar(() => (ventana = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == tipo)) != null);
            return ventana;
        }

        private static void EsperarPagina(Form ventana, string ruta)
        {
            // Matches by substring, e.g. ruta "/web/inicio" waits for text containing "Página
            // /web/inicio".
            Ui.Esperar(() => Pagina(Navegador(ventana)).Contains("Página " + ruta));
            // Waiting for the splash to go keeps the next steps from running while it is still on
            // screen.
            Ui.Esperar(() => Ui.Formulario<SplashForm>() == null);
        }

        [Theory]
        [InlineData("web", typeof(Web), "/web/inicio")]
        [InlineData("email", typeof(Email), "/webmail/inicio")]
        [InlineData("editor", typeof(Editor), "/editor/inicio")]
        [InlineData("documento", typeof(Documento), "/documento/inicio")]
        [InlineData("agenda", typeof(Agenda), "/agenda/inicio")]
        [InlineData("tickets", typeof(Tickets), "/tickets/inicio")]
        public void CadaBotonAbreSuVentanaConSuPagina(string boton, Type tipo, string ruta)
        {
            Ui.Ejecutar(() => EsperarPagina(Abrir(boton, tipo), ruta));
        }

        [Theory]
        [InlineData(DialogResult.No, true)]
        [InlineData(DialogResult.Yes, false)]
        public void EditorPreguntaAntesDeCerrar(DialogResult respuesta, bool sigueAbierto)
        {
            Ui.Ejecutar(() =>
            {
                var editor = Abrir("editor", typeof(Editor));
                EsperarPagina(editor, "/editor/inicio");
                // Set only after the page has loaded, so the chosen answer goes to the close
                // prompt alone.
                Ui.Respuesta = respuesta;
                editor.Close();
                // The timer in Ui.Ejecutar answers the prompt while Close runs, so exactly one
                // text is recorded.
                Assert.Equal(new[] { "¿Está seguro de salir?" }, Ui.Mensajes);
                // No cancels the close and Yes lets it go, matching the inline data.
                Assert.Equal(sigueAbierto, Ui.Formulario<Editor>() != null);
            });
        }

        /// <summary>Closing the main window ends the program: the editor closes without asking.</summary>
        [Fact]
        public void EditorSeCierraAlSalirDelPrograma()
        {
            Ui.Ejecutar(() =>
            {
                EsperarPagina(Abrir("editor", typeof(Editor)), "/editor/inicio");
                // The indexer finds the main window by its form name.
                Application.OpenForms["Weltevan"].Close();
                // Application.Exit posts a quit message, which the program's loop would end on:
                // it is taken here, so that it does not end the next test's message box.
                Application.DoEvents();
                Assert.Null(Ui.Formulario<Editor>());
                // No prompt was recorded, so the editor closed without asking.
                Assert.Empty(Ui.Mensajes);
            });
        }

        /// <summary>
        /// rel="btnweltevan" keeps the url and brings the open main window forward, or opens a
        /// new one when there is none.
        /// </summary>
        [Theory]
        [InlineData(typeof(Agenda), "agenda")]
        [InlineData(typeof(Tickets), "tickets")]
        public void BotonWeltevanTraeLaVentanaPrincipal(Type tipo, string boton)
        {
            Ui.Ejecutar(() =>
            {
                var ventana = Abrir(boton, tipo);
                // Kept for an identity comparison after the click.
                var principal = Application.OpenForms["Weltevan"];
                var volver = (Button)Boton(Navegador(ventana), "Volver a WelteVan");
                volver.PerformClick();
                // Single also proves the click opened no second main window.
                Assert.Same(principal, Application.OpenForms.OfType<SuAdministrador>().Single());
                Assert.EndsWith("/net/panel", Program.url_email);

                // Disposing takes it out of OpenForms, so the second click has to open a new one.
                principal.Dispose();
                volver.PerformClick();
                Assert.NotSame(principal, Application.OpenForms.OfType<SuAdministrador>().Single());
            });
        }

        [Fact]
        public void GestionMuestraLaComunidadYCambiaDePanel()
        {
            Ui.Ejecutar(() =>
            {
                // Set before opening so Gestion shows it in textBox1.
                Program.admin_estate_id = "77";
                var gestion = Abrir("Gestión comunidad 12", typeof(Gestion));
                // The button reads "comunidad" and the title "Comunidad", both carrying the number
                // 12 that textBox2 shows.
                Assert.Equal("Gestión Comunidad 12", gestion.Text);
                var datos = gestion.Controls["tabDatos"];
                var departamentos = gestion.Controls["tabDepartamentos"];
                // The text boxes sit in the first child container of the data tab.
                Assert.Equal("77", datos.Controls[0].Controls["textBox1"].Text);
                Assert.Equal("12", datos.Controls[0].Controls["textBox2"].Text);
                ((Button)gestion.Controls["btnDepartamentos"]).PerformClick();
                // Each button shows its own tab and hides the other one.
                Assert.True(departamentos.Visible && !datos.Visible);
                ((Button)gestion.Controls["btnDatos"]).PerformClick();
                Assert.True(datos.Visible && !departamentos.Visible);
            });
        }

        [Fact]
        public void EnlaceDeDescargaGuardaElFichero()
        {
            string destino = Path.Combine(Path.GetTempPath(), "adjunto_prueba.txt");
            // Removes any file from an earlier run, so the final read proves this run's save;
            // File.Delete does not throw when the file is missing.
            File.Delete(destino);
            // Declared outside Ejecutar so the count can be checked after the forms are disposed.
            int dialogos = 0;
            Ui.Ejecutar(() =>
            {
                // A window opened before, and closed, leaves one save per download.
                EsperarPagina(Abrir("email", typeof(Email)), "/webmail/inicio");
                Ui.Formulario<Email>().Close();
                var email = Abrir("email", typeof(Email));
                EsperarPagina(email, "/webmail/inicio");
                Action<Form> guardar = null;
                Ui.Dialogo = guardar = dialogo =>
                {
                    // Ui clears Dialogo before calling it, so the handler reinstalls itself to
                    // catch any further dialog.
                    Ui.Dialogo = guardar;
                    var controles = Ui.Todos(dialogo).ToList();
                    // Any second dialog is cancelled so the test goes on, and the count then fails
                    // the check after Ejecutar.
                    if (++dialogos > 1)
                    {
                        // Replace drops the mnemonic marker, e.g. "&Cancel" becomes "Cancel".
                        controles.OfType<Button>().First(b => b.Text.Replace("&", "") == "Cancel").PerformClick();
                        return;
                    }
                    // The first non-empty combo box holds the proposed file name.
                    Assert.Equal("adjunto.txt", controles.OfType<ComboBox>().First(c => c.Text != "").Text);
                    // A full path in the name box saves into the temporary folder.
                    controles.OfType<ComboBox>().First(c => c.Text != "").Text = destino;
                    controles.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                };
                ((Button)Boton(Navegador(email), "Descargar adjunto")).PerformClick();
            });
            Assert.Equal(1, dialogos);
            // The file holds exactly the attachment text, newline included.
            Assert.Equal("Adjunto de prueba\n", File.ReadAllText(destino));
        }

        /// <summary>
        /// New-window requests from Email: another webmail page opens Correo, a Raw page a popup
        /// the size of the working area, an outside address goes to Process.Start (the system's
        /// handler, which Mono 6.8 here fails to launch: see the README), anything else nothing.
        /// </summary>
        [Theory]
        [InlineData("Otra página del correo", "Correo")]
        [InlineData("Mensaje original", "Raw")]
        [InlineData("Enlace externo", "Externo")]
        [InlineData("Enlace FTP", null)]
        public void EmailRepartePeticionesDeVentanaNueva(string enlace, string destino)
        {
            Ui.Ejecutar(() =>
            {
                var email = Abrir("email", typeof(Email));
                EsperarPagina(email, "/webmail/inicio");
                // Snapshot of the open forms, so the forms the click opens can be found by
                // difference.
                var antes = Application.OpenForms.Cast<Form>().ToList();
                var boton = (Button)Boton(Navegador(email), enlace);
                // For an outside address the click throws Win32Exception, because Process.Start
                // fails to launch the system's handler here.
                if (destino == "Externo")
                    Assert.Throws<System.ComponentModel.Win32Exception>(() => boton.PerformClick());
                else
                    boton.PerformClick();
                // Except compares form references, leaving only the forms the click opened.
                var nuevas = Application.OpenForms.Cast<Form>().Except(antes).ToList();
                if (destino == "Correo")
                {
                    EsperarPagina(nuevas.OfType<Correo>().Single(), "/webmail/bandeja/2");
                    // Opening Correo stores the requested webmail address in Program.url_webmail.
                    Assert.Equal("http://127.0.0.1:8765/webmail/bandeja/2", Program.url_webmail);
                }
                else if (destino == "Raw")
                    Assert.Equal(Screen.GetWorkingArea(email).Size, nuevas.Single(f => f.Text.EndsWith("/webmail/bandeja/Raw/1")).ClientSize);
                else
                    Assert.Empty(nuevas);
            });
        }
    }
}
