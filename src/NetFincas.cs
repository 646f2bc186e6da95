/*
 * Copies tables from a local Firebird database into MySQL, and can also export Firebird tables to
 * Excel workbooks. ImportarDatos, ImportarGestion and ImportarContabilidad choose the Firebird
 * tables for each kind of import and call importar_tabla for each in turn, reporting progress
 * through the shared Importar.bw worker, whose cancellation flag importar_tabla checks before each
 * table. importar_tabla drops any earlier z_netfincas_ copy through borrar_datos_tabla and
 * existe_tabla, recreates it with every source column stored as text plus an admin_estate_id
 * column (two more in accounting mode), and inserts the rows one command at a time. On load, the
 * form lists the user tables of a fincasbd database and passes a range of them to
 * ImportDataTableFirebirdAdoExel, which writes each one to its own .xlsx file. Paths, the MySQL
 * connection string and the import kind all come from static fields of Program.
 */
using System;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using System.Net.Mail;
using WelteVan;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Threading;
using RestSharp;
using FirebirdSql.Data.FirebirdClient;
using OfficeOpenXml;
using OfficeOpenXml.Table;



namespace WelteVan
{
    public class NetFincas : Form
    {
        public NetFincas()
        {
            // Builds the form and wires Load to NetFincas_Load, which starts the Excel export.
            InitializeComponent();
        }

        /// <summary>
        /// Runs the whole export synchronously when the form loads, so Load does not return until
        /// every selected table has been written.
        /// </summary>
        private void NetFincas_Load(object sender, EventArgs e)
        {
            tablas_netfincas();
        }

        /// <summary>
        /// Reads only table names here; each export opens its own connection and reads that table's
        /// rows itself.
        /// </summary>
        private void tablas_netfincas()
        {
            // Creamos la conexión con la base de datos
            string database = "fincasbd";
            string directorio = Program.ruta_software;
            // The literal holds two backslash characters, so with ruta_software C:\Data the path
            // becomes C:\Data\\fincasbd.
            string dataBase = directorio + "\\\\" + database;
            string[] items;
            int j;

            // Connects to a Firebird server on localhost port 3050 (ServerType=0 is server mode,
            // not embedded) with dialect 3 and pooling; the same string is repeated in the two
            // other methods, so a change here must be made there too.
            String connectionString = "User=SYSDBA;Password=masterkey;Database="+ dataBase + ";"
               + "DataSource=localhost;Port=3050;Dialect=3;Charset=NONE;Role=;"
               + "Connection lifetime=1500;Pooling=true;MinPoolSize=0;MaxPoolSize=50;Packet Size=8192;ServerType=0; ConnectionTimeout=1500";
            // The declaration-scoped using keeps this connection open until the method returns,
            // through all the exports, each of which opens one more pooled connection.
            using var firebirdCon = new FbConnection(connectionString);
            firebirdCon.Open();

            // Select en esa base de datos
            string sql = "SELECT RDB$RELATION_NAME FROM RDB$RELATIONS WHERE RDB$SYSTEM_FLAG = 0 AND RDB$VIEW_BLR IS NULL ORDER BY RDB$RELATION_NAME";

            // Procesa la instrucción SQL y carga el resultado en un DataTable.
            var firebirdSelect = new FbDataAdapter(sql, firebirdCon);
            var comandobuilder = new FbCommandBuilder(firebirdSelect);
            var ds = new DataSet();
            ds.Locale = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Fill creates one table whose single column RDB$RELATION_NAME holds user tables only:
            // RDB$SYSTEM_FLAG = 0 leaves out system tables, a null RDB$VIEW_BLR leaves out views,
            // and ORDER BY makes the row counter below follow name order.
            firebirdSelect.Fill(ds);

            if (ds.Tables[0].Columns.Count > 0)
            {
                DataTable dt = ds.Tables[0];
                int numero = 0;
                foreach (DataColumn column in dt.Columns)
                {
                    // numero ends equal to dt.Columns.Count, which is 1 for the single selected
                    // column.
                    numero++;
                }
                items = new string[numero];
                j = 0;

                foreach (DataColumn column in dt.Columns)
                {
                    items[j] = column.ColumnName;
                }


                // Recorremos los registros de las tablas de firebird y los pasamos a excel ==================================

                j = 0;
                // j counts rows from 1 in name order and decides which tables are exported.
                foreach (DataRow row in dt.Rows)
                {
                    j++;
                    // Firebird stores relation names as fixed-length CHAR padded with spaces, so
                    // Trim is needed before the name goes into the file name and the SELECT.
                    string nombreTabla = row["RDB$RELATION_NAME"].ToString().Trim();

                    if (j > 49 && j < 200)
                    {
                        MessageBox.Show(j.ToString() + " " + row["RDB$RELATION_NAME"].ToString());

                        // Passes the database path rather than the open connection, so the export
                        // connects again.
                        ImportDataTableFirebirdAdoExel(dataBase, nombreTabla);
                    }
                }//fin recorrido row

            }
        }

        // Método para pasar una tabla de firebird a un archivo excel
        public static void ImportDataTableFirebirdAdoExel(String strFileName, string strTable)
        {

            // The output folder is fixed, with one subfolder per Program.software value; with
            // software X, table CLIENTES is written as X\CLIENTES.xlsx inside that folder.
            string ruta = "C:\\Alsanex\\Weltevan\\Importados\\" + Program.software + "\\";

            // CreateDirectory also builds any missing parent folders.
            if (!Directory.Exists(ruta))
                Directory.CreateDirectory(ruta);

            // The old file is deleted first because ExcelPackage would otherwise open the existing
            // workbook, and adding a second sheet named Weltevan to it would fail.
            FileInfo newFile = new FileInfo(ruta + strTable + ".xlsx");
            if (newFile.Exists)
            {
                newFile.Delete();
            }

            // EPPlus keeps the workbook in memory; nothing reaches disk until Save, and the
            // package is disposed when the block ends.
            using (ExcelPackage package = new ExcelPackage(newFile))
            {
                // Creamos la conexión con la base de datos
                String connectionString = "User=SYSDBA;Password=masterkey;Database=" + strFileName + ";"
                   + "DataSource=localhost;Port=3050;Dialect=3;Charset=NONE;Role=;"
                   + "Connection lifetime=1500;Pooling=true;MinPoolSize=0;MaxPoolSize=50;Packet Size=8192;ServerType=0; ConnectionTimeout=1500";
                // strFileName is the Firebird database path, not a spreadsheet path; this
                // connection stays open until the using block ends.
                using var cnn = new FbConnection(connectionString);
                cnn.Open();

                // Select en esa base de datos
                string sql = "SELECT * FROM " + strTable;

                // Procesa la instrucción SQL y carga el resultado en un DataTable.
                var adapter = new FbDataAdapter(sql, cnn);
                var comm = new FbCommandBuilder(adapter);
                var dt = new DataSet();
                dt.Locale = System.Threading.Thread.CurrentThread.CurrentCulture;
                // Fill loads every row of the table into memory before the sheet is built.
                adapter.Fill(dt);

                if (dt.Tables[0].Columns.Count > 0)
                {
                    // Each file gets exactly one sheet, always under the same fixed name.
                    ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("Weltevan");
                    // Writes the column names as a header in row 1 and the data from row 2,
                    // formatted as an Excel table with style Medium6.
                    worksheet.Cells["A1"].LoadFromDataTable(dt.Tables[0], true, OfficeOpenXml.Table.TableStyles.Medium6);
                    // Widens each column to fit the cells just loaded.
                    worksheet.Cells.AutoFitColumns();
                }
                package.Save();
            }
        }

        /// <summary>
        /// Imports the master-data tables chosen by Program.import from Dat.IB in ruta_software:
        /// "comunidades" copies five tables, "proveedores" one, and any other value only reports 1%
        /// progress.
        /// </summary>
        public static void ImportarDatos()
        {

            string directorio = Program.ruta_software;
            string database = "Dat.IB";
            string dataBase = directorio + "\\\\" + database;
            
            // Progress starts at 1 before any work; every later report is a fixed step, not a
            // measure of rows copied.
            Importar.bw.ReportProgress(1);

            if (Program.import == "comunidades")
            {
                // Pasamos los datos de las comunidades ==================================
                string tabla = "COMUNIDAD";
                // "no" selects plain mode: the MySQL table is z_netfincas_COMUNIDAD with
                // admin_estate_id as its only extra column, and the "0" and nulls are not used in
                // that mode.
                importar_tabla(dataBase, tabla, "no", "0", null, null);
                // If the worker has been cancelled, the remaining importar_tabla calls return at
                // once, yet these reports still climb to 100.
                Importar.bw.ReportProgress(20);

                // Pasamos los datos de los propietarios ==================================
                tabla = "CLIENTES";
                importar_tabla(dataBase, tabla, "no", "0", null, null);
                Importar.bw.ReportProgress(40);

                // Pasamos los datos de los inmuebles ==================================
                tabla = "INMUEBLES";
                importar_tabla(dataBase, tabla, "no", "0", null, null);
                Importar.bw.ReportProgress(60);

                // Pasamos los datos de los grupos ==================================
                tabla = "COMUNIDAD_GRUPOS";
                // COMUNIDAD_GRUPOS and COMUNIDAD_GRUPO_FINCAS are also copied by ImportarGestion;
                // each copy drops and rebuilds the table, so the data of the latest run is what
                // remains.
                importar_tabla(dataBase, tabla, "no", "0", null, null);
                Importar.bw.ReportProgress(80);

                // Pasamos los datos de los grupos ==================================
                tabla = "COMUNIDAD_GRUPO_FINCAS";
                importar_tabla(dataBase, tabla, "no", "0", null, null);
                Importar.bw.ReportProgress(100);
            }


            if (Program.import == "proveedores")
            {
                // Pasamos los datos de los proveedores ==================================
                string tabla = "PROVEEDORES";
                // Copied with VARCHAR(250) columns, the same as CLIENTES.
                importar_tabla(dataBase, tabla, "no", "0", null, null);

                Importar.bw.ReportProgress(100);
            }
        }

        /// <summary>
        /// Copies the five management tables from Dat.IB in order, reporting 20% more after each.
        /// </summary>
        public static void ImportarGestion()
        {

            string directorio = Program.ruta_software;
            string database = "Dat.IB";
            string dataBase = directorio + "\\\\" + database;
            Importar.bw.ReportProgress(1);

            string tabla = "COBRO_BASE";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(20);

            tabla = "COBRO_BASE_MVTO";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(40);

            tabla = "COMUNIDAD_GRUPOS";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(60);

            tabla = "COMUNIDAD_GRUPO_FINCAS";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(80);

            tabla = "PAGOS";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }

        /// <summary>
        /// Copies the journal and the account tables, reporting 50% after the first and 100% after
        /// the second.
        /// </summary>
        public static void ImportarContabilidad()
        {

            string directorio = Program.ruta_software;
            string database = "Dat.IB";
            string dataBase = directorio + "\\\\" + database;

            Importar.bw.ReportProgress(1);

            string tabla = "CONTA_DIARIO";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(50);

            tabla = "CONTA_CUENTAS";
            importar_tabla(dataBase, tabla, "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }


        /// <summary>
        /// Copies one Firebird table into the MySQL table z_netfincas_ plus a name: strTable when
        /// conta is "no", tablaMysql when conta is "si". conta is tested against "si" in some
        /// places and "no" in others, so only those two values keep the drop, the column list and
        /// the bound parameters in step. In "si" mode every row also stores comunidad and
        /// ejercicio.
        /// </summary>
        public static void importar_tabla(String strFileName, string strTable, string conta, string comunidad, string ejercicio, string tablaMysql)
        {
            // Cancellation is seen only here, before a table starts; a table already being copied
            // runs to the end.
            if (Importar.bw.CancellationPending)
            {
                // Reports 0 and returns without touching MySQL, so the existing copy of this table
                // is kept.
                Importar.bw.ReportProgress(0);
                return;
            }
            else
            {

                if (conta == "si")
                {
                    // In "si" mode the target is tablaMysql, and the whole table is dropped, not
                    // only the rows of this comunidad and ejercicio.
                    borrar_datos_tabla(tablaMysql, conta, comunidad, ejercicio);
                }
                else
                {
                    borrar_datos_tabla(strTable, conta, null, null);
                }

                // Creamos la conexión con la base de datos
                String connectionString = "User=SYSDBA;Password=masterkey;Database=" + strFileName + ";"
                   + "DataSource=localhost;Port=3050;Dialect=3;Charset=NONE;Role=;"
                   + "Connection lifetime=1500;Pooling=true;MinPoolSize=0;MaxPoolSize=50;Packet Size=8192;ServerType=0; ConnectionTimeout=1500";
                // A new Firebird connection per table, closed when the method returns, after all
                // inserts.
                using var cnn = new FbConnection(connectionString);
                cnn.Open();

                // Select en esa base de datos
                string sql = "SELECT * FROM " + strTable;

                // Procesa la instrucción SQL y carga el resultado en un DataTable.
                var adapter = new FbDataAdapter(sql, cnn);
                var comm = new FbCommandBuilder(adapter);
                var ds = new DataSet();
                ds.Locale = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The whole source table is read into memory before anything is written to MySQL.
                adapter.Fill(ds);

                // query collects column definitions, query2 column names and query3 parameter
                // names; they are built in one pass, so their entries line up column by column.
                String query = "";
                String query2 = "";
                String query3="";
                string[] items;
                int j;

                if (ds.Tables[0].Columns.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    int numero = 0;
                    foreach (DataColumn column in dt.Columns)
                    {
                        numero++;
                    }
                    // items holds the source column names; its length equals the column count.
                    items = new string[numero];

                    // Montamos un string con los campos de las tablas
                    if (strTable == "PROVEEDORES" || strTable == "CLIENTES") { 
                        // These two tables get VARCHAR(250) columns, all others TEXT; every column
                        // is stored as text whatever its Firebird type.
                        j = 0;
                        foreach (DataColumn column in dt.Columns)
                        {
                            items[j] = column.ColumnName;
                            // The last column closes each list with the extra columns instead of a
                            // comma. With columns A and B in plain mode, query is "A VARCHAR(250),
                            // B VARCHAR(250), admin_estate_id VARCHAR(50) ", query2 "A, B,
                            // admin_estate_id " and query3 "@A, @B, @admin_estate_id ".
                            if (numero == j + 1)
                            {
                                if (conta == "no")
                                {
                                    query = query + items[j] + " VARCHAR(250), admin_estate_id VARCHAR(50) ";
                                    query2 = query2 + items[j] + ", admin_estate_id ";
                                    query3 = query3 + "@" + items[j] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    // Accounting mode adds com_gesfincas_id and ejer_gesfincas
                                    // after admin_estate_id, matching the parameters bound for
                                    // each row below.
                                    query = query + items[j] + " VARCHAR(250), admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    query2 = query2 + items[j] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    query3 = query3 + "@" + items[j] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            else
                            {
                                query = query + items[j] + " VARCHAR(250), ";
                                query2 = query2 + items[j] + ", ";
                                query3 = query3 + "@" + items[j] + ", ";
                            }

                            j++;
                        }
                    }
                    else
                    {
                        // Builds the same three lists as above, but every source column becomes
                        // TEXT.
                        j = 0;
                        foreach (DataColumn column in dt.Columns)
                        {
                            items[j] = column.ColumnName;
                            if (numero == j + 1)
                            {
                                if (conta == "no")
                                {
                                    query = query + items[j] + " TEXT, admin_estate_id VARCHAR(50) ";
                                    query2 = query2 + items[j] + ", admin_estate_id ";
                                    query3 = query3 + "@" + items[j] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    query = query + items[j] + " TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    query2 = query2 + items[j] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    query3 = query3 + "@" + items[j] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            else
                            {
                                query = query + items[j] + " TEXT, ";
                                query2 = query2 + items[j] + ", ";
                                query3 = query3 + "@" + items[j] + ", ";
                            }

                            j++;
                        }
                    }
                    

                    using MySqlConnection conn = new MySqlConnection(Program.sqlFincas);
                    // One MySQL connection serves the CREATE and every INSERT for this table.
                    conn.Open();

                    // Montamos las tablas  ==============================================
                    if (conta == "si") 
                        query = "CREATE TABLE IF NOT EXISTS z_netfincas_" + tablaMysql + "(" + query + ")";
                    else
                        query = "CREATE TABLE IF NOT EXISTS z_netfincas_" + strTable + "(" + query + ")";

                    // After the drop the table normally no longer exists, so CREATE builds it from
                    // the current source columns; had it not been dropped, IF NOT EXISTS would
                    // leave the old layout in place.
                    MySqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = query;
                    cmd.ExecuteNonQuery();


                    // Incluimos datos en la tabla mysql ==============================================
                    foreach (DataRow row in dt.Rows)
                    {
                        // A new command for each row; the INSERT text is the same for every row.
                        MySqlCommand cmd2 = conn.CreateCommand();
                        if (conta == "si")
                            query = "INSERT INTO z_netfincas_" + tablaMysql + " (" + query2 + ") VALUES (" + query3 + ")";
                        else
                            query = "INSERT INTO z_netfincas_" + strTable + " (" + query2 + ") VALUES (" + query3 + ")";

                        cmd2.CommandText = query;
                        j = 0;
                        foreach (DataColumn column in dt.Columns)
                        {
                            items[j] = column.ColumnName;
                            // Each value is bound under @ plus its column name, matching query3;
                            // DBNull values are sent as NULL.
                            cmd2.Parameters.AddWithValue("@" + items[j], row[items[j]]);
                            j++;
                        }
                        // Tags every row with the current Program.admin_estate_id.
                        cmd2.Parameters.AddWithValue("@admin_estate_id", Program.admin_estate_id);
                        if (conta == "si")
                        {
                            cmd2.Parameters.AddWithValue("@com_gesfincas_id", comunidad);
                            cmd2.Parameters.AddWithValue("@ejer_gesfincas", ejercicio);
                        }

                        // 0 removes the command timeout, so a slow insert waits indefinitely.
                        cmd2.CommandTimeout = 0;

                        // Rows are inserted one by one without a transaction; if an insert throws,
                        // the earlier rows stay and the exception leaves the method.
                        cmd2.ExecuteNonQuery();
                    }
                }
            }
        }
        
        /// <summary>
        /// Drops the table z_netfincas_ plus tabla when existe_tabla finds it, so the CREATE that
        /// follows starts from an empty table.
        /// </summary>
        private static void borrar_datos_tabla(string tabla, string conta, string comunidad, string ejercicio)
        {

            // Comprobamos si existe la tabla en la web
            bool existe = existe_tabla(tabla);

            // Si exite la eliminamos
            if (existe)
            {
                string query;
                using MySqlConnection conn = new MySqlConnection(Program.sqlFincas);
                // Opens its own connection, separate from the one existe_tabla used and the one
                // importar_tabla opens afterwards.
                conn.Open();
                if (conta == "no")
                {
                    query = "DROP TABLE z_netfincas_" + tabla;
                }
                else
                {
                    query = "DROP TABLE z_netfincas_" + tabla;
                }

                MySqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = query;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Asks information_schema whether schema Program.bdFincas holds z_netfincas_ plus Table;
        /// returns true only for a count of exactly 1.
        /// </summary>
        private static bool existe_tabla(string Table)
        {
            // Comprobamos si existe la tabla en la web
            string queryComprobacion = "SELECT COUNT(*) FROM information_schema.tables "
                + "WHERE table_schema = @schema AND table_name = @tabla";

            using (MySqlConnection conn = new MySqlConnection(Program.sqlFincas))
            {
                MySqlCommand cmd = new MySqlCommand(queryComprobacion, conn);
                // bdFincas is also the database named in sqlFincas, so the check looks in the same
                // schema the tables are created in.
                cmd.Parameters.AddWithValue("@schema", Program.bdFincas);
                cmd.Parameters.AddWithValue("@tabla", "z_netfincas_" + Table);
                conn.Open();
                MySqlDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    int result = dr.GetInt32(0);
                    // A table name is unique within a schema, so the count is 0 or 1; any other
                    // value would fall through to the false at the end.
                    if (result == 0)
                        return false;//la tabla no existe
                    else if (result == 1)
                        return true;//la tabla ya existe
                }
            }
            return false;
        }


        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this form, so only the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetFincas));
            this.SuspendLayout();
            // 
            // NetFincas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetFincas";
            this.Text = "NetFincas";
            this.Load += new System.EventHandler(this.NetFincas_Load);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;

        #endregion


    }
}
