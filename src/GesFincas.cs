/*
 * Checks a user against a MySQL users table and imports .dbf tables, read through the VFPOLEDB OLE
 * DB provider, into MySQL tables named z_gesfincas_<name>. login stores the matched user's ids in
 * static Program fields, and importar_tabla later tags every imported row with
 * Program.admin_estate_id. ImportarDatos, ImportarGestion and ImportarContabilidad each choose
 * which tables to load and report progress and cancellation through Importar.bw. All three hand
 * each table to importar_tabla, which creates a MySQL table with every source column typed TEXT
 * and inserts the rows one by one with parameters. borrar_datos_tabla and existe_tabla drop an
 * existing target first, so plain imports replace earlier data. Accounting imports instead append
 * rows for each community and exercise into shared ejexx tables, which ImportarContabilidad drops
 * once before its loop.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.IO;
using System.Threading;

namespace WelteVan
{
    public partial class GesFincas : Form
    {
        /// <summary>
        /// Static state shared by every login call; connection is replaced on each call and closed
        /// in login's finally block.
        /// </summary>
        private static MySqlConnection connection = null;
        private static MySqlCommand Query = new MySqlCommand();
        /// <summary>
        /// Holds the reader from the latest login query; only DataTable.Load consumes it.
        /// </summary>
        private static MySqlDataReader consulta = null;

        public GesFincas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Attached to Load in InitializeComponent but empty, so showing the form starts no login
        /// or import by itself.
        /// </summary>
        private void GesFincas_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Reports every outcome, including exceptions, through a message box and returns nothing,
        /// so callers can only learn the result from the Program fields it sets.
        /// </summary>
        public static void login()
        {
            try
            {
                // A fresh connection on each call, so the finally block closes only the connection
                // this call opened.
                connection = new MySqlConnection();

                // Uses Program.sqlWeltevan, a different connection string from the
                // Program.sqlFincas that the import methods write to.
                connection.ConnectionString = Program.sqlWeltevan;
                connection.Open();


                string username = Program.userLogin;
                string password = Program.passLogin;

                // These copies are made before the lookup, so Program.username and
                // Program.password hold the typed values even when the user is unknown or the
                // password fails.
                Program.username = username;
                Program.password = password;

                Query.CommandText = "SELECT * FROM users WHERE (username = @username) LIMIT 1";
                // Without this Clear, the shared command would still carry the @username parameter
                // added by an earlier call.
                Query.Parameters.Clear();
                Query.Parameters.AddWithValue("@username", username);
                Query.Connection = connection;


                consulta = Query.ExecuteReader();
                System.Data.DataTable consulta_Table = new System.Data.DataTable();
                // Load pulls every returned row into a DataTable, so the rest of the method works
                // on that table rather than on the reader.
                consulta_Table.Load(consulta);

                // LIMIT 1 means nrows is 0 or 1, so the foreach below runs at most once.
                int nrows = consulta_Table.Rows.Count;
                if (nrows > 0)
                {
                    foreach (System.Data.DataRow fila in consulta_Table.Rows)
                    {
                        // Plain string equality: an exact, case-sensitive match of the typed
                        // password against the pass column's text.
                        if (password == fila["pass"].ToString())
                        {
                            // These three Program fields are set on any password match, before the
                            // group test, so a user outside group 11 still leaves them filled in.
                            Program.user_id = fila["id"].ToString();
                            Program.admin_estate_id = fila["admin_estate_id"].ToString();
                            Program.group = fila["user_group_id"].ToString();
                            // The group id is compared as text, so only the exact string "11"
                            // counts as allowed.
                            if (Program.group == "11")
                            {
                                MessageBox.Show("LOGIN CORRECTO");
                            }
                            else
                            {
                                MessageBox.Show("Acceso no permitido a este grupo de usuarios");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Contraseña Incorrecta");
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Usuario No Existe");
                }
            }
            catch (Exception ex)
            {
                // Concatenating ex appends the exception's full ToString text, type and stack
                // trace included, to the message.
                MessageBox.Show("Error Conexión Servidor, intentelo más tarde "+ex);
            }
            finally
            {
                // Runs on every path, including after an exception thrown while opening the
                // connection.
                connection.Close();
            }
        }

        /// <summary>
        /// Branches on Program.import: "comunidades" checks for and imports the community,
        /// accounting-setup, fee and group tables, while "proveedores" imports persocon. Any other
        /// value does nothing.
        /// </summary>
        public static void ImportarDatos()
        {
            string pathFile = "";
            if(Program.import=="comunidades")
            {
                // Local staging folder for copied files; it is created only when missing.
                string ruta = "C:\\Alsanex\\Weltevan\\Importados\\GesFincas\\";
                if (!Directory.Exists(ruta)) Directory.CreateDirectory(ruta);

                //comprobar si existen fichers antes de importar
                bool importFincas = true;
                // importFincas gates the whole batch, but these two flags gate only their own
                // table, so derramas.dbf or devuelto.dbf may be absent without stopping the
                // import.
                bool importDevueltos = true;
                bool importDerramas = true;

                //comunidades
                pathFile = Program.ruta_software + "\\fincasw.dbc";
                // Every file is checked even after one is found missing, so the user gets one
                // message for each absent file.
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\fincasw.dbc");
                }
                pathFile = Program.ruta_software + "\\fincasw.dct";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\fincasw.dct");
                }
                pathFile = Program.ruta_software + "\\fincasw.dcx";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\fincasw.dcx");
                }
                pathFile = Program.ruta_software + "\\comuni.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\comuni.dbf");
                }
                pathFile = Program.ruta_software + "\\comuni.fpt";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\comuni.fpt");
                }
                //bloques
                pathFile = Program.ruta_software + "\\bloques.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\bloques.dbf");
                }
                //viviendas
                pathFile = Program.ruta_software + "\\pisos.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\pisos.dbf");
                }
                pathFile = Program.ruta_software + "\\pisos.fpt";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\pisos.fpt");
                }
                //personas
                pathFile = Program.ruta_software + "\\personas.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\personas.dbf");
                }
                //plan contable
                pathFile = Program.ruta_software + "\\ctasnif.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\ctasnif.dbf");
                }
                //relconta
                pathFile = Program.ruta_software + "\\relconta.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\relconta.dbf");
                }
                //relcont2
                pathFile = Program.ruta_software + "\\relcont2.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\relcont2.dbf");
                }
                //cuotas previstas
                pathFile = Program.ruta_software + "\\cuotas.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\cuotas.dbf");
                }
                //cuotas extraordinarias
                pathFile = Program.ruta_software + "\\cuotasdu.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\cuotasdu.dbf");
                }

                //derramas
                pathFile = Program.ruta_software + "\\derramas.dbf";
                // A missing derramas.dbf only clears importDerramas; the rest of the import
                // continues.
                if (!File.Exists(pathFile))
                {
                    importDerramas = false;
                    MessageBox.Show("No exite fichero: " + Program.ruta_software + "\\derramas.dbf");
                }
                //devueltos
                pathFile = Program.ruta_software + "\\devuelto.dbf";
                // As with derramas, a missing devuelto.dbf skips only that table's copy and
                // import.
                if (!File.Exists(pathFile))
                {
                    importDevueltos = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\devuelto.dbf");
                }
                //grupos
                pathFile = Program.ruta_software + "\\grupos.dbf";
                if (!File.Exists(pathFile))
                {
                    importFincas = false;
                    MessageBox.Show("Error: no exite fichero: " + Program.ruta_software + "\\grupos.dbf");
                }

                // All checks run before any copy or drop, so when a required file is missing
                // nothing is copied and no MySQL table is touched.
                if (importFincas)
                {
                    // Progress values are fixed milestones per table, not proportional to row
                    // counts.
                    Importar.bw.ReportProgress(1);
                    
                    // The true argument overwrites staged files from a previous run. The .dbc,
                    // .dct, .dcx and .fpt files are copied here, but no importar_tabla call names
                    // them.
                    File.Copy(Program.ruta_software + "\\fincasw.dbc", ruta + "\\fincasw.dbc", true);
                    File.Copy(Program.ruta_software + "\\fincasw.dct", ruta + "\\fincasw.dct", true);
                    File.Copy(Program.ruta_software + "\\fincasw.dcx", ruta + "\\fincasw.dcx", true);
                    File.Copy(Program.ruta_software + "\\comuni.dbf", ruta + "\\comuni.dbf", true);
                    File.Copy(Program.ruta_software + "\\comuni.fpt", ruta + "\\comuni.fpt", true);
                    File.Copy(Program.ruta_software + "\\bloques.dbf", ruta + "\\bloques.dbf", true);
                    File.Copy(Program.ruta_software + "\\pisos.dbf", ruta + "\\pisos.dbf", true);
                    File.Copy(Program.ruta_software + "\\pisos.fpt", ruta + "\\pisos.fpt", true);
                    File.Copy(Program.ruta_software + "\\personas.dbf", ruta + "\\personas.dbf", true);
                    File.Copy(Program.ruta_software + "\\ctasnif.dbf", ruta + "\\ctasnif.dbf", true);
                    File.Copy(Program.ruta_software + "\\relconta.dbf", ruta + "\\relconta.dbf", true);
                    File.Copy(Program.ruta_software + "\\relcont2.dbf", ruta + "\\relcont2.dbf", true);
                    File.Copy(Program.ruta_software + "\\cuotas.dbf", ruta + "\\cuotas.dbf", true);
                    File.Copy(Program.ruta_software + "\\cuotasdu.dbf", ruta + "\\cuotasdu.dbf", true);
                    if (importDerramas)
                    {
                        File.Copy(Program.ruta_software + "\\derramas.dbf", ruta + "\\derramas.dbf", true);
                    }
                    if (importDevueltos)
                    {
                        File.Copy(Program.ruta_software + "\\devuelto.dbf", ruta + "\\devuelto.dbf", true);
                    }
                    File.Copy(Program.ruta_software + "\\grupos.dbf", ruta + "\\grupos.dbf", true);

                    // Each importar_tabla call below passes conta "no", so each drops and
                    // recreates its z_gesfincas_<table> before inserting, and a rerun replaces the
                    // previous data.
                    Importar.bw.ReportProgress(5);
                    // These four tables are read from the staged copies in ruta.
                    importar_tabla(ruta, "comuni", "no", "0", null,null);//Fincas
                    Importar.bw.ReportProgress(10);
                    importar_tabla(ruta, "bloques", "no", "0", null, null);//bloques
                    Importar.bw.ReportProgress(20);
                    importar_tabla(ruta, "pisos", "no", "0", null, null);//viviendas
                    Importar.bw.ReportProgress(35);
                    importar_tabla(ruta, "personas", "no", "0", null, null);//personas
                    Importar.bw.ReportProgress(50);

                    // From here on, tables are read straight from Program.ruta_software even
                    // though they were also copied to ruta.
                    importar_tabla(Program.ruta_software, "ctasnif", "no", "0", null, null);//plan contable
                    Importar.bw.ReportProgress(57);
                    importar_tabla(Program.ruta_software, "relconta", "no", "0", null, null);
                    Importar.bw.ReportProgress(64);
                    importar_tabla(Program.ruta_software, "relcont2", "no", "0", null, null);
                    Importar.bw.ReportProgress(71);
                    importar_tabla(Program.ruta_software, "cuotas", "no", "0", null, null);
                    Importar.bw.ReportProgress(78);
                    importar_tabla(Program.ruta_software, "cuotasdu", "no", "0", null, null);
                    Importar.bw.ReportProgress(85);
                    // When derramas is skipped, importar_tabla is never called for it, so any
                    // z_gesfincas_derramas table from an earlier run is left as it was.
                    if (importDerramas)
                    {
                        importar_tabla(Program.ruta_software, "derramas", "no", "0", null, null);//derramas
                    }
                    Importar.bw.ReportProgress(92);
                    if (importDevueltos)
                    {
                        importar_tabla(Program.ruta_software, "devuelto", "no", "0", null, null);//devueltos
                    }

                    Importar.bw.ReportProgress(95);
                    // grupos is imported last, between the 95 and 100 progress reports.
                    importar_tabla(Program.ruta_software, "grupos", "no", "0", null, null);//grupos de usuarios
                    Importar.bw.ReportProgress(100);
                }
                else
                {
                    //cancelar
                    Importar.cancelarBw();
                }
            }

            // Separate from the first branch: a single table, with its source taken from a fixed
            // folder rather than Program.ruta_software.
            if (Program.import=="proveedores")
            {

                string ruta = "C:\\Alsanex\\Weltevan\\Importados\\GesFincas\\";
                if (!Directory.Exists(ruta)) Directory.CreateDirectory(ruta);

                // There is no existence check here; File.Copy throws FileNotFoundException when a
                // source file is absent, and the exception propagates to the caller.
                File.Copy("C:\\IesaPrgs\\Gesfincas\\DATOS\\persocon.dbf", ruta + "\\persocon.dbf", true);
                File.Copy("C:\\IesaPrgs\\Gesfincas\\DATOS\\persocon.fpt", ruta + "\\persocon.fpt", true);

                Importar.bw.ReportProgress(5);

                // Reads the staged copy; progress jumps from 5 straight to 100 when the single
                // table is done.
                importar_tabla(ruta, "persocon", "no", "0", null, null);//proveedores
                Importar.bw.ReportProgress(100);
            }
        }

        /// <summary>
        /// Imports three tables from Program.ruta_software, each dropped and recreated by
        /// importar_tabla. Progress is reported in thirds. If a file is missing, importar_tabla
        /// shows a message and calls Importar.cancelarBw, and each later call begins with its own
        /// CancellationPending check.
        /// </summary>
        public static void ImportarGestion()
        {
            Importar.bw.ReportProgress(1);
            importar_tabla(Program.ruta_software, "factura", "no", "0", null, null);//facturas
            Importar.bw.ReportProgress(33);
            importar_tabla(Program.ruta_software, "cobropar", "no", "0", null, null);//recibos bancarios
            Importar.bw.ReportProgress(66);
            importar_tabla(Program.ruta_software, "factprov", "no", "0", null, null);//facturas proveedores
            Importar.bw.ReportProgress(100);
        }

        /// <summary>
        /// Walks every row of comuni.dbf. For each community it finds that community's accounting
        /// folder, asks dame_file_ejercicio for the current exercise, and imports the
        /// ej&lt;NN&gt;ctas and ej&lt;NN&gt;apun tables for that exercise and for the previous one.
        /// All communities append into the shared z_gesfincas_ejexxctas and z_gesfincas_ejexxapun
        /// tables, tagged with community and exercise.
        /// </summary>
        public static void ImportarContabilidad()
        {
            //Recorremos Contabilidades de comuni
            string tabla = "comuni";
            string nombreTabla = tabla + ".dbf";
            // The "\\\\" literal yields two backslashes between folder and file name, the same
            // form used in the other path builds of this method.
            string pathFile = Program.ruta_software + "\\\\" + nombreTabla;
            string nRegistro = "";
            string conta, tablaMsql, tablanombre, fichero, ejercicio, rutatabla;
            int iConta;
            

            //comprobar si existe el fichero
            FileInfo fi = new FileInfo(pathFile);
            // If comuni.dbf is missing, the method returns with no message, no cancellation and no
            // final progress report.
            if (fi.Exists)
            {
                using OleDbConnection vfpConnection = new OleDbConnection("Provider=VFPOLEDB.1; Data Source=" + pathFile);
                vfpConnection.Open();

                string sql = "SELECT * FROM " + tabla;

                OleDbCommand Command = new OleDbCommand(sql, vfpConnection);
                OleDbDataAdapter DataAdapter = new OleDbDataAdapter(Command);
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dataSet.Locale = Thread.CurrentThread.CurrentCulture;
                DataAdapter.Fill(dataSet);

                // Tests the column count, not the row count, so a table with no rows still gets
                // past this check, drops the ejexx tables and reports 100.
                if (dataSet.Tables[0].Columns.Count > 0) //Comprobar si la tabla tiene datos
                {
                    DataTable tablaDatos = dataSet.Tables[0];

                    int contaRegistros = 0;
                    // The loop just counts rows, giving the same value as tablaDatos.Rows.Count.
                    foreach (DataRow fila in tablaDatos.Rows)
                    {
                        contaRegistros++;
                    }
                    // Integer share of the bar per community: 3 rows give 33, so after-row reports
                    // are 33, 66 and 99, then the final 100. With more than 100 rows the share is
                    // 0, and the bar stays put until the final 100.
                    int valorBarra = contaRegistros > 0 ? 100 / contaRegistros : 0;

                    // The tables are dropped once, before the loop, because the per-community
                    // importar_tabla calls pass conta "si", which never drops. Those calls
                    // recreate the tables with CREATE TABLE IF NOT EXISTS and append to them.
                    borrar_datos_tabla("ejexxsald", "si", null, null);
                    borrar_datos_tabla("ejexxctas", "si", null, null);
                    borrar_datos_tabla("ejexxapun", "si", null, null);

                    int i = 0;
                    foreach (DataRow fila in tablaDatos.Rows)
                    {
                        // The first row reports 1 instead of 0, so the bar visibly starts even
                        // when valorBarra is 0.
                        if (i == 0)
                        {
                            Importar.bw.ReportProgress(1);
                        }
                        else
                        {
                            Importar.bw.ReportProgress(i * valorBarra);
                        }

                        //cancelar si se aprieta boton cancelar
                        if (Importar.bw.CancellationPending)
                        {
                            // Stops before this community is touched; communities already imported
                            // stay in MySQL.
                            Importar.bw.ReportProgress(0);
                            return;
                        }

                        // NUMCOMU is stored as com_gesfincas_id on every accounting row imported
                        // for this community.
                        nRegistro = fila["NUMCOMU"].ToString();
                        tablanombre = nRegistro;
                      
                        nRegistro = fila["UNICONT"].ToString();//coger file de contabilidad
                        conta = nRegistro;
                        // Pads to three digits: 5 gets both zeros ("005"), 42 gets one ("042"),
                        // 123 stays as it is. UNICONT text that is not a whole number makes
                        // Convert.ToInt32 throw FormatException.
                        iConta = Convert.ToInt32(nRegistro);
                        if (iConta < 10)
                        {
                            nRegistro = "0" + nRegistro;
                        }
                        if (iConta < 100)
                        {
                            nRegistro = "0" + nRegistro;
                        }
                        // The accounting folder, for example Program.ruta_software followed by
                        // "005CONT".
                        fichero = Program.ruta_software + "\\\\" + nRegistro + "CONT";

                        //coger ejercicio actual
                        ejercicio = dame_file_ejercicio(conta);
                        // "no" means relcont2 has no row with an end date for this accounting
                        // number. The community is then skipped, but the progress step still
                        // advances.
                        if (ejercicio != "no")
                        {
                            //ejexxctas
                            tablaMsql = "ejexxctas";
                            // For example, exercise "07" reads ej07ctas.dbf into
                            // z_gesfincas_ejexxctas, with ejer_gesfincas set to "07".
                            tabla = "ej" + ejercicio + "ctas";
                            rutatabla = fichero + "\\\\" + tabla + ".dbf";
                            FileInfo fictas = new FileInfo(rutatabla);
                            if (fictas.Exists)
                            {
                                //cancelar si se aprieta boton cancelar
                                if (Importar.bw.CancellationPending)
                                {
                                    Importar.bw.ReportProgress(0);
                                    return;
                                }

                                // importar_tabla keeps only accounts whose CODCUENTA begins with
                                // 430 or 410 for ctas and apun tables.
                                importar_tabla(fichero, tabla, "si", tablanombre, ejercicio, tablaMsql);//plan contable
                            }
                            else
                            {
                                // A missing current-exercise file shows a message and calls
                                // Importar.cancelarBw, but execution continues to the apun step,
                                // which checks CancellationPending before importing.
                                MessageBox.Show("No existe fichero: " + rutatabla);
                                Importar.cancelarBw();
                            }

                            //ejexxapun
                            tablaMsql = "ejexxapun";
                            tabla = "ej" + ejercicio + "apun";
                            rutatabla = fichero + "\\\\" + tabla + ".dbf";
                            FileInfo fiapun = new FileInfo(rutatabla);
                            if (fiapun.Exists)
                            {
                                //cancelar si se aprieta boton cancelar
                                if (Importar.bw.CancellationPending)
                                {
                                    Importar.bw.ReportProgress(0);
                                    return;
                                }

                                importar_tabla(fichero, tabla, "si", tablanombre, ejercicio, tablaMsql);
                            }
                            else
                            {
                                MessageBox.Show("No existe fichero: " + rutatabla);
                                Importar.cancelarBw();
                            }

                            //cogemos saldo ejercicio cerrado
                            int ejercicioInt = Convert.ToInt32(ejercicio);
                            // Steps back one exercise only from 2 upward: "07" becomes "06" and
                            // "12" becomes "11", while "01" is skipped, as the inline comment
                            // notes.
                            if(ejercicioInt>1)//para que no coja el exercicio -1 coje 99
                            {
                                ejercicioInt -= 1;
                                string ejercicioString;
                                // Re-pads to two digits so that the ej<NN>ctas file names match
                                // the form returned by dame_file_ejercicio.
                                if (ejercicioInt < 10)
                                {
                                    ejercicioString = "0" + ejercicioInt;
                                }
                                else
                                {
                                    ejercicioString = ejercicioInt.ToString();
                                }
                                ejercicio = ejercicioString;


                                //ejexxctas cerrado

                                tablaMsql = "ejexxctas";
                                tabla = "ej" + ejercicio + "ctas";
                                rutatabla = fichero + "\\\\" + tabla + ".dbf";
                                FileInfo fictascerrado = new FileInfo(rutatabla);
                                // Unlike the current exercise, a missing previous-exercise file is
                                // skipped silently, with no message and no cancellation.
                                if (fictascerrado.Exists)
                                {
                                    //cancelar si se aprieta boton cancelar
                                    if (Importar.bw.CancellationPending)
                                    {
                                        Importar.bw.ReportProgress(0);
                                        return;
                                    }

                                    // These rows carry the previous exercise number, so one
                                    // community can have rows for two exercises in the same shared
                                    // table.
                                    importar_tabla(fichero, tabla, "si", tablanombre, ejercicio, tablaMsql);//plan contable
                                }

                                //ejexxapun cerrado
                                tablaMsql = "ejexxapun";
                                tabla = "ej" + ejercicio + "apun";
                                rutatabla = fichero + "\\\\" + tabla + ".dbf";
                                FileInfo fiapuncerrado = new FileInfo(rutatabla);
                                if (fiapuncerrado.Exists)
                                {
                                    //cancelar si se aprieta boton cancelar
                                    if (Importar.bw.CancellationPending)
                                    {
                                        Importar.bw.ReportProgress(0);
                                        return;
                                    }

                                    importar_tabla(fichero, tabla, "si", tablanombre, ejercicio, tablaMsql);
                                }

                            }
                        }//fin de si existe fichero de conta
                        // i counts communities completed, so the report below reflects finished
                        // work.
                        i++;

                        Importar.bw.ReportProgress(i * valorBarra);
                    }
                    // The final 100 covers the remainder lost to integer division in valorBarra.
                    Importar.bw.ReportProgress(100);
                }
            }
        }

        /// <summary>
        /// Reads relcont2 rows for one accounting number and picks the row with the latest FINEJER.
        /// It returns that row's NUMFISI padded to two digits. It returns "no" when no row has an
        /// end date after the baseline, and "" when relcont2.dbf is missing or the result has no
        /// columns.
        /// </summary>
        private static string dame_file_ejercicio(string contabilidad)
        {
            string tabla = "relcont2";
            string nombreTabla = tabla + ".dbf";
            string pathFile = Program.ruta_software + "\\\\" + nombreTabla;
            string fechaString = "";
            string nFile = "";
            int fileInt;

            //comparar fecha actual con fecha inicial
            string fechaActual = "01/01/1901";
            // The baseline string reads as the same day under day-first and month-first formats,
            // so the current-culture parse gives one value either way.
            DateTime fechaActualDate = Convert.ToDateTime(fechaActual);


            //comprobar si existe el fichero
            FileInfo fi = new FileInfo(pathFile);
            if (fi.Exists)
            {
                using OleDbConnection vfpConnection = new OleDbConnection("Provider=VFPOLEDB.1; Data Source=" + pathFile);
                vfpConnection.Open();

                // contabilidad is placed in the filter unquoted, so it must be numeric text;
                // callers pass the UNICONT value.
                string sql = "SELECT * FROM " + tabla + " WHERE NCONTABILI="+contabilidad;

                OleDbCommand Command = new OleDbCommand(sql, vfpConnection);
                OleDbDataAdapter DataAdapter = new OleDbDataAdapter(Command);
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dataSet.Locale = Thread.CurrentThread.CurrentCulture;
                DataAdapter.Fill(dataSet);

                if (dataSet.Tables[0].Columns.Count > 0) //Comprobar si la tabla tiene datos
                {
                    DataTable tablaDatos = dataSet.Tables[0];

                    foreach (DataRow fila in tablaDatos.Rows)
                    {
                        fechaString = fila["FINEJER"].ToString();
                        // Rows with an empty FINEJER are skipped before the Substring call.
                        if (fechaString == "") continue;//ejercicio sin fecha de fin
                        // Keeps the first ten characters of the date text. Text shorter than ten
                        // characters makes Substring throw.
                        fechaString = fechaString.Substring(0, 10);
                        DateTime fechaStringDate = Convert.ToDateTime(fechaString);
                        // The comparison is strict, so among rows with equal end dates the first
                        // one read keeps its NUMFISI.
                        if (fechaStringDate > fechaActualDate)//coger el mas actual
                        {
                            fechaActualDate = fechaStringDate;
                            nFile = fila["NUMFISI"].ToString();
                        }
                    }

                    //añadir cero si es menor de 10
                    if (nFile != "")
                    {
                        // Two-digit padding: "7" becomes "07", while "12" is left as it is.
                        // Non-numeric NUMFISI makes Convert.ToInt32 throw.
                        fileInt = Convert.ToInt32(nFile);
                        if (fileInt < 10)
                        {
                            nFile = "0" + nFile;
                        }
                    }
                    else
                    {
                        nFile = "no";
                    }
                }
            }
            return nFile;
        }

        /// <summary>
        /// Copies one .dbf table into MySQL. Every source column becomes a TEXT column, plus
        /// admin_estate_id. When conta is not "no", com_gesfincas_id and ejer_gesfincas are added
        /// too. With conta "si" the target is z_gesfincas_&lt;tablaMysql&gt;, shared across calls;
        /// otherwise it is z_gesfincas_&lt;tabla&gt;, dropped first. Each row is inserted with one
        /// parameterized INSERT.
        /// </summary>
        public static void importar_tabla(string ruta, string tabla, string conta, string comunidad, string ejercicio, string tablaMysql)
        {


            //cancelar si se aprieta boton cancelar
            if (Importar.bw.CancellationPending)
            {
                Importar.bw.ReportProgress(0);
                return;
            }
            

            //si no es conta borramos datos tabla de mysql
            if (conta != "si")
            {
                // The drop happens before the file check below, so with conta other than "si" the
                // old table is removed even when the .dbf turns out to be missing. It also lets
                // CREATE TABLE pick up the current column set.
                borrar_datos_tabla(tabla, conta, null, null);
            }
            string nombreTabla = tabla;
            
            string pathFile = ruta + "\\\\" + nombreTabla + ".dbf";

            
            string query;
            string[] columna;
            int nColumnas;

            string nombreCampos = "";
            string complementoInsert = "";
            string valoresCampos = "";
            

            //comprobar si existe el fichero
            FileInfo fi = new FileInfo(pathFile);
            if (fi.Exists)
            {
                using OleDbConnection vfpConnection = new OleDbConnection("Provider=VFPOLEDB.1; Data Source=" + pathFile);
                vfpConnection.Open();

                 // The test is a substring match on the table name, so ctasnif, imported by
                 // ImportarDatos, also contains "ctas" and gets this CODCUENTA-filtered query.
                 if (tabla.Contains("apun") || tabla.Contains("sald") || tabla.Contains("ctas"))
                {
                    query = "SELECT * FROM " + tabla + " WHERE CODCUENTA LIKE '430%' OR CODCUENTA LIKE '410%'";
                }
                else
                {
                    query = "SELECT * FROM " + tabla;
                }

                OleDbCommand Command = new OleDbCommand(query, vfpConnection);
                OleDbDataAdapter DataAdapter = new OleDbDataAdapter(Command);
                System.Data.DataSet dataSet = new System.Data.DataSet();
                dataSet.Locale = Thread.CurrentThread.CurrentCulture;
                DataAdapter.Fill(dataSet);

                // A table with columns but no rows still has its MySQL table created below; it
                // just gets no inserts.
                if (dataSet.Tables[0].Columns.Count > 0) //Comprobar si la tabla tiene datos
                {
                    DataTable tablaDatos = dataSet.Tables[0];


                    //obtenemos nombre campos
                    nColumnas = 0;
                    // Counts the columns, giving the same value as tablaDatos.Columns.Count.
                    foreach (DataColumn dc in tablaDatos.Columns)
                    {
                        nColumnas++;
                    }
                    columna = new string[nColumnas];

                    // The apun branch builds the same three strings as the else branch; the only
                    // difference is the fecultmod addition after the loop.
                    if (tabla.Contains("apun"))
                    {
                        int i = 0;

                        foreach (DataColumn dc in tablaDatos.Columns)
                        {
                            columna[i] = dc.ColumnName;
                            // Example with columns A and B and conta "no": nombreCampos becomes "A
                            // TEXT, B TEXT, admin_estate_id VARCHAR(50) ", complementoInsert "A,
                            // B, admin_estate_id " and valoresCampos "@A, @B, @admin_estate_id ".
                            if (nColumnas != i + 1)//coma al final de cada campo menos el ultimo
                            {
                                nombreCampos = nombreCampos + columna[i] + " TEXT, ";
                                complementoInsert = complementoInsert + columna[i] + ", ";
                                valoresCampos = valoresCampos + "@" + columna[i] + ", ";
                            }
                            else
                            {
                                // Only the exact value "no" omits the community and exercise
                                // columns; callers pass either "no" or "si".
                                if (conta == "no")//si es conta no ponemos la case
                                {
                                    nombreCampos = nombreCampos + columna[i] + " TEXT, admin_estate_id VARCHAR(50) ";
                                    complementoInsert = complementoInsert + columna[i] + ", admin_estate_id ";
                                    valoresCampos = valoresCampos + "@" + columna[i] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    nombreCampos = nombreCampos + columna[i] + " TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    complementoInsert = complementoInsert + columna[i] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    valoresCampos = valoresCampos + "@" + columna[i] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            i++;

                        }


                        // This is a case-sensitive substring test on the joined column list. When
                        // the column is absent, it adds a fecultmod column filled with the SQL
                        // literal ' ', a single space, rather than a parameter.
                        if (!complementoInsert.Contains("fecultmod"))
                        {
                            nombreCampos = nombreCampos + ", fecultmod TEXT ";
                            complementoInsert = complementoInsert + ", fecultmod";
                            valoresCampos = valoresCampos + ", ' ' ";
                        }
                    }
                    else
                    {

                        int i = 0;

                        foreach (DataColumn dc in tablaDatos.Columns)
                        {
                            columna[i] = dc.ColumnName;
                            if (nColumnas != i + 1)//coma al final de cada campo menos el ultimo
                            {
                                nombreCampos = nombreCampos + columna[i] + " TEXT, ";
                                complementoInsert = complementoInsert + columna[i] + ", ";
                                valoresCampos = valoresCampos + "@" + columna[i] + ", ";
                            }
                            else
                            {
                                if (conta == "no")//si es conta no ponemos la case
                                {
                                    nombreCampos = nombreCampos + columna[i] + " TEXT, admin_estate_id VARCHAR(50) ";
                                    complementoInsert = complementoInsert + columna[i] + ", admin_estate_id ";
                                    valoresCampos = valoresCampos + "@" + columna[i] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    nombreCampos = nombreCampos + columna[i] + " TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    complementoInsert = complementoInsert + columna[i] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    valoresCampos = valoresCampos + "@" + columna[i] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            i++;
                        }
                    }

                    //crear conexion tabla mysql
                    using MySqlConnection myConnection = new MySqlConnection(Program.sqlFincas);
                    // Every import call opens its own connection to Program.sqlFincas; the using
                    // declaration disposes it at the end of the enclosing block.
                    myConnection.Open();

                    //crear tabla si no existe
                    string queryCreateSchema;
                    // IF NOT EXISTS keeps an existing table unchanged. In "si" mode the first file
                    // imported into a shared ejexx table defines its columns, so later files must
                    // only have columns that already exist there.
                    if (conta == "si")
                    {
                        queryCreateSchema = "CREATE TABLE IF NOT EXISTS z_gesfincas_" + tablaMysql + "(" + nombreCampos + ")";
                    }
                    else
                    {
                        queryCreateSchema = "CREATE TABLE IF NOT EXISTS z_gesfincas_" + nombreTabla + "(" + nombreCampos + ")";
                    }

                    MySqlCommand CommandCreateSchema = myConnection.CreateCommand();
                    CommandCreateSchema.CommandText = queryCreateSchema;
                    CommandCreateSchema.ExecuteNonQuery();


                    //Registros

                    foreach (DataRow fila in tablaDatos.Rows)
                    {

                        //configuracion query
                        MySqlCommand myCmd = myConnection.CreateCommand();
                        // The same statement text is built for every row; only the parameter
                        // values change.
                        if (conta == "si")
                        {
                            query = "INSERT INTO z_gesfincas_" + tablaMysql + " (" + complementoInsert + ") VALUES (" + valoresCampos + ")";
                        }
                        else
                        {
                            query = "INSERT INTO z_gesfincas_" + nombreTabla + " (" + complementoInsert + ") VALUES (" + valoresCampos + ")";
                        }
                        myCmd.CommandText = query;


                        //añadir parametros
                        int i = 0;
                        foreach (DataColumn dc in tablaDatos.Columns)
                        {
                            columna[i] = dc.ColumnName;

                            // Parameter names follow the column names, matching the @name
                            // placeholders in valoresCampos. A null reference becomes "".
                            myCmd.Parameters.AddWithValue("@" + columna[i], fila[columna[i]] ?? "");

                            i++;
                        }
                        // Tags each row with the admin_estate_id that login stored in Program.
                        myCmd.Parameters.AddWithValue("@admin_estate_id", Program.admin_estate_id);
                        if (conta == "si")
                        {
                            myCmd.Parameters.AddWithValue("@com_gesfincas_id", comunidad);
                            myCmd.Parameters.AddWithValue("@ejer_gesfincas", ejercicio);
                        }


                        //ejecutamos query
                        myCmd.CommandTimeout = 0;
                        // The zero timeout set above means each INSERT waits without limit. Rows
                        // are inserted one at a time outside any transaction, so an error partway
                        // through leaves the earlier rows in place.
                        myCmd.ExecuteNonQuery();

                    }
                }
                else
                {  
                    //no hay datos
                }
            }
            else
            {
                // For calls with conta other than "si", the MySQL table was already dropped above
                // and stays absent after this message.
                MessageBox.Show("No existe fichero: " + pathFile);
                //cancelar
                Importar.cancelarBw();
            }
        }

        /// <summary>
        /// Removes z_gesfincas_&lt;tabla&gt; entirely when it exists. Either value of conta
        /// produces the same DROP statement, and importar_tabla then recreates the table.
        /// </summary>
        private static void borrar_datos_tabla(string tabla, string conta, string comunidad, string ejercicio)
        {
            // The existence check comes first because DROP TABLE without IF EXISTS would raise an
            // error on a missing table.
            if (existe_tabla(tabla))
            {

                string query;
                //crear conexion tabla mysql
                using MySqlConnection myConnection = new MySqlConnection(Program.sqlFincas);
                myConnection.Open();

                //configuracion query
                if (conta == "no")
                {
                    query = "DROP TABLE z_gesfincas_" + tabla;
                }
                else
                {
                    query = "DROP TABLE z_gesfincas_" + tabla;
                }
                MySqlCommand myCmd = myConnection.CreateCommand();
                myCmd.CommandText = query;
                //ejecutamos query
                myCmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks up z_gesfincas_&lt;Table&gt; in information_schema under the schema name
        /// Program.bdFincas. That name must be the database that Program.sqlFincas connects to, or
        /// the check looks in a different place from where tables are created and dropped.
        /// </summary>
        private static bool existe_tabla(string Table)
        {
            string checkQuery = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = @schema AND table_name = @table";

            using (MySqlConnection myConnection = new MySqlConnection(Program.sqlFincas))
            {
                MySqlCommand comando = new MySqlCommand(checkQuery, myConnection);
                comando.Parameters.AddWithValue("@schema", Program.bdFincas);
                comando.Parameters.AddWithValue("@table", "z_gesfincas_" + Table);
                myConnection.Open();
                MySqlDataReader reader = comando.ExecuteReader();

                // COUNT(*) returns a single row: 0 gives false, 1 gives true, and any other count
                // falls through to the final false.
                while (reader.Read())
                {
                    int i = reader.GetInt32(0);
                    if (i == 0) //false - No existe la tabla
                    {
                        return false;
                    }

                    if (i == 1) //true - Si existe
                    {
                        return true;
                    }
                }
            }
            // Also reached if the reader returns no row.
            return false;
        }



    }
}
