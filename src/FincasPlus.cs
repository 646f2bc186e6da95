/*
 * Copies tables from a local Firebird database file into MySQL, rebuilding each one as a text-only
 * copy whose name starts with z_fincasplus_. ImportarDatos, ImportarGestion and
 * ImportarContabilidad each build the path to DATOS.IDS under Program.ruta_software. They pass
 * table names one at a time to importar_tabla and report progress through the shared Importar.bw
 * worker between tables. importar_tabla drops any earlier MySQL copy through borrar_datos_tabla
 * and existe_tabla, then reads every row from Firebird. It creates the MySQL table from the source
 * column names and inserts the rows one by one, tagging each with Program.admin_estate_id. The
 * form itself only carries designer setup.
 */
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;

namespace WelteVan
{
    /// <summary>
    /// The form has no import logic of its own; the import methods are static, so callers run them
    /// without creating the form.
    /// </summary>
    public class FincasPlus : Form
    {
        /// <summary>
        /// Designer component container; it stays null unless the designer adds components, and
        /// Dispose releases it when set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public FincasPlus()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Chooses the tables from Program.import. "comunidades" imports six tables in a fixed
        /// order and reports 15, 30, 45, 60, 75 and 100. "proveedores" imports only PROVDRES. Any
        /// other value imports nothing after the first 1% report.
        /// </summary>
        public static void ImportarDatos()
        {
            String directorio = Program.ruta_software;
            String nombreBd = "DATOS.IDS";
            String rutaBd = directorio + "\\\\" + nombreBd;
            // Reports 1% before the first table starts, so the progress bar moves off zero
            // straight away.
            Importar.bw.ReportProgress(1);

            if (Program.import == "comunidades")
            {
                String comunidades = "FINCAS";
                importar_tabla(rutaBd, comunidades, "no", "0", null, null);
                Importar.bw.ReportProgress(15);

                String sub = "SUBCOMUN";
                importar_tabla(rutaBd, sub, "no", "0", null, null);
                Importar.bw.ReportProgress(30);

                String pisos = "PISOS";
                importar_tabla(rutaBd, pisos, "no", "0", null, null);
                Importar.bw.ReportProgress(45);

                String participaciones = "PARTICIP";
                importar_tabla(rutaBd, participaciones, "no", "0", null, null);
                Importar.bw.ReportProgress(60);

                String grupos = "GRUPOS";
                importar_tabla(rutaBd, grupos, "no", "0", null, null);
                Importar.bw.ReportProgress(75);

                String propietarios = "CLIENTES";
                importar_tabla(rutaBd, propietarios, "no", "0", null, null);
                Importar.bw.ReportProgress(100);
            }
            if (Program.import == "proveedores")
            {
                String proveed = "PROVDRES";
                importar_tabla(rutaBd, proveed, "no", "0", null, null);
                Importar.bw.ReportProgress(100);
            }
        }
        /// <summary>
        /// Imports COBRO_BASE, COBRO_BASE_MVTO and PAGOS in that order, reporting 33, 66 and 100
        /// after each one.
        /// </summary>
        public static void ImportarGestion()
        {
            String directorio = Program.ruta_software;
            String nombreBd = "DATOS.IDS";
            String rutaBd = directorio + "\\\\" + nombreBd;
            Importar.bw.ReportProgress(1);

            String recibosBase = "COBRO_BASE";
            importar_tabla(rutaBd, recibosBase, "no", "0", null, null);
            Importar.bw.ReportProgress(33);

            String recibos = "COBRO_BASE_MVTO";
            importar_tabla(rutaBd, recibos, "no", "0", null, null);
            Importar.bw.ReportProgress(66);

            String pagos = "PAGOS";
            importar_tabla(rutaBd, pagos, "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }
        /// <summary>
        /// Imports CONTA_DIARIO and then CONTA_CUENTAS, reporting 50 after the first and 100 after
        /// the second.
        /// </summary>
        public static void ImportarContabilidad()
        {
            String directorio = Program.ruta_software;
            String nombreBd = "DATOS.IDS";
            String rutaBd = directorio + "\\\\" + nombreBd;
            Importar.bw.ReportProgress(1);

            String diario = "CONTA_DIARIO";
            importar_tabla(rutaBd, diario, "no", "0", null, null);
            Importar.bw.ReportProgress(50);

            String cuentas = "CONTA_CUENTAS";
            importar_tabla(rutaBd, cuentas, "no", "0", null, null);
            Importar.bw.ReportProgress(100);
        }
        /// <summary>
        /// When conta is "si", the MySQL table is named from tablaMysql, and comunidad and
        /// ejercicio are stored in two extra columns. Otherwise strTable names both the source and
        /// the target, and comunidad and ejercicio are not stored. Every call shown passes "no".
        /// </summary>
        public static void importar_tabla(String strFileName, String strTable, String conta, String comunidad, String ejercicio, String tablaMysql)
        {
            // On cancellation this table is skipped and progress is set to 0. The caller still
            // moves on and reports its own progress, so each later table also lands here.
            if (Importar.bw.CancellationPending)
            {
                Importar.bw.ReportProgress(0);
            }
            else
            {
                // The old MySQL copy is dropped before the source is read, so if the Firebird read
                // fails, the previous copy is already gone.
                if (conta == "si")
                {
                    borrar_datos_tabla(tablaMysql, conta, comunidad, ejercicio);
                }
                else
                {
                    borrar_datos_tabla(strTable, conta, null, null);
                }
                // Connects to a Firebird server on localhost port 3050 with dialect 3, no charset
                // conversion and pooling on, using the database file passed in.
                String connectString = "User=SYSDBA;" +
                                       "Password=masterkey;" +
                                       "Database=" + strFileName + ";" +
                                       "DataSource=localhost;" +
                                       "Port=3050;" +
                                       "Dialect=3;" +
                                       "Charset=NONE;" +
                                       "Role=;" +
                                       "Connection lifetime=1500;" +
                                       "Pooling=true;" +
                                       "MinPoolSize=0;" +
                                       "MaxPoolSize=50;" +
                                       "Packet Size=8192;" +
                                       "ServerType=0; " +
                                       @"ConnectionTimeout=1500";
                using FbConnection fbc = new FbConnection(connectString);
                fbc.Open();
                // The whole source table is read into memory with a single Fill before anything is
                // written to MySQL.
                String strSQL = "SELECT * FROM " + strTable;
                FbDataAdapter fbda = new FbDataAdapter(strSQL, fbc);
                FbCommandBuilder fbcb = new FbCommandBuilder(fbda);
                DataSet ds = new DataSet();
                // Sets the DataSet locale to the current thread culture, so culture-sensitive
                // DataSet operations follow the user's settings.
                ds.Locale = Thread.CurrentThread.CurrentCulture;
                fbda.Fill(ds);
                // If the result has no columns, no MySQL table is created. Because the drop has
                // already run, the target then does not exist.
                if (ds.Tables[0].Columns.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    // This loop only counts columns, giving the same value as Columns.Count.
                    int numColumnas = 0;
                    foreach (DataColumn dc in dt.Columns)
                    {
                        numColumnas++;
                    }
                    // Three strings are built side by side: the column definitions for CREATE, the
                    // column list for INSERT and the placeholder list for VALUES. Each placeholder
                    // is "@" plus the column name, which is how the values added by AddWithValue
                    // line up with them.
                    string[] columnName = new string[numColumnas];
                    String strNombreColumnas = "";
                    String strDatosColumnas = "";
                    String strParametrosColumnas = "";
                    // Supplier and owner tables get VARCHAR(250) columns and every other table
                    // gets TEXT. Every source column becomes text, whatever its type in the
                    // source.
                    if (strTable == "PROVDRES" || strTable == "CLIENTES")
                    {
                        int q = 0;
                        foreach (DataColumn dc in dt.Columns)
                        {
                            columnName[q] = dc.ColumnName;
                            // The extra columns are added only after the last source column. For
                            // example, with columns A and B and conta "no", the definitions become
                            // "A TEXT, B TEXT, admin_estate_id VARCHAR(50) " and the placeholders
                            // become "@A, @B, @admin_estate_id ".
                            if (numColumnas == (q + 1))
                            {
                                if (conta == "no")
                                {
                                    strNombreColumnas = strNombreColumnas + columnName[q] + " VARCHAR(250), admin_estate_id VARCHAR(50) ";
                                    strDatosColumnas = strDatosColumnas + columnName[q] + ", admin_estate_id ";
                                    strParametrosColumnas = strParametrosColumnas + "@" + columnName[q] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    strNombreColumnas = strNombreColumnas + columnName[q] + " VARCHAR(250), admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    strDatosColumnas = strDatosColumnas + columnName[q] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    strParametrosColumnas = strParametrosColumnas + "@" + columnName[q] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            else
                            {
                                strNombreColumnas = strNombreColumnas + columnName[q] + " VARCHAR(250), ";
                                strDatosColumnas = strDatosColumnas + columnName[q] + ", ";
                                strParametrosColumnas = strParametrosColumnas + "@" + columnName[q] + ", ";
                            }
                            q++;
                        }
                    }
                    else
                    {
                        // Same construction as the branch above, except that each source column is
                        // declared TEXT instead of VARCHAR(250).
                        int q = 0;
                        foreach (DataColumn dc in dt.Columns)
                        {
                            columnName[q] = dc.ColumnName;
                            if (numColumnas == (q + 1))
                            {
                                if (conta == "no")
                                {
                                    strNombreColumnas = strNombreColumnas + columnName[q] + " TEXT, admin_estate_id VARCHAR(50) ";
                                    strDatosColumnas = strDatosColumnas + columnName[q] + ", admin_estate_id ";
                                    strParametrosColumnas = strParametrosColumnas + "@" + columnName[q] + ", @admin_estate_id ";
                                }
                                else
                                {
                                    strNombreColumnas = strNombreColumnas + columnName[q] + " TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10) ";
                                    strDatosColumnas = strDatosColumnas + columnName[q] + ", admin_estate_id, com_gesfincas_id, ejer_gesfincas ";
                                    strParametrosColumnas = strParametrosColumnas + "@" + columnName[q] + ", @admin_estate_id, @com_gesfincas_id, @ejer_gesfincas ";
                                }
                            }
                            else
                            {
                                strNombreColumnas = strNombreColumnas + columnName[q] + " TEXT, ";
                                strDatosColumnas = strDatosColumnas + columnName[q] + ", ";
                                strParametrosColumnas = strParametrosColumnas + "@" + columnName[q] + ", ";
                            }
                            q++;
                        }
                    }
                    // One MySQL connection, built from Program.sqlFincas, is used for the CREATE
                    // and for every insert of this table.
                    using (MySqlConnection connection = new MySqlConnection(Program.sqlFincas))
                    {
                        connection.Open();
                        String CrearTabla;
                        // The target name must match the one borrar_datos_tabla dropped and
                        // existe_tabla checked, so all three use the same z_fincasplus_ prefix.
                        if (conta == "si")
                        {
                            CrearTabla = "CREATE TABLE IF NOT EXISTS z_fincasplus_" + tablaMysql + "(" + strNombreColumnas + ")";
                        }
                        else
                        {
                            CrearTabla = "CREATE TABLE IF NOT EXISTS z_fincasplus_" + strTable + "(" + strNombreColumnas + ")";
                        }
                        MySqlCommand command = connection.CreateCommand();
                        command.CommandText = CrearTabla;
                        command.ExecuteNonQuery();
                        // Each row gets its own command and its own INSERT statement, so a table
                        // with N rows means N round trips to the server.
                        foreach (DataRow fila in dt.Rows)
                        {
                            var cmd = connection.CreateCommand();
                            string insertSql;
                            if (conta == "si")
                            {
                                insertSql = "INSERT INTO z_fincasplus_" + tablaMysql + " (" + strDatosColumnas + ") VALUES (" + strParametrosColumnas + ")";
                            }
                            else
                            {
                                insertSql = "INSERT INTO z_fincasplus_" + strTable + " (" + strDatosColumnas + ") VALUES (" + strParametrosColumnas + ")";
                            }
                            cmd.CommandText = insertSql;
                            int q = 0;
                            foreach (DataColumn dc in dt.Columns)
                            {
                                columnName[q] = dc.ColumnName;
                                // Values are added in column order under the same names used in
                                // strParametrosColumnas, so each placeholder gets its matching
                                // cell.
                                cmd.Parameters.AddWithValue("@" + columnName[q], fila[columnName[q]] ?? "");
                                q++;
                            }
                            // Every imported row is stamped with the current
                            // Program.admin_estate_id, filling the extra column added after the
                            // last source column.
                            cmd.Parameters.AddWithValue("@admin_estate_id", Program.admin_estate_id);
                            if (conta == "si")
                            {
                                cmd.Parameters.AddWithValue("@com_gesfincas_id", comunidad);
                                cmd.Parameters.AddWithValue("@ejer_gesfincas", ejercicio);
                            }
                            // A CommandTimeout of 0 removes the time limit, so a slow insert waits
                            // instead of throwing.
                            cmd.CommandTimeout = 0;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Drops the whole table instead of deleting its rows, so the CREATE TABLE IF NOT EXISTS
        /// that follows rebuilds it with the current source columns. The DROP statement is the same
        /// whatever conta is.
        /// </summary>
        private static void borrar_datos_tabla(String tabla, String conta, String comunidad, String ejercicio)
        {
            // The existence check comes first, so DROP TABLE is only issued for a table that
            // information_schema reports.
            bool res = existe_tabla(tabla);
            if (res)
            {
                String BorrarDatosTabla;
                using MySqlConnection connection = new MySqlConnection(Program.sqlFincas);
                connection.Open();
                if (conta == "no")
                {
                    BorrarDatosTabla = "DROP TABLE z_fincasplus_" + tabla;
                }
                else
                {
                    BorrarDatosTabla = "DROP TABLE z_fincasplus_" + tabla;
                }
                MySqlCommand cmd = connection.CreateCommand();
                cmd.CommandText = BorrarDatosTabla;
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Counts rows in information_schema.tables matching schema Program.bdFincas and the
        /// prefixed name. It returns true only when the count is exactly 1. A count of 0, any other
        /// count, or no row returned all give false.
        /// </summary>
        private static bool existe_tabla(String Table)
        {
            string sql = "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = @schema AND table_name = @tabla";
            using (MySqlConnection connection = new MySqlConnection(Program.sqlFincas))
            {
                var cmd = new MySqlCommand(sql, connection);
                cmd.Parameters.AddWithValue("@schema", Program.bdFincas);
                cmd.Parameters.AddWithValue("@tabla", "z_fincasplus_" + Table);
                connection.Open();
                MySqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var cuenta = reader.GetInt32(0);
                    if (cuenta == 0)
                    {
                        return false;
                    }
                    else if (cuenta == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Standard designer dispose: it releases the component container when disposing and then
        /// defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup: a 284 by 261 client area, font-based scaling, and the icon loaded from
        /// the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FincasPlus));
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FincasPlus";
            this.Text = "FincasPlus";
            this.ResumeLayout(false);
        }
    }
}
