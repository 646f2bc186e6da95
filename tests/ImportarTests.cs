/*
 * Drives the Importar window and its background worker against Firebird databases that
 * Datos.Firebird builds, then checks through Datos what reached the MySQL import database. Each
 * test runs inside Ui.Ejecutar, and most first save a product and folder in the portal, because a
 * new window takes its starting choice from there. Importar.bw is static and shared by every
 * window, so AbrirImportar resets errorDelTrabajo and subscribes to that worker. When a wait times
 * out, Esperar reports that error together with the status label and Ui.Mensajes. Lanzar and
 * Esperar are internal so the OLE DB tests reuse the same launch and wait.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WelteVan.Tests
{
    /// <summary>
    /// The Importar window and the Firebird importers (NetFincas, FincasPlus, Aplifisa) against
    /// databases that the tests make.
    /// </summary>
    public class ImportarTests
    {
        /// <summary>
        /// Datos.Firebird gives every table ID, NOMBRE and NOTAS with two rows, and the row checks
        /// below rely on that.
        /// </summary>
        private static readonly string[] TablasNetFincas = { "COMUNIDAD", "CLIENTES", "INMUEBLES", "COMUNIDAD_GRUPOS", "COMUNIDAD_GRUPO_FINCAS", "PROVEEDORES", "COBRO_BASE", "COBRO_BASE_MVTO", "PAGOS", "CONTA_DIARIO", "CONTA_CUENTAS" };
        private static readonly string[] TablasFincasPlus = { "FINCAS", "SUBCOMUN", "PISOS", "PARTICIP", "GRUPOS", "CLIENTES", "PROVDRES", "COBRO_BASE", "COBRO_BASE_MVTO", "PAGOS", "CONTA_DIARIO", "CONTA_CUENTAS" };
        private static readonly string[] TablasAplifisa = { "FINCAS", "PROPIEDADES", "CUENTAS", "COBRO_BASE", "COBRO_BASE_MVTO", "PAGOS", "CONTA_DIARIO", "CONTA_CUENTAS" };

        /// <summary>
        /// Returns the folder, not the database file. Each database is built once per run, so calls
        /// from several tests reuse it. Any name other than NetFincas or FincasPlus gets the
        /// Aplifisa layout.
        /// </summary>
        private static string Carpeta(string programa)
        {
            switch (programa)
            {
                case "NetFincas": return Datos.Firebird("NetFincas", "Dat.IB", TablasNetFincas);
                case "FincasPlus": return Datos.Firebird("FincasPlus", "DATOS.IDS", TablasFincasPlus);
                default: return Datos.Firebird("Aplifisa", "fincasbd", TablasAplifisa);
            }
        }

        /// <summary>Saves the user's product and folder in the portal, as an earlier Importar did.</summary>
        private static void GuardarEnPortal(string programa, string ruta)
        {
            // Program.user_id is set to the same id that is posted below, so both name the same
            // portal user.
            Program.user_id = "900";
            using (var cliente = new WebClient())
                cliente.UploadValues(Properties.Settings.Default.UrlPortal + "/net/ImportData/PutSoftwareUser",
                    new System.Collections.Specialized.NameValueCollection { { "userId", "900" }, { "software", programa }, { "ruta", ruta } });
        }

        /// <summary>
        /// Error from the last worker run that reported one, shown in Esperar's timeout message. It
        /// is null when no run has failed since the last window was opened.
        /// </summary>
        private static Exception errorDelTrabajo;

        private static Importar AbrirImportar()
        {
            var importar = new Importar();
            errorDelTrabajo = null;
            // The ?? keeps an earlier failure when a later completion reports none. Because bw is
            // static, each window opened in the run adds another handler to it.
            Importar.bw.RunWorkerCompleted += (s, e) => errorDelTrabajo = e.Error ?? errorDelTrabajo;
            importar.Show();
            return importar;
        }

        /// <summary>Opens Importar on the saved product and folder, checks the tasks and clicks Importar.</summary>
        internal static Importar Lanzar(string programa, string ruta, params string[] tareas)
        {
            GuardarEnPortal(programa, ruta);
            // Imported rows carry this estate id, and the OLE DB tests assert '44' on them.
            Program.admin_estate_id = "44";
            var importar = AbrirImportar();
            // The button is enabled only when the saved folder passes the product's check (see
            // MarcadorDelDirectorio), so a bad folder fails here rather than in a later wait.
            Assert.True(importar.Controls["btnImportar"].Enabled);
            foreach (string tarea in tareas) ((CheckBox)importar.Controls[tarea]).Checked = true;
            ((Button)importar.Controls["btnImportar"]).PerformClick();
            return importar;
        }

        /// <summary>Types the folder and presses Enter, which stores and checks it.</summary>
        private static void EscribirCarpeta(Importar importar, string ruta)
        {
            importar.Controls["textBoxRutaSoftware"].Text = ruta;
            // OnKeyPress is protected on Control, so reflection delivers the Enter key from
            // outside. The '\r' press makes the window store and check the typed folder.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(importar.Controls["textBoxRutaSoftware"], new object[] { new KeyPressEventArgs('\r') });
        }

        internal static void Esperar(Importar importar, string estado)
        {
            // Waits up to 60 seconds for an idle worker and the exact status text together, so a
            // matching label while the worker is still busy does not count. On timeout, the new
            // exception carries the label, every message shown and the worker's error.
            try { Ui.Esperar(() => !Importar.bw.IsBusy && importar.Controls["lblStatus"].Text == estado, 60000); }
            catch (TimeoutException) { throw new TimeoutException(importar.Controls["lblStatus"].Text + " | " + string.Join(" | ", Ui.Mensajes) + " | " + errorDelTrabajo); }
        }

        /// <summary>
        /// Each case gives the product, the worker function, the Program.import value and the
        /// tables that task copies. Copies are named z_&lt;product in lower case&gt;_&lt;table&gt;;
        /// for example, NetFincas and PROVEEDORES give z_netfincas_PROVEEDORES.
        /// </summary>
        [Theory]
        [InlineData("NetFincas", "ImportarDatos", "comunidades", "COMUNIDAD CLIENTES INMUEBLES COMUNIDAD_GRUPOS COMUNIDAD_GRUPO_FINCAS")]
        [InlineData("NetFincas", "ImportarDatos", "proveedores", "PROVEEDORES")]
        [InlineData("NetFincas", "ImportarGestion", "", "COBRO_BASE COBRO_BASE_MVTO COMUNIDAD_GRUPOS COMUNIDAD_GRUPO_FINCAS PAGOS")]
        [InlineData("NetFincas", "ImportarContabilidad", "", "CONTA_DIARIO CONTA_CUENTAS")]
        [InlineData("FincasPlus", "ImportarDatos", "comunidades", "FINCAS SUBCOMUN PISOS PARTICIP GRUPOS CLIENTES")]
        [InlineData("FincasPlus", "ImportarDatos", "proveedores", "PROVDRES")]
        [InlineData("FincasPlus", "ImportarGestion", "", "COBRO_BASE COBRO_BASE_MVTO PAGOS")]
        [InlineData("FincasPlus", "ImportarContabilidad", "", "CONTA_DIARIO CONTA_CUENTAS")]
        [InlineData("Aplifisa", "ImportarDatos", "comunidades", "FINCAS PROPIEDADES CUENTAS")]
        [InlineData("Aplifisa", "ImportarDatos", "proveedores", "CUENTAS")]
        [InlineData("Aplifisa", "ImportarGestion", "", "COBRO_BASE COBRO_BASE_MVTO PAGOS")]
        [InlineData("Aplifisa", "ImportarContabilidad", "", "CONTA_DIARIO CONTA_CUENTAS")]
        public void CadaTareaCopiaSusTablas(string programa, string tarea, string import, string tablas)
        {
            Ui.Ejecutar(() =>
            {
                string ruta = Carpeta(programa);
                GuardarEnPortal(programa, ruta);
                var importar = AbrirImportar();
                foreach (string tabla in tablas.Split(' '))
                {
                    Datos.Borrar("z_" + programa.ToLower() + "_" + tabla);
                    // An earlier copy with other rows is replaced.
                    Ui.Sql("CREATE TABLE " + Program.bdFincas + ".z_" + programa.ToLower() + "_" + tabla + " (VIEJA TEXT)");
                    // The stale table has a different column and one row. The count of exactly 2
                    // below passes only if the import replaces it rather than appending to it.
                    Ui.Sql("INSERT INTO " + Program.bdFincas + ".z_" + programa.ToLower() + "_" + tabla + " VALUES ('x')");
                }
                // The worker is started directly instead of through btnImportar, using the estate
                // id, import kind, an all-"no" pending-task table and the function name set here.
                Program.admin_estate_id = "31";
                Program.import = import;
                Program.TareasPendientes = new string[3, 2] { { "no", "no" }, { "no", "no" }, { "no", "no" } };
                Program.BackGroundWorkerFunction = tarea;
                Importar.bw.RunWorkerAsync();
                // EndsWith matches each task's own status text, such as "Importación de Datos
                // Completada...".
                Ui.Esperar(() => !Importar.bw.IsBusy && importar.Controls["lblStatus"].Text.EndsWith("Completada..."), 60000);
                Assert.Equal(100, ((ProgressBar)importar.Controls["progressBar1"]).Value);
                foreach (string tabla in tablas.Split(' '))
                {
                    string destino = "z_" + programa.ToLower() + "_" + tabla;
                    // For COMUNIDAD, the row checked is ID 2 with NOMBRE "COMUNIDAD 2" and a
                    // 60-character NOTAS, as Datos wrote it. It must also carry the estate id 31
                    // set above.
                    Assert.Equal(2, Datos.Filas(destino));
                    Assert.Equal(1, Datos.Filas(destino, "ID = '2' AND NOMBRE = '" + tabla + " 2' AND LENGTH(NOTAS) = 60 AND admin_estate_id = '31'"));
                }
                // ConexionesFirebird leaves out its own attachment, so 1 allows one pooled
                // attachment. ConexionesMysql's own session is on the import database, so 2 is
                // that session plus one pooled connection.
                Assert.True(Datos.ConexionesFirebird(ruta) <= 1);
                Assert.True(Datos.ConexionesMysql() <= 2);
            });
        }

        [Theory]
        [InlineData("NetFincas", "/communities/Import/select_community_netfin")]
        [InlineData("FincasPlus", "/communities/Import/select_community_fincasplus")]
        public void DatosDesdeLaVentanaYContinuar(string programa, string pagina)
        {
            Ui.Ejecutar(() =>
            {
                string ruta = Carpeta(programa);
                // The real database is built, but the portal is given another folder. The window
                // therefore opens with the product chosen and btnImportar disabled.
                GuardarEnPortal(programa, "/otra/carpeta");
                Program.postString = "user=prueba&pass=secreta&net=yes";
                // SuAdministrador, opened with a post string, is the window whose browser
                // btnContinuar navigates later.
                new SuAdministrador().Show();
                Program.import = "comunidades";
                var importar = AbrirImportar();
                Assert.Equal(programa, importar.Controls["comboBox1"].Text);
                Assert.False(importar.Controls["btnImportar"].Enabled);

                // Enter stores the typed folder. The second window opened below reads that folder
                // back, which shows it was saved.
                EscribirCarpeta(importar, ruta);
                ((CheckBox)importar.Controls["checkBoxDatos"]).Checked = true;
                ((Button)importar.Controls["btnImportar"]).PerformClick();
                Esperar(importar, "Importación de Datos Completada...");
                Assert.True(importar.Controls["btnContinuar"].Visible);
                Assert.Equal(2, Datos.Filas("z_" + programa.ToLower() + "_CLIENTES"));

                // The choice was saved in the portal: a new window starts from it.
                var otra = AbrirImportar();
                Assert.Equal(ruta, otra.Controls["textBoxRutaSoftware"].Text);
                Assert.True(otra.Controls["btnImportar"].Enabled);
                // Disposed so that it does not stay open beside the window under test.
                otra.Dispose();

                ((Button)importar.Controls["btnContinuar"]).PerformClick();
                // Continuar may either close or hide the window, and both are accepted.
                Assert.True(importar.IsDisposed || !importar.Visible);
                // Waits until the browser's TextBox shows this product's page, e.g. "Página
                // /communities/Import/select_community_netfin" for NetFincas.
                Ui.Esperar(() => SuAdministrador.geckoWebBrowser1.Controls.OfType<TextBox>().Single().Text.Contains("Página " + pagina));
            });
        }

        /// <summary>
        /// With the portal out of reach the window opens with nothing chosen, and an import
        /// chosen by hand still runs.
        /// </summary>
        [Fact]
        public void SinPortalSeEligeYSeImporta()
        {
            Ui.Ejecutar(() =>
            {
                string portal = Properties.Settings.Default.UrlPortal;
                // The portal is out of reach at this address. The finally block restores the real
                // URL so later tests reach the portal.
                Properties.Settings.Default["UrlPortal"] = "http://127.0.0.1:9";
                try
                {
                    Program.import = "comunidades";
                    // Dropped first, so the count of 2 comes from this run.
                    Datos.Borrar("z_aplifisa_FINCAS");
                    var importar = AbrirImportar();
                    // -1 means the window starts with no product chosen. Index 3 is then selected,
                    // and it must be Aplifisa, since the folder typed and the table checked are
                    // Aplifisa's.
                    Assert.Equal(-1, ((ComboBox)importar.Controls["comboBox1"]).SelectedIndex);
                    ((ComboBox)importar.Controls["comboBox1"]).SelectedIndex = 3;
                    EscribirCarpeta(importar, Carpeta("Aplifisa"));
                    ((CheckBox)importar.Controls["checkBoxDatos"]).Checked = true;
                    ((Button)importar.Controls["btnImportar"]).PerformClick();
                    Esperar(importar, "Importación de Datos Completada...");
                    Assert.Equal(2, Datos.Filas("z_aplifisa_FINCAS"));
                }
                finally { Properties.Settings.Default["UrlPortal"] = portal; }
            });
        }

        /// <summary>The folder is valid only when the product's marker file is in it.</summary>
        [Theory]
        [InlineData("Aplifisa", true)]
        [InlineData("NetFincas", false)]
        public void MarcadorDelDirectorio(string programa, bool valido)
        {
            Ui.Ejecutar(() =>
            {
                // The folder is always Aplifisa's and only the saved product changes. The
                // NetFincas case therefore shows that the folder is checked against that product's
                // own marker.
                string ruta = Carpeta("Aplifisa");
                GuardarEnPortal(programa, ruta);
                var importar = AbrirImportar();
                // pictureBox1 shows a valid folder and pictureBox2 an invalid one, so exactly one
                // of them is visible.
                Assert.Equal(valido, importar.Controls["pictureBox1"].Visible);
                Assert.Equal(!valido, importar.Controls["pictureBox2"].Visible);
                Assert.Equal(valido, importar.Controls["btnImportar"].Enabled);
            });
        }

        [Fact]
        public void CancelarParaEnLaSiguienteTabla()
        {
            Ui.Ejecutar(() =>
            {
                Program.import = "comunidades";
                // Both tables are dropped so that -1 later means never created.
                foreach (string tabla in new[] { "COMUNIDAD", "CLIENTES" }) Datos.Borrar("z_netfincas_" + tabla);
                var importar = Lanzar("NetFincas", Carpeta("NetFincas"), "checkBoxDatos");
                ((Button)importar.Controls["btnCancelar"]).PerformClick();
                Esperar(importar, "Cancelada Importación de Datos. ");
                // Cancel is clicked right after the launch, and CLIENTES follows COMUNIDAD in
                // NetFincas's data task. A cancel that takes effect before the next table leaves
                // CLIENTES absent.
                Assert.Equal(-1, Datos.Filas("z_netfincas_CLIENTES"));
                Assert.True(importar.Controls["btnImportar"].Enabled);
            });
        }

        [Fact]
        public void ColaDeDatosYContabilidad()
        {
            Ui.Ejecutar(() =>
            {
                Program.import = "comunidades";
                foreach (string tabla in new[] { "FINCAS", "CONTA_CUENTAS" }) Datos.Borrar("z_aplifisa_" + tabla);
                var importar = Lanzar("Aplifisa", Carpeta("Aplifisa"), "checkBoxDatos", "checkBoxConta");
                // Only the accounting status is awaited. The FINCAS count then shows that the data
                // task also ran in the same launch.
                Esperar(importar, "Importación de Contabilidad Completada...");
                Assert.Equal(2, Datos.Filas("z_aplifisa_FINCAS"));
                Assert.Equal(2, Datos.Filas("z_aplifisa_CONTA_CUENTAS"));
                Assert.True(importar.Controls["btnImportar"].Enabled);
                Assert.True(importar.Controls["btnContinuar"].Visible);
            });
        }

        /// <summary>
        /// btnexportar: one spreadsheet for each of the 50th to 199th user tables of fincasbd.
        /// Under MONO_IOMAP the path the form names is the folder C:/Alsanex/... below the
        /// working directory, which a run lays out.
        /// </summary>
        [Fact]
        public void ExportarHojasDeCalculo()
        {
            // Makes tables T01 to T51. By the rule in the summary, only the 50th and 51st, T50 and
            // T51, get spreadsheets.
            var tablas = Enumerable.Range(1, 51).Select(i => "T" + i.ToString("00")).ToArray();
            // Uses its own Exportar folder, so this fincasbd stays apart from Aplifisa's.
            string ruta = Datos.Firebird("Exportar", "fincasbd", tablas);
            Func<string, string> hoja = t => "C:/Alsanex/Weltevan/Importados/NetFincas/" + t + ".xlsx";
            Directory.CreateDirectory("C:/Alsanex/Weltevan/Importados/NetFincas");
            // Old spreadsheets are deleted so that the File.Exists checks reflect this run only.
            foreach (string t in tablas) File.Delete(hoja(t));
            Ui.Ejecutar(() =>
            {
                // Program fields are set directly, so no Importar window or portal step is
                // involved.
                Program.ruta_software = ruta;
                Program.software = "NetFincas";
                Program.postString = "user=prueba&pass=secreta&net=yes";
                new SuAdministrador().Show();
                var boton = SuAdministrador.geckoWebBrowser1;
                Ui.Esperar(() => Ui.Todos(boton).Any(c => c.Text == "Exportar"));
                ((Button)Ui.Todos(boton).First(c => c.Text == "Exportar")).PerformClick();
                // One message per exported table, in the form "<position> <name>", with trailing
                // spaces trimmed before comparing.
                Assert.Equal(new[] { "50 T50", "51 T51" }, Ui.Mensajes.Select(m => m.TrimEnd()));
            });
            Assert.True(Datos.ConexionesFirebird(ruta) <= 2);
            // T49 is the 49th table, before the range, so it gets no spreadsheet.
            Assert.False(File.Exists(hoja("T49")));
            using (var libro = new OfficeOpenXml.ExcelPackage(new FileInfo(hoja("T51"))))
            {
                var hojaWeltevan = libro.Workbook.Worksheets["Weltevan"];
                // Row 1 holds the headers, and column B holds NOMBRE after ID. Row 3 is therefore
                // the second source row, "T51 2".
                Assert.Equal("NOMBRE", hojaWeltevan.Cells["B1"].Text);
                Assert.Equal("T51 2", hojaWeltevan.Cells["B3"].Text);
            }
            Assert.True(File.Exists(hoja("T50")));
        }
    }
}
