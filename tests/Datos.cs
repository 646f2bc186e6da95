using System;
using System.Diagnostics;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;

namespace WelteVan.Tests
{
    /// <summary>Source databases for the importers, and reads of what they wrote to MySQL.</summary>
    static class Datos
    {
        public static readonly string Raiz = Path.Combine(Path.GetTempPath(), "weltevan-pruebas");
        private static readonly System.Collections.Generic.HashSet<string> Hechas = new System.Collections.Generic.HashSet<string>();

        /// <summary>
        /// Makes folder/fichero, a Firebird database with the given tables (ID, NOMBRE and two
        /// rows each), and beside the folder a link named "folder\\fichero" to it: the importers
        /// join folder and file with two backslashes, and the server and File.Exists take that
        /// name as it is.
        /// </summary>
        public static string Firebird(string carpeta, string fichero, params string[] tablas)
        {
            string ruta = Path.Combine(Raiz, carpeta);
            string bd = Path.Combine(ruta, fichero);
            // Made once a run: the importers keep their pooled connections to it open.
            if (!Hechas.Add(bd)) return ruta;
            Directory.CreateDirectory(ruta);
            Process.Start("chmod", "777 " + Raiz + " " + ruta).WaitForExit();
            string cadena = "User=SYSDBA;Password=masterkey;DataSource=localhost;Port=3050;Pooling=false;Database=" + bd;
            if (File.Exists(bd)) FbConnection.DropDatabase(cadena);
            FbConnection.CreateDatabase(cadena);
            using (var conexion = new FbConnection(cadena))
            {
                conexion.Open();
                foreach (string tabla in tablas)
                {
                    new FbCommand("CREATE TABLE " + tabla + " (ID INTEGER, NOMBRE VARCHAR(40))", conexion).ExecuteNonQuery();
                    for (int i = 1; i <= 2; i++)
                        new FbCommand("INSERT INTO " + tabla + " VALUES (" + i + ", '" + tabla + " " + i + "')", conexion).ExecuteNonQuery();
                }
            }
            // ln replaces the link: under MONO_IOMAP a File call with that name reaches the database.
            Process.Start("ln", "-sf '" + bd + "' '" + ruta + "\\\\" + fichero + "'").WaitForExit();
            return ruta;
        }

        /// <summary>Rows of a table in the import database, or -1 when it does not exist.</summary>
        public static int Filas(string tabla, string condicion = "1=1")
        {
            using (var conexion = new MySqlConnection(Program.sqlFincas))
            {
                conexion.Open();
                var existe = new MySqlCommand("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = @0 AND table_name = @1", conexion);
                existe.Parameters.AddWithValue("@0", Program.bdFincas);
                existe.Parameters.AddWithValue("@1", tabla);
                if (Convert.ToInt32(existe.ExecuteScalar()) == 0) return -1;
                return Convert.ToInt32(new MySqlCommand("SELECT COUNT(*) FROM " + tabla + " WHERE " + condicion, conexion).ExecuteScalar());
            }
        }

        public static void Borrar(string tabla)
        {
            using (var conexion = new MySqlConnection(Program.sqlFincas))
            {
                conexion.Open();
                new MySqlCommand("DROP TABLE IF EXISTS " + tabla, conexion).ExecuteNonQuery();
            }
        }
    }
}
