using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelteVan.Tests
{
    /// <summary>
    /// Runs a test on its own STA thread with a message loop, closes every MessageBox it shows
    /// (keeping their texts in Mensajes) and disposes the forms it leaves open.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Mensajes = new List<string>();

        /// <summary>The answer given to each MessageBox.</summary>
        public static DialogResult Respuesta;

        /// <summary>Fills the next other modal dialog (a file dialog) that opens.</summary>
        public static Action<Form> Dialogo;

        private static bool configurado;

        /// <summary>
        /// Mono's settings provider reads the entry assembly's config (the test host's), so the
        /// program's App.config, copied beside the tests, is loaded into its settings here. Mono
        /// initializes Program's statics when it compiles a method that reads them, so this
        /// method and Ejecutar must not touch Program.
        /// </summary>
        private static void CargarConfiguracion()
        {
            if (configurado) return;
            configurado = true;
            
            var seccion = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/WelteVan.Properties.Settings");
            foreach (SettingElement ajuste in seccion.Settings)
                Properties.Settings.Default[ajuste.Name] = ajuste.Value.ValueXml.InnerText;
        }

        private static readonly System.Collections.Concurrent.BlockingCollection<Action> Pendientes = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>
        /// Runs the body on the one UI thread that every test shares, as the program has one:
        /// Mono's WinForms synchronization context stays bound to the first UI thread.
        /// </summary>
        public static void Ejecutar(Action cuerpo)
        {
            CargarConfiguracion();
            Exception fallo = null;
            var hecho = new ManualResetEventSlim();
            Mensajes.Clear();
            Respuesta = DialogResult.OK;
            Dialogo = null;
            Pendientes.Add(() =>
            {
                var temporizador = new System.Windows.Forms.Timer { Interval = 50 };
                temporizador.Tick += (s, e) => CerrarMensajes();
                temporizador.Start();
                try
                {
                    cuerpo();
                    Esperar(() => !Application.OpenForms.OfType<SplashForm>().Any());
                }
                catch (Exception ex) { fallo = ex; }
                finally
                {
                    temporizador.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !(f is SplashForm)).ToList()) f.Dispose();
                    hecho.Set();
                }
            });
            if (hiloUi == null)
            {
                hiloUi = new Thread(() => { foreach (var accion in Pendientes.GetConsumingEnumerable()) accion(); }) { IsBackground = true };
                hiloUi.SetApartmentState(ApartmentState.STA);
                hiloUi.Start();
            }
            hecho.Wait();
            if (fallo != null) throw new Exception(fallo.ToString(), fallo);
        }

        private static Thread hiloUi;

        /// <summary>Pumps messages until the condition holds, or fails after the time limit.</summary>
        public static void Esperar(Func<bool> condicion, int milisegundos = 15000)
        {
            var limite = DateTime.Now.AddMilliseconds(milisegundos);
            while (!condicion())
            {
                if (DateTime.Now > limite) throw new TimeoutException("La condición no se cumplió a tiempo");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Formulario<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        public static IEnumerable<Control> Todos(Control padre)
        {
            return padre.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));
        }

        private static void CerrarMensajes()
        {
            var dialogo = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.GetType().Name != "MessageBoxForm");
            if (dialogo != null && Dialogo != null)
            {
                var rellenar = Dialogo;
                Dialogo = null;
                rellenar(dialogo);
            }
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                var texto = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(c => c.FieldType == typeof(string)).Select(c => (string)c.GetValue(f)).FirstOrDefault(t => t != f.Text);
                Mensajes.Add(texto);
                f.DialogResult = Respuesta;
            }
        }

        public static void Sql(string consulta, params object[] valores)
        {
            using (var conexion = new MySqlConnection(Program.sqlWeltevan))
            {
                conexion.Open();
                var comando = new MySqlCommand(consulta, conexion);
                for (int i = 0; i < valores.Length; i++) comando.Parameters.AddWithValue("@" + i, valores[i]);
                comando.ExecuteNonQuery();
            }
        }
    }
}
