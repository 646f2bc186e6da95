/*
 * Copies tables from the Firebird database file fincasbd under Program.ruta_software into MySQL
 * tables prefixed z_aplifisa_ in the Program.sqlFincas database. Progress is reported through the
 * Importar.bw background worker, which must allow progress reporting because every step calls
 * ReportProgress on it. The three public entry points only choose the tables and the progress
 * steps. Each table then goes through importar_tabla. It drops the earlier copy with
 * borrar_datos_tabla and existe_tabla, reads every source row, and recreates the target from the
 * source columns plus an admin_estate_id column. Finally it inserts the rows one at a time.
 */
using System;
using System.Data;
using System.Drawing;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;

namespace WelteVan
{
    public partial class Aplifisa : Form
    {
        public Aplifisa()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Progress is set to 1 at the start, then to a fixed step after each table. For
        /// comunidades it copies FINCAS, PROPIEDADES and CUENTAS (33, 66, 100); for proveedores
        /// only CUENTAS (100). Any other Program.import value reports 1 and copies nothing. Every
        /// call passes conta "no", so each target is named after its source table.
        /// </summary>
        public static void ImportarDatos()
        {
            string bd_origen = Program.ruta_software;
            string bd_origen_fbd = "fincasbd";
            // This path becomes the Database value of the Firebird connection string built in
            // importar_tabla.
            string database = bd_origen + @"\\" + bd_origen_fbd;
            Importar.bw.ReportProgress(1);
            if (Program.import == "comunidades")
            {
                string fincas = "FINCAS";
                importar_tabla(database, fincas, "no", "0", null, null);
                Importar.bw.ReportProgress(33);

                string propiedades = "PROPIEDADES";
                importar_tabla(database, propiedades, "no", "0", null, null);
                Importar.bw.ReportProgress(66);

                string cuentas = "CUENTAS";
                importar_tabla(database, cuentas, "no", "0", null, null);
                Importar.bw.ReportProgress(100);
            }
            if (Program.import == "proveedores")
            {
                string cuentas = "CUENTAS";
                importar_tabla(database, cuentas, "no", "0", null, null);
                Importar.bw.ReportProgress(100);
            }
        }
        /// <summary>
        /// Copies COBRO_BASE, COBRO_BASE_MVTO and PAGOS with no condition, reporting 33, 66 and 100
        /// as each one finishes.
        /// </summary>
        public static void ImportarGestion()
        {
            string bd_origen = Program.ruta_software;
            string bd_origen_fbd = "fincasbd";
            string database = bd_origen + @"\\" + bd_origen_fbd;
            Importar.bw.ReportProgress(1);

            string recibosBase = "COBRO_BASE";
            importar_tabla(database, recibosBase, "no", "0", null, null);
            Importar.bw.ReportProgress(33);

            string recibos = "COBRO_BASE_MVTO";
            importar_tabla(database, recibos, "no", "0", null, null);
            Importar.bw.ReportProgress(66);

            string pagos = "PAGOS";
            importar_tabla(database, pagos, "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }
        /// <summary>
        /// Follows the same pattern with two tables, so the progress steps are 50 and 100.
        /// </summary>
        public static void ImportarContabilidad()
        {
            string bd_origen = Program.ruta_software;
            string bd_origen_fbd = "fincasbd";
            string database = bd_origen + @"\\" + bd_origen_fbd;
            Importar.bw.ReportProgress(1);

            string diario = "CONTA_DIARIO";
            importar_tabla(database, diario, "no", "0", null, null);
            Importar.bw.ReportProgress(50);

            string cuentas = "CONTA_CUENTAS";
            importar_tabla(database, cuentas, "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }
        /// <summary>
        /// strFileName is the Firebird database path and strTable the source table. With conta "si"
        /// the target is z_aplifisa_&lt;tablaMysql&gt;, and every row also gets comunidad and
        /// ejercicio. Otherwise the target is z_aplifisa_&lt;strTable&gt;.
        /// </summary>
        public static void importar_tabla(string strFileName, string strTable, string conta, string comunidad, string ejercicio,string tablaMysql)
        {
            // While cancellation is pending, progress is set to 0 and the table is skipped. The
            // callers still go on to the next table and report their fixed steps, so each later
            // table repeats this.
            if (Importar.bw.CancellationPending)
            {
                Importar.bw.ReportProgress(0);
            }
            else
            {
                // The old target is removed before anything is read, so each run replaces the
                // table instead of adding to it.
                if (conta == "si"){
                     borrar_datos_tabla(tablaMysql, conta, comunidad, ejercicio);
                }
                else
                {
                    borrar_datos_tabla(strTable, conta, null, null);
                }
                string queryString;
                string queryString2;
                string[] columnas;
                int i;
                string variables = "";
                string variables_conta = "";
                string valores = "";
                string bd = "User=SYSDBA;Password=masterkey;Database=" + strFileName + ";DataSource=localhost;Port=3050;Dialect=3;Charset=NONE;Role=;Connection lifetime=1500;Pooling=true;MinPoolSize=0;MaxPoolSize=50;Packet Size=8192;ServerType=0; ConnectionTimeout=1500";
                using FbConnection conn = new FbConnection(bd);
                conn.Open();
                string query1 = "SELECT * FROM " + strTable;
                FbDataAdapter bd_adapter = new FbDataAdapter(query1, conn);
                FbCommandBuilder bd_commands = new FbCommandBuilder(bd_adapter);
                DataSet data = new DataSet();
                data.Locale = System.Threading.Thread.CurrentThread.CurrentCulture;
                bd_adapter.Fill(data);
                // With no columns nothing is created or inserted, even though the old target has
                // already been dropped.
                if (data.Tables[0].Columns.Count > 0)
                {
                    DataTable table = data.Tables[0];
                    i = 0;
                    // i ends equal to the column count; it sizes columnas and marks the last
                    // column.
                    foreach (DataColumn column in table.Columns)
                    {
                        i++;
                    }
                    columnas = new string[i];
                    // PROVDRES and CLIENTES get VARCHAR(250) columns; every other table gets
                    // TEXT.
                    if (strTable == "PROVDRES" || strTable == "CLIENTES")
                    {
                        // Builds three parallel strings: column definitions for CREATE TABLE, the
                        // column list for INSERT, and the matching @ placeholders. The extra
                        // columns are added only after the last source column. Example with
                        // columns A and B and conta "no": variables "A VARCHAR(250), B
                        // VARCHAR(250), admin_estate_id VARCHAR(50) ", variables_conta "A, B,
                        // admin_estate_id ", valores "@A, @B, @admin_estate_id ".
                        int e = 0;
                        foreach (DataColumn column in table.Columns)
                        {
                            columnas[e] = column.ColumnName;
                            if (i == e + 1)
                            {
                                // Here any value other than "no" adds com_gesfincas_id and
                                // ejer_gesfincas. The target name and the extra parameter values
                                // below depend on conta being exactly "si".
                                if (conta == "no")
                                {
                                    variables = variables + columnas[e] + " VARCHAR(250), admin_estate_id VARCHAR(50) ";
                                    variables_conta = variables_conta + columnas[e] + ", admin_estate_id ";
                                    valores = valores + "@" + columnas[e] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    variables = variables + columnas[e] + " VARCHAR(250), admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    variables_conta = variables_conta + columnas[e] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    valores = valores + "@" + columnas[e] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            else
                            {
                                variables = variables + columnas[e] + " VARCHAR(250), ";
                                variables_conta = variables_conta + columnas[e] + ", ";
                                valores = valores + "@" + columnas[e] + ", ";
                            }
                            e++;
                        }
                    }
                    else
                    {
                        // Builds the strings the same way with TEXT as the type, so columns A and
                        // B give "A TEXT, B TEXT, admin_estate_id VARCHAR(50) ".
                        int e = 0;
                        foreach (DataColumn column in table.Columns)
                        {
                            columnas[e] = column.ColumnName;
                            if (i == e + 1)
                            {
                                if (conta == "no")
                                {
                                    variables = variables + columnas[e] + " TEXT, admin_estate_id VARCHAR(50) ";
                                    variables_conta = variables_conta + columnas[e] + ", admin_estate_id ";
                                    valores = valores + "@" + columnas[e] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    variables = variables + columnas[e] + " TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    variables_conta = variables_conta + columnas[e] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    valores = valores + "@" + columnas[e] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            else
                            {
                                variables = variables + columnas[e] + " TEXT, ";
                                variables_conta = variables_conta + columnas[e] + ", ";
                                valores = valores + "@" + columnas[e] + ", ";
                            }
                            e++;
                        }
                    }
                    using MySqlConnection connection = new MySqlConnection(Program.sqlFincas);
                    // A single MySQL connection serves the CREATE and every INSERT for this table.
                    connection.Open();
                    if (conta == "si")
                    {
                        // The table was dropped above if present, so this normally builds it from
                        // the current source columns, all as text.
                        queryString = "CREATE TABLE IF NOT EXISTS z_aplifisa_" + tablaMysql + "(" + variables + ")";
                    }
                    else
                    {
                        queryString = "CREATE TABLE IF NOT EXISTS z_aplifisa_" + strTable + "(" + variables + ")";
                    }
                    MySqlCommand cmd = connection.CreateCommand();
                    cmd.CommandText = queryString;
                    cmd.ExecuteNonQuery();

                    // Each row gets its own command with the same INSERT text. Values are bound as
                    // parameters named after the source columns, which match the @ placeholders
                    // built above.
                    foreach (DataRow row in table.Rows)
                    {
                        MySqlCommand cmd2 = connection.CreateCommand();
                        if (conta == "si")
                        {
                            queryString2 = "INSERT INTO z_aplifisa_" + tablaMysql + " (" + variables_conta + ") VALUES (" + valores + ")";
                        }
                        else
                        {
                            queryString2 = "INSERT INTO z_aplifisa_" + strTable + " (" + variables_conta + ") VALUES (" + valores + ")";
                        }
                        cmd2.CommandText = queryString2;
                        int e = 0;
                        foreach (DataColumn column in table.Columns)
                        {
                            columnas[e] = column.ColumnName;
                            // row[name] passes the column value as read, so DBNull values from
                            // Firebird are stored as NULL.
                            cmd2.Parameters.AddWithValue("@" + columnas[e], row[columnas[e]]);
                            e++;
                        }
                        // Every copied row carries the same Program.admin_estate_id.
                        cmd2.Parameters.AddWithValue("@admin_estate_id", Program.admin_estate_id);
                        if(conta == "si")
                        {
                            cmd2.Parameters.AddWithValue("@com_gesfincas_id", comunidad);
                            cmd2.Parameters.AddWithValue("@ejer_gesfincas", ejercicio);
                        }
                        // A timeout of 0 removes the command time limit, so a slow insert waits
                        // instead of failing with a timeout.
                        cmd2.CommandTimeout = 0;
                        cmd2.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// The DROP runs only when existe_tabla finds z_aplifisa_&lt;tabla&gt;, so a first import
        /// with no target table skips it.
        /// </summary>
        private static void borrar_datos_tabla(string tabla, string conta, string comunidad, string ejercicio)
        {
            if (existe_tabla(tabla))
            {
                string sql_delete;
                using MySqlConnection connection = new MySqlConnection(Program.sqlFincas);
                connection.Open();
                if (conta == "no")
                {
                    sql_delete = "DROP TABLE z_aplifisa_" + tabla;
                }
                else
                {
                    sql_delete = "DROP TABLE z_aplifisa_" + tabla;
                }

                MySqlCommand cmd = connection.CreateCommand();
                cmd.CommandText = sql_delete;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Counts the rows in information_schema.tables that match schema Program.bdFincas and the
        /// prefixed table name. It returns true only for a count of exactly 1, and false for 0, for
        /// any other count, or when no result row is read.
        /// </summary>
        private static bool existe_tabla(string Table)
        {
            String sqlComm = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = @schema AND table_name = @table";
            using (MySqlConnection myConnection = new MySqlConnection(Program.sqlFincas))
            {
                MySqlCommand myCommand = new MySqlCommand(sqlComm, myConnection);
                myCommand.Parameters.AddWithValue("@schema", Program.bdFincas);
                myCommand.Parameters.AddWithValue("@table", "z_aplifisa_" + Table);
                myConnection.Open();
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    int count = myReader.GetInt32(0);
                    if (count == 0)
                    {
                        return false;
                    }
                    else if (count == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
