/*
 * Copies tables from the installed accounting software into MySQL tables named z_cfinh_ plus a
 * table name, running on the Importar background worker and reporting its progress. Each public
 * entry point calls importar_tabla once per source table. importar_tabla clears the target through
 * borrar_datos_tabla and existe_tabla, loads the whole table from VFIN1.MDB in the given folder,
 * creates a MySQL table with text columns and inserts the rows one by one with parameters.
 * ImportarContabilidad walks the communities in comuni.dbf, finds each one's latest fiscal year
 * through dame_file_ejercicio, and appends three per-year tables to MySQL tables shared by all
 * communities. Static methods do the import work; the form instance holds only designer code.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WelteVan
{
    public class CfinH : Form
    {
        private IContainer components = null;

        /// <summary>
        /// Shared by every call of importar_tabla: it holds the last CREATE or INSERT statement
        /// built and is overwritten before each use.
        /// </summary>
        private static string query = string.Empty;

        public CfinH()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Imports community data when Program.import is "comunidades"; for any other value it only
        /// reports 1 and returns.
        /// </summary>
        public static void ImportarDatos()
        {
            Importar.bw.ReportProgress(1);

            if (Program.import == "comunidades")
            {
                string ruta_importados = @"C:\Alsanex\Weltevan\Importados\CfinH\";
                if (!Directory.Exists(ruta_importados)) Directory.CreateDirectory(ruta_importados);
                // The database is copied over any earlier copy on each run, and every table below
                // is read from that copy in ruta_importados, not from the software folder.
                File.Copy(Program.ruta_software + @"\VFIN1.MDB", @"C:\Alsanex\Weltevan\Importados\CfinH\VFIN1.MDB", true);

                Importar.bw.ReportProgress(5);
                // With "no", each call drops and rebuilds z_cfinh_ plus the table name. If
                // cancellation is pending, each remaining call only reports 0, while the fixed
                // progress values between the calls are still reported.
                importar_tabla(ruta_importados, "comunidad", "no", "0", null, null);
                Importar.bw.ReportProgress(14);
                importar_tabla(ruta_importados, "TipoDepartamento", "no", "0", null, null);
                Importar.bw.ReportProgress(28);
                importar_tabla(ruta_importados, "departamentoH", "no", "0", null, null);
                Importar.bw.ReportProgress(42);
                importar_tabla(ruta_importados, "departamentoV", "no", "0", null, null);
                Importar.bw.ReportProgress(56);
                importar_tabla(ruta_importados, "deptoHCoeficiente", "no", "0", null, null);
                Importar.bw.ReportProgress(60);
                importar_tabla(ruta_importados, "deptoVCoeficiente", "no", "0", null, null);
                Importar.bw.ReportProgress(74);
                importar_tabla(ruta_importados, "Propiedad", "no", "0", null, null);
                Importar.bw.ReportProgress(100);
            }
        }

        /// <summary>
        /// Reads eleven tables straight from VFIN1.MDB in Program.ruta_software, without copying it
        /// first, and raises progress in steps of 9 between them.
        /// </summary>
        public static void ImportarGestion()
        {
            Importar.bw.ReportProgress(1);
            importar_tabla(Program.ruta_software, "ctasnif", "no", "0", null, null);
            Importar.bw.ReportProgress(9);
            importar_tabla(Program.ruta_software, "relconta", "no", "0", null, null);
            Importar.bw.ReportProgress(18);
            importar_tabla(Program.ruta_software, "relcont2", "no", "0", null, null);
            Importar.bw.ReportProgress(27);
            importar_tabla(Program.ruta_software, "factura", "no", "0", null, null);
            Importar.bw.ReportProgress(36);
            importar_tabla(Program.ruta_software, "cobropar", "no", "0", null, null);
            Importar.bw.ReportProgress(45);
            importar_tabla(Program.ruta_software, "cuotas", "no", "0", null, null);
            Importar.bw.ReportProgress(54);
            importar_tabla(Program.ruta_software, "cuotasdu", "no", "0", null, null);
            Importar.bw.ReportProgress(63);
            importar_tabla(Program.ruta_software, "derramas", "no", "0", null, null);
            Importar.bw.ReportProgress(72);
            importar_tabla(Program.ruta_software, "devuelto", "no", "0", null, null);
            Importar.bw.ReportProgress(81);
            importar_tabla(Program.ruta_software, "grupos", "no", "0", null, null);
            Importar.bw.ReportProgress(90);
            importar_tabla(Program.ruta_software, "factprov", "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }

        /// <summary>
        /// For each community row in comuni.dbf, finds its accounting folder and latest fiscal
        /// year, then appends that year's balances, entries and chart of accounts to shared MySQL
        /// tables. A missing comuni.dbf makes the method do nothing.
        /// </summary>
        public static void ImportarContabilidad()
        {

            string file = "comuni"; //nombre del fichero
            string nombreFichero = file + ".dbf";

            string ruta = Program.ruta_software + "\\\\" + nombreFichero;
            string valortabla = "";
            string ruta_importados;
            int unicont;
            string comunidad, contabilidad, tabla, nombreTabla, ejercicio, tablaMysql;

            System.IO.FileInfo fichero = new System.IO.FileInfo(ruta);

            if (fichero.Exists)
            {

                using OleDbConnection cn = new OleDbConnection("Provider=VFPOLEDB.1; Data Source=" + ruta);
                // The FoxPro provider is opened with the .dbf path as its data source, and the
                // query selects the table by its file name without extension.
                cn.Open();
                string cadsql = "SELECT * FROM " + file;
                OleDbCommand cmd = new OleDbCommand(cadsql, cn);
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                DataSet ds = new DataSet
                {
                    Locale = Thread.CurrentThread.CurrentCulture
                };
                da.Fill(ds);

                // A result with no columns is skipped entirely, so nothing is reported or
                // imported.
                if (ds.Tables[0].Columns.Count > 0)
                {
                    DataTable tablita = ds.Tables[0];
                    
                    // This count equals tablita.Rows.Count and sets the progress step below.
                    int numeroFilas = 0;
                    foreach (DataRow row in tablita.Rows)
                    {
                        numeroFilas++;
                    }
                    // Integer division sets the step size. With 4 rows the step is 25, giving
                    // reports of 25, 50, 75 and 100. With 3 rows the step is 33 and the last
                    // report is 99. Above 100 rows the step is 0.
                    int percent = numeroFilas > 0 ? 100 / numeroFilas : 0;
                    int iprogress = 0;
                    
                    foreach (DataRow row in tablita.Rows)
                    {
                        // The first row reports 1 rather than 0, so the bar moves before the first
                        // community is processed.
                        if (iprogress == 0)
                        {
                            Importar.bw.ReportProgress(1);
                        }
                        else
                        {
                            Importar.bw.ReportProgress(iprogress * percent);
                        }

                        // Checked before each community; communities already imported stay in
                        // MySQL when the method returns here.
                        if (Importar.bw.CancellationPending)
                        {
                            Importar.bw.ReportProgress(0);
                            return;
                        }

                        valortabla = row["NUMCOMU"].ToString();
                        comunidad = valortabla;
                        valortabla = row["UNICONT"].ToString();
                        contabilidad = valortabla;
                        // UNICONT must parse as an integer, because it sets the padding of the
                        // folder name.
                        unicont = Convert.ToInt32(valortabla);
                        // Both tests can apply, padding to three digits: 5 becomes "005", 42
                        // becomes "042" and 120 stays "120".
                        if (unicont < 10)
                        {
                            valortabla = "0" + valortabla;
                        }
                        if (unicont < 100)
                        {
                            valortabla = "0" + valortabla;
                        }
                        // Gives a folder such as "005CONT" under the software folder, where the
                        // per-year tables of this accounting unit are kept.
                        ruta_importados = Program.ruta_software + "\\\\" + valortabla + "CONT";
                        // A two-digit year code such as "07", taken from the latest year of this
                        // accounting unit in relcont2.dbf.
                        ejercicio = dame_file_ejercicio(contabilidad);
                        

                        //ejxxsald.dbf Saldos
                        tablaMysql = "ejexxsald";
                        // With year "07" the name is "ej07sald". The .dbf is only checked for on
                        // disk; importar_tabla reads the table of the same name from VFIN1.MDB in
                        // the same folder.
                        nombreTabla = "ej" + ejercicio + "sald";
                        tabla = ruta_importados + "\\\\" + nombreTabla + ".dbf";

                        System.IO.FileInfo ficheroSald = new System.IO.FileInfo(tabla);

                        if (ficheroSald.Exists)
                        {
                            if (Importar.bw.CancellationPending)
                            {
                                Importar.bw.ReportProgress(0);
                                return;
                            }
                            else
                            {
                                // With "si", only this community's and year's rows are deleted
                                // from z_cfinh_ejexxsald before the new rows are appended, so the
                                // rows of other communities stay.
                                importar_tabla(ruta_importados, nombreTabla, "si", comunidad, ejercicio, tablaMysql);
                            }
                        }
                        else
                        {
                            // After the message and the call to Importar.cancelarBw, the loop goes
                            // on to the next file of the same community.
                            MessageBox.Show("No existe fichero: " + tabla);
                            Importar.cancelarBw();
                        }
                        
                        //ejxxapun.dbf Apuntes
                        tablaMysql = "ejexxapun";
                        nombreTabla = "ej" + ejercicio + "apun";
                        tabla = ruta_importados + "\\\\" + nombreTabla + ".dbf";

                        System.IO.FileInfo ficheroApun = new System.IO.FileInfo(tabla);

                        if (ficheroApun.Exists)
                        {
                            if (Importar.bw.CancellationPending)
                            {
                                Importar.bw.ReportProgress(0);
                                return;
                            }
                            else
                            {
                                importar_tabla(ruta_importados, nombreTabla, "si", comunidad, ejercicio, tablaMysql);
                            }
                        }
                        else
                        {
                            MessageBox.Show("No existe fichero: " + tabla);
                            Importar.cancelarBw();
                        }

                        //ejxxctas.dbf Plan de cuentas
                        tablaMysql = "ejexxctas";
                        nombreTabla = "ej" + ejercicio + "ctas";
                        tabla = ruta_importados + "\\\\" + nombreTabla + ".dbf";

                        System.IO.FileInfo ficheroCtas = new System.IO.FileInfo(tabla);

                        if (ficheroCtas.Exists)
                        {
                            if (Importar.bw.CancellationPending)
                            {
                                Importar.bw.ReportProgress(0);
                                return;
                            }
                            else
                            {
                                importar_tabla(ruta_importados, nombreTabla, "si", comunidad, ejercicio, tablaMysql);
                            }
                        }
                        else
                        {
                            MessageBox.Show("No existe fichero: " + tabla);
                            Importar.cancelarBw();
                        }

                        // Progress after finishing a row. The next row starts by reporting the
                        // same value again.
                        iprogress++;
                        Importar.bw.ReportProgress(iprogress * percent);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the NUMFISI of the row in relcont2.dbf with the latest FINEJER for the given
        /// accounting number, padded to two digits. When relcont2.dbf is absent it returns an empty
        /// string.
        /// </summary>
        private static string dame_file_ejercicio(string contabilidad)
        {
            //Relación de contabilidades-ejercicios en CFINH: relcont2.dbf
            string file = "relcont2"; //nombre del fichero
            string nombreFichero = file + ".dbf";

            string ruta = Program.ruta_software + "\\\\" + nombreFichero;
            string valortabla = "";
            string numfisi = "";
            int numfisi_num;
            string finejer;
            // The same date in both day-first and month-first cultures, so any real end date is
            // later and replaces it.
            DateTime fechaOpAnt = Convert.ToDateTime("01/01/1901");
            DateTime dtTemp;

            System.IO.FileInfo fichero = new System.IO.FileInfo(ruta);

            if (fichero.Exists)
            {
                using OleDbConnection cn = new OleDbConnection("Provider=VFPOLEDB.1; Data Source=" + ruta);
                cn.Open();
                // OLE DB binds parameters by position, so the "?" name given to AddWithValue only
                // has to exist.
                string cadsql = "SELECT * FROM " + file + " WHERE NCONTABILI=?";
                OleDbCommand cmd = new OleDbCommand(cadsql, cn);
                cmd.Parameters.AddWithValue("?", Convert.ToInt32(contabilidad));
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                DataSet ds = new DataSet();
                ds.Locale = Thread.CurrentThread.CurrentCulture;
                da.Fill(ds);

                if (ds.Tables[0].Columns.Count > 0)
                {
                    DataTable tablita = ds.Tables[0];
                    foreach (DataRow row in tablita.Rows)
                    {
                        valortabla = row["FINEJER"].ToString();
                        // A year with no end date is skipped. Only the first 10 characters are
                        // parsed, using the current culture.
                        if (valortabla == "") continue;
                        finejer = valortabla.Substring(0, 10);
                        dtTemp = Convert.ToDateTime(finejer);

                        // Strictly greater: when two rows share the latest end date, the first one
                        // read wins.
                        if (dtTemp > fechaOpAnt)
                        {
                            fechaOpAnt = dtTemp;
                            numfisi = row["NUMFISI"].ToString();
                        }
                    }

                    // Pads to two digits: 7 becomes "07", while 12 stays "12".
                    numfisi_num = Convert.ToInt32(numfisi);
                    if (numfisi_num < 10)
                    {
                        numfisi = "0" + numfisi;
                    }
                }
            }
            return numfisi;
        }

        /// <summary>
        /// Rebuilds or refreshes one MySQL table from the table of the same name in VFIN1.MDB under
        /// ruta. conta "no" writes z_cfinh_ plus tabla with an admin_estate_id column. conta "si"
        /// writes z_cfinh_ plus tablaMysql and also tags each row with comunidad and ejercicio.
        /// </summary>
        public static void importar_tabla(string ruta, string tabla, string conta, string comunidad, string ejercicio, string tablaMysql)
        {          
            // With cancellation pending, the call only reports 0; no MySQL table is touched and
            // nothing is read.
            if (Importar.bw.CancellationPending)
            {
                Importar.bw.ReportProgress(0);
            }
            else
            {

                // The old MySQL table is dropped first so that CREATE TABLE IF NOT EXISTS rebuilds
                // it with the current source columns. The accounting tables, shared by every
                // community and year, lose only this community's and year's rows.
                if (conta == "si")
                {
                    borrar_datos_tabla(tablaMysql, conta, comunidad, ejercicio);
                }
                else
                {
                    borrar_datos_tabla(tabla, conta, null, null);
                }

                string file = tabla; //nombre del fichero
                // The source is always VFIN1.MDB in the given folder, opened with the Jet
                // provider; tabla names a table inside it.
                string ruta_mdb = ruta + "\\\\VFIN1.MDB";

                if (File.Exists(ruta_mdb))
                {
                    using OleDbConnection cn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;  Data Source=" + ruta_mdb);
                    cn.Open();
                    string cadsql = "SELECT * FROM " + file;
                    OleDbCommand cmd = new OleDbCommand(cadsql, cn);
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                    DataSet ds = new DataSet
                    {
                        Locale = Thread.CurrentThread.CurrentCulture
                    };
                    // Fill loads the whole source table into memory before anything is written to
                    // MySQL.
                    da.Fill(ds);

                    // Every column is created as text: VARCHAR(250) for persocon and personas, and
                    // TEXT for all other tables.
                    if (ds.Tables[0].Columns.Count > 0)
                    {
                        DataTable tablita = ds.Tables[0];

                        string sqlcolumns = "";
                        string sqldatos = "";
                        string sqlvaldatos = "";

                        // Equals Columns.Count. The columnas array is filled here and refilled
                        // with the same names for each row inserted.
                        int fieldsCount = 0;
                        foreach (DataColumn columna in tablita.Columns)
                        {
                            fieldsCount++;
                        }
                        string[] columnas = new string[fieldsCount];

                        //personas y persocon: todos los campos VARCHAR(250)
                        if (tabla == "persocon" || tabla == "personas")
                        {
                            int iitemCol = 0;
                            foreach (DataColumn columna in tablita.Columns)
                            {
                                columnas[iitemCol] = columna.ColumnName;

                                // Only the last source column takes the extra columns and ends
                                // without a comma. For columns A and B with conta "no" the result
                                // is "A TEXT, B TEXT, admin_estate_id VARCHAR(50) " and the
                                // placeholders are "@A, @B, @admin_estate_id ".
                                if (fieldsCount != iitemCol + 1)
                                {
                                    sqlcolumns = sqlcolumns + columnas[iitemCol] + " VARCHAR(250), ";
                                    sqldatos = sqldatos + columnas[iitemCol] + ", ";
                                    sqlvaldatos = sqlvaldatos + "@" + columnas[iitemCol] + ", ";
                                }
                                else
                                {
                                    if (conta == "no")
                                    {
                                        sqlcolumns = sqlcolumns + columnas[iitemCol] + " VARCHAR(250), admin_estate_id VARCHAR(50) ";
                                        sqldatos = sqldatos + columnas[iitemCol] + ", admin_estate_id ";
                                        sqlvaldatos = sqlvaldatos + "@" + columnas[iitemCol] + ", @admin_estate_id ";
                                    }
                                    else
                                    {
                                        sqlcolumns = sqlcolumns + columnas[iitemCol] + " VARCHAR(250), admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                        sqldatos = sqldatos + columnas[iitemCol] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                        sqlvaldatos = sqlvaldatos + "@" + columnas[iitemCol] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                    }
                                }
                                iitemCol++;
                            }
                        }
                        else
                        {
                            int iitemCol = 0;
                            foreach (DataColumn columna in tablita.Columns)
                            {
                                columnas[iitemCol] = columna.ColumnName;

                                if (fieldsCount != iitemCol + 1)
                                {
                                    sqlcolumns = sqlcolumns + columnas[iitemCol] + " TEXT, ";
                                    sqldatos = sqldatos + columnas[iitemCol] + ", ";
                                    sqlvaldatos = sqlvaldatos + "@" + columnas[iitemCol] + ", ";
                                }
                                else
                                {
                                    if (conta == "no")
                                    {
                                        sqlcolumns = sqlcolumns + columnas[iitemCol] + " TEXT, admin_estate_id VARCHAR(50) ";
                                        sqldatos = sqldatos + columnas[iitemCol] + ", admin_estate_id ";
                                        sqlvaldatos = sqlvaldatos + "@" + columnas[iitemCol] + ", @admin_estate_id ";
                                    }
                                    else
                                    {
                                        sqlcolumns = sqlcolumns + columnas[iitemCol] + " TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                        sqldatos = sqldatos + columnas[iitemCol] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                        sqlvaldatos = sqlvaldatos + "@" + columnas[iitemCol] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                    }
                                }
                                iitemCol++;
                            }
                        }

                        //creamos la tabla SQL si no existe
                        using MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(Program.sqlFincas);
                        conn.Open();

                        if (conta == "si")
                        {
                            // Accounting tables use the fixed tablaMysql name such as
                            // z_cfinh_ejexxsald, so all years share one table; other tables keep
                            // their source name, such as z_cfinh_comunidad.
                            query = "CREATE TABLE IF NOT EXISTS z_cfinh_" + tablaMysql + "(" + sqlcolumns + ")";
                        }
                        else
                        {
                            query = "CREATE TABLE IF NOT EXISTS z_cfinh_" + file + "(" + sqlcolumns + ")";
                        }

                        //Create Command
                        MySql.Data.MySqlClient.MySqlCommand cmd_ = conn.CreateCommand();
                        cmd_.CommandText = query;
                        cmd_.ExecuteNonQuery();

                        //importamos los datos de las tablas del diccionario
                        foreach (DataRow row in tablita.Rows)
                        {

                            // A new command is built for each row. Its placeholders are named
                            // after the source columns, which is what lets the parameters added
                            // below bind to them.
                            MySql.Data.MySqlClient.MySqlCommand cmd2 = conn.CreateCommand();

                            if (conta == "si")
                            {
                                query = "INSERT INTO z_cfinh_" + tablaMysql + " (" + sqldatos + ") VALUES (" + sqlvaldatos + ")";
                            }
                            else
                            {
                                query = "INSERT INTO z_cfinh_" + file + " (" + sqldatos + ") VALUES (" + sqlvaldatos + ")";
                            }
                            cmd2.CommandText = query;
                            int iitemCol = 0;
                            foreach (DataColumn columna in tablita.Columns)
                            {
                                columnas[iitemCol] = columna.ColumnName;

                                cmd2.Parameters.AddWithValue("@" + columnas[iitemCol], row[columnas[iitemCol]]);

                                iitemCol++;
                            }

                            // Every row gets the same administrator id from
                            // Program.admin_estate_id.
                            cmd2.Parameters.AddWithValue("@admin_estate_id", Program.admin_estate_id);

                            if (conta == "si")
                            {
                                cmd2.Parameters.AddWithValue("@com_gesfincas_id", comunidad);
                                cmd2.Parameters.AddWithValue("@ejer_gesfincas", ejercicio);
                            }
                            // A timeout of 0 removes the time limit on each insert.
                            cmd2.CommandTimeout = 0;
                            cmd2.ExecuteNonQuery();
                        }
                    }
                }
                else
                {
                    // By this point the MySQL table has already been dropped, or for the
                    // accounting emptied of this community's year, and a missing database leaves
                    // it that way.
                    MessageBox.Show("No existe fichero: " + ruta_mdb);
                    Importar.cancelarBw();
                }
            }
        }

        /// <summary>
        /// When z_cfinh_ + tabla exists, conta "no" drops it; otherwise its rows of this
        /// administrator, community and year are deleted.
        /// </summary>
        private static void borrar_datos_tabla(string tabla, string conta, string comunidad, string ejercicio)
        {

            // On the first import the table does not exist yet, and nothing is dropped or deleted.
            if (existe_tabla(tabla))
            {
                string query;
                using MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(Program.sqlFincas);
                conn.Open();

                if (conta == "no")
                {
                    // For conta "no" the whole table goes, so CREATE TABLE IF NOT EXISTS in
                    // importar_tabla then builds it again from the current source columns.
                    query = "DROP TABLE z_cfinh_" + tabla;
                }
                else
                {
                    query = "DELETE FROM z_cfinh_" + tabla + " WHERE admin_estate_id = @admin_estate_id AND com_gesfincas_id = @com_gesfincas_id AND ejer_gesfincas = @ejer_gesfincas";
                }

                //Create Command
                MySql.Data.MySqlClient.MySqlCommand cmd_ = conn.CreateCommand();
                cmd_.CommandText = query;
                cmd_.Parameters.AddWithValue("@admin_estate_id", Program.admin_estate_id);
                cmd_.Parameters.AddWithValue("@com_gesfincas_id", comunidad);
                cmd_.Parameters.AddWithValue("@ejer_gesfincas", ejercicio);
                cmd_.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Looks up z_cfinh_ plus Table in the schema named by Program.bdFincas.
        /// </summary>
        private static bool existe_tabla(string Table)
        {
            string query = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = @schema AND table_name = @table";

            using (MySql.Data.MySqlClient.MySqlConnection conn = new MySql.Data.MySqlClient.MySqlConnection(Program.sqlFincas))
            {
                MySql.Data.MySqlClient.MySqlCommand cmd = new MySql.Data.MySqlClient.MySqlCommand(query, conn);
                cmd.Parameters.AddWithValue("@schema", Program.bdFincas);
                cmd.Parameters.AddWithValue("@table", "z_cfinh_" + Table);
                conn.Open();
                MySql.Data.MySqlClient.MySqlDataReader rdr = cmd.ExecuteReader();

                while (rdr.Read())
                {
                    int value = rdr.GetInt32(0);
                    // A count of 1 means the table exists and 0 means it does not; any other
                    // value, or no row at all, ends in the false return after the loop.
                    if (value == 0)
                    {
                        //Does not exist
                        return false;
                    }
                    else if (value == 1)
                    {
                        //Does exist
                        return true;
                    }
                }
            }
            return false;
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CfinH));
            this.SuspendLayout();
            // 
            // CfinH
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CfinH";
            this.Text = "CfinH";
            this.ResumeLayout(false);
        }

        #endregion
    }    
}
