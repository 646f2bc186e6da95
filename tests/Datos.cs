using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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
        /// Makes folder/fichero, a Firebird database with the given tables (ID, NOMBRE, NOTAS and
        /// two rows each, NOTAS 60 characters long), and beside the folder a link named
        /// "folder\\fichero" to it: the importers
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
                    new FbCommand("CREATE TABLE " + tabla + " (ID INTEGER, NOMBRE VARCHAR(40), NOTAS VARCHAR(80))", conexion).ExecuteNonQuery();
                    for (int i = 1; i <= 2; i++)
                        new FbCommand("INSERT INTO " + tabla + " VALUES (" + i + ", '" + tabla + " " + i + "', '" + new string('x', 60) + "')", conexion).ExecuteNonQuery();
                }
            }
            // ln replaces the link: under MONO_IOMAP a File call with that name reaches the database.
            Process.Start("ln", "-sf '" + bd + "' '" + ruta + "\\\\" + fichero + "'").WaitForExit();
            return ruta;
        }

        /// <summary>
        /// Other connections to the Firebird database in carpeta: the importers' pool keeps
        /// those that are closed for reuse, and one that is never closed adds one more.
        /// </summary>
        public static int ConexionesFirebird(string carpeta)
        {
            string cadena = "User=SYSDBA;Password=masterkey;DataSource=localhost;Port=3050;Pooling=false;Database=" + Directory.GetFiles(carpeta).Single();
            using (var conexion = new FbConnection(cadena))
            {
                conexion.Open();
                return Convert.ToInt32(new FbCommand("SELECT COUNT(*) FROM MON$ATTACHMENTS WHERE MON$ATTACHMENT_ID <> CURRENT_CONNECTION AND MON$SYSTEM_FLAG = 0", conexion).ExecuteScalar());
            }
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

        /// <summary>
        /// Writes a FoxPro table: campos are "NAME:T:length" (T one of C N F D L I M), valores one
        /// object[] a row; a deleted row is marked by a first value "*". M fields go to the .fpt.
        /// </summary>
        public static void Dbf(string fichero, string campos, params object[][] valores)
        {
            var lista = campos.Split(' ').Select(c => c.Split(':')).ToList();
            int largoRegistro = 1 + lista.Sum(c => int.Parse(c[2]));
            int cabecera = 32 + 32 * lista.Count + 1;
            var dbf = new List<byte>();
            var fpt = new List<byte>(new byte[512]);
            fpt[6] = 0; fpt[7] = 64;
            dbf.AddRange(new byte[] { 0x30, 124, 1, 1 });
            dbf.AddRange(BitConverter.GetBytes(valores.Length));
            dbf.AddRange(BitConverter.GetBytes((ushort)cabecera));
            dbf.AddRange(BitConverter.GetBytes((ushort)largoRegistro));
            dbf.AddRange(new byte[20]);
            int desplazamiento = 1;
            foreach (var c in lista)
            {
                var descriptor = new byte[32];
                Encoding.ASCII.GetBytes(c[0]).CopyTo(descriptor, 0);
                descriptor[11] = (byte)c[1][0];
                BitConverter.GetBytes(desplazamiento).CopyTo(descriptor, 12);
                descriptor[16] = byte.Parse(c[2]);
                desplazamiento += descriptor[16];
                dbf.AddRange(descriptor);
            }
            dbf.Add(0x0D);
            foreach (object[] fila in valores)
            {
                bool borrada = "*".Equals(fila[0]);
                var resto = borrada ? fila.Skip(1).ToArray() : fila;
                dbf.Add((byte)(borrada ? '*' : ' '));
                for (int i = 0; i < lista.Count; i++)
                {
                    int largo = int.Parse(lista[i][2]);
                    object v = resto[i];
                    byte[] bytes;
                    switch (lista[i][1][0])
                    {
                        case 'I': bytes = BitConverter.GetBytes((int)v); break;
                        case 'D': bytes = Encoding.ASCII.GetBytes(v == null ? "        " : ((DateTime)v).ToString("yyyyMMdd")); break;
                        case 'L': bytes = Encoding.ASCII.GetBytes(v == null ? "?" : (bool)v ? "T" : "F"); break;
                        case 'M':
                            int bloque = fpt.Count / 64;
                            byte[] texto = Encoding.GetEncoding(1252).GetBytes((string)v);
                            fpt.AddRange(new byte[] { 0, 0, 0, 1, (byte)(texto.Length >> 24), (byte)(texto.Length >> 16), (byte)(texto.Length >> 8), (byte)texto.Length });
                            fpt.AddRange(texto);
                            while (fpt.Count % 64 != 0) fpt.Add(0);
                            bytes = BitConverter.GetBytes(bloque);
                            break;
                        case 'N':
                        case 'F': bytes = Encoding.ASCII.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture).PadLeft(largo)); break;
                        default: bytes = Encoding.GetEncoding(1252).GetBytes(((string)v).PadRight(largo)); break;
                    }
                    dbf.AddRange(bytes.Take(largo));
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(fichero));
            File.WriteAllBytes(fichero, dbf.ToArray());
            if (lista.Any(c => c[1] == "M")) File.WriteAllBytes(Path.ChangeExtension(fichero, ".fpt"), fpt.ToArray());
        }

        /// <summary>
        /// Connections that the MySQL server holds to the import database: the pool keeps those
        /// that are closed for reuse, and one that is never closed adds one more.
        /// </summary>
        public static int ConexionesMysql()
        {
            using (var conexion = new MySqlConnection(Program.sqlFincas))
            {
                conexion.Open();
                var cuenta = new MySqlCommand("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE DB = @0", conexion);
                cuenta.Parameters.AddWithValue("@0", Program.bdFincas);
                return Convert.ToInt32(cuenta.ExecuteScalar());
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
