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

        public static void Ejecutar(Action cuerpo)
        {
            CargarConfiguracion();
            Exception fallo = null;
            var hilo = new Thread(() =>
            {
                var temporizador = new System.Windows.Forms.Timer { Interval = 50 };
                temporizador.Tick += (s, e) => CerrarMensajes();
                temporizador.Start();
                try { cuerpo(); }
                catch (Exception ex) { fallo = ex; }
                finally
                {
                    temporizador.Dispose();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                }
            });
            hilo.SetApartmentState(ApartmentState.STA);
            Mensajes.Clear();
            hilo.Start();
            hilo.Join();
            if (fallo != null) throw new Exception(fallo.Message, fallo);
        }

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

        private static void CerrarMensajes()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                var texto = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(c => c.FieldType == typeof(string)).Select(c => (string)c.GetValue(f)).FirstOrDefault(t => t != f.Text);
                Mensajes.Add(texto);
                f.DialogResult = DialogResult.OK;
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
