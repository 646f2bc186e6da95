// Stand-in for the System.Data.OleDb classes that GesFincas and CfinH call, for Mono, which has
// no OLE DB (new OleDbConnection throws NotImplementedException there). It is compiled into the
// program only when not building on Windows, where the real providers serve. Two providers:
// - VFPOLEDB: "SELECT * FROM name [WHERE ...]" reads name.dbf (dBase/FoxPro table, memos from the
//   .fpt beside it) in the Data Source's folder; the WHERE clause takes "col = number",
//   "col = ?" and "col LIKE 'text%'", joined by OR.
// - Microsoft.Jet.OLEDB.4.0: "SELECT * FROM name" hands the Access file to mdb-export (mdbtools)
//   and reads its CSV into string columns.
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal string Proveedor;
        internal string Origen;

        public OleDbConnection(string connectionString)
        {
            // Every ';' splits the string here, also one inside a quoted value, which the real
            // OleDbConnection keeps as part of the value.
            foreach (string parte in connectionString.Split(';'))
            {
                int igual = parte.IndexOf('=');
                if (igual < 0) continue;
                string clave = parte.Substring(0, igual).Trim().ToLowerInvariant();
                string valor = parte.Substring(igual + 1).Trim();
                if (clave == "provider") Proveedor = valor;
                if (clave == "data source") Origen = valor;
            }
        }

        public void Open()
        {
            if (Proveedor != "VFPOLEDB.1" && Proveedor != "Microsoft.Jet.OLEDB.4.0")
                throw new InvalidOperationException("Proveedor OLE DB no disponible: " + Proveedor);
        }

        /// <summary>Each Fill reads the file itself: nothing stays open.</summary>
        public void Dispose() { }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Valores = new List<object>();

        public void AddWithValue(string parameterName, object value) { Valores.Add(value); }
    }

    public class OleDbCommand
    {
        internal readonly string Texto;
        internal readonly OleDbConnection Conexion;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Texto = cmdText;
            Conexion = connection;
            Parameters = new OleDbParameterCollection();
        }

        public OleDbParameterCollection Parameters { get; private set; }
    }

    public class OleDbDataAdapter
    {
        private static readonly Regex Consulta = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\w+)(?:\s+WHERE\s+(.+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex Igual = new Regex(@"^\s*(\w+)\s*=\s*(\?|-?[\d.]+)\s*$");
        private static readonly Regex Como = new Regex(@"^\s*(\w+)\s+LIKE\s+'([^']*)'\s*$", RegexOptions.IgnoreCase);
        private readonly OleDbCommand comando;

        public OleDbDataAdapter(OleDbCommand selectCommand) { comando = selectCommand; }

        public int Fill(DataSet dataSet)
        {
            Match m = Consulta.Match(comando.Texto);
            if (!m.Success) throw new NotSupportedException("Consulta no admitida: " + comando.Texto);
            // A backslash separates folders in the Data Source, as MONO_IOMAP reads it.
            string origen = comando.Conexion.Origen.Replace('\\', '/');
            DataTable tabla = comando.Conexion.Proveedor == "VFPOLEDB.1"
                ? Dbf.Leer(Path.Combine(origen.EndsWith(".dbf", StringComparison.OrdinalIgnoreCase) ? Path.GetDirectoryName(origen) : origen, m.Groups[1].Value + ".dbf"))
                : Access(origen, m.Groups[1].Value);
            if (m.Groups[2].Success)
            {
                var condiciones = Regex.Split(m.Groups[2].Value, @"\s+OR\s+", RegexOptions.IgnoreCase).Select(Condicion).ToList();
                foreach (DataRow fila in tabla.Rows.Cast<DataRow>().ToList())
                    if (!condiciones.Any(c => c(fila))) tabla.Rows.Remove(fila);
            }
            // The table keeps the name of the dbf file or Access table, where the real
            // Fill(DataSet) names a new table "Table".
            dataSet.Tables.Add(tabla);
            return tabla.Rows.Count;
        }

        private Func<DataRow, bool> Condicion(string texto)
        {
            Match igual = Igual.Match(texto);
            if (igual.Success)
            {
                // Every '?' takes the first parameter here, where the real provider binds each '?'
                // to the next parameter in order.
                object esperado = igual.Groups[2].Value == "?" ? comando.Parameters.Valores[0] : igual.Groups[2].Value;
                decimal numero = Convert.ToDecimal(esperado, CultureInfo.InvariantCulture);
                string columna = igual.Groups[1].Value;
                return fila => !(fila[columna] is DBNull) && Convert.ToDecimal(fila[columna], CultureInfo.InvariantCulture) == numero;
            }
            Match como = Como.Match(texto);
            if (como.Success)
            {
                var patron = new Regex("^" + Regex.Escape(como.Groups[2].Value).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase);
                string columna = como.Groups[1].Value;
                return fila => patron.IsMatch(fila[columna].ToString());
            }
            throw new NotSupportedException("Condición no admitida: " + texto);
        }

        private static DataTable Access(string fichero, string nombre)
        {
            if (!File.Exists(fichero)) throw new FileNotFoundException("No existe el fichero Access", fichero);
            var inicio = new ProcessStartInfo("mdb-export") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            inicio.Arguments = "'" + fichero + "' '" + nombre + "'";
            string csv;
            using (Process proceso = Process.Start(inicio))
            {
                csv = proceso.StandardOutput.ReadToEnd();
                proceso.WaitForExit();
                if (proceso.ExitCode != 0) throw new InvalidOperationException("mdb-export: no se pudo leer la tabla " + nombre + ": " + proceso.StandardError.ReadToEnd());
            }
            var tabla = new DataTable(nombre);
            List<List<string>> filas = Csv(csv);
            // Every column is a string, where the Jet provider gives each column its Access type.
            foreach (string columna in filas[0]) tabla.Columns.Add(columna, typeof(string));
            foreach (List<string> fila in filas.Skip(1)) tabla.Rows.Add(fila.Cast<object>().ToArray());
            return tabla;
        }

        private static List<List<string>> Csv(string texto)
        {
            var filas = new List<List<string>> { new List<string>() };
            var campo = new StringBuilder();
            bool comillas = false;
            for (int i = 0; i < texto.Length; i++)
            {
                char c = texto[i];
                if (comillas)
                {
                    if (c != '"') campo.Append(c);
                    else if (i + 1 < texto.Length && texto[i + 1] == '"') campo.Append(texto[++i]);
                    else comillas = false;
                }
                else if (c == '"') comillas = true;
                else if (c == ',') { filas.Last().Add(campo.ToString()); campo.Clear(); }
                else if (c == '\n')
                {
                    filas.Last().Add(campo.ToString());
                    campo.Clear();
                    filas.Add(new List<string>());
                }
                else if (c != '\r') campo.Append(c);
            }
            if (filas.Last().Count > 0 || campo.Length > 0) filas.Last().Add(campo.ToString());
            else filas.RemoveAt(filas.Count - 1);
            return filas;
        }
    }

    /// <summary>Reads a dBase/FoxPro table: header, field descriptors, rows and .fpt memos.</summary>
    static class Dbf
    {
        private static readonly Encoding Texto = Encoding.GetEncoding(1252);

        public static DataTable Leer(string fichero)
        {
            if (!File.Exists(fichero)) throw new FileNotFoundException("No existe la tabla", fichero);
            byte[] datos = File.ReadAllBytes(fichero);
            int registros = BitConverter.ToInt32(datos, 4);
            int cabecera = BitConverter.ToUInt16(datos, 8);
            int largoRegistro = BitConverter.ToUInt16(datos, 10);
            var tabla = new DataTable(Path.GetFileNameWithoutExtension(fichero));
            var campos = new List<Tuple<string, char, int, int>>();
            int desplazamiento = 1;
            for (int p = 32; p + 32 <= cabecera && datos[p] != 0x0D; p += 32)
            {
                string nombre = Encoding.ASCII.GetString(datos, p, 11).TrimEnd('\0', ' ');
                char tipo = (char)datos[p + 11];
                int largo = datos[p + 16];
                campos.Add(Tuple.Create(nombre, tipo, desplazamiento, largo));
                desplazamiento += largo;
                tabla.Columns.Add(nombre, tipo == 'N' || tipo == 'F' ? typeof(decimal) : tipo == 'D' ? typeof(DateTime)
                    : tipo == 'L' ? typeof(bool) : tipo == 'I' ? typeof(int) : typeof(string));
            }
            byte[] memos = null;
            int bloque = 0;
            if (campos.Any(c => c.Item2 == 'M'))
            {
                memos = File.ReadAllBytes(Path.ChangeExtension(fichero, ".fpt"));
                bloque = memos[6] << 8 | memos[7];
            }
            for (int r = 0; r < registros; r++)
            {
                int inicio = cabecera + r * largoRegistro;
                if (datos[inicio] == '*') continue;
                var fila = tabla.NewRow();
                foreach (var campo in campos)
                {
                    int p = inicio + campo.Item3;
                    string valor = Texto.GetString(datos, p, campo.Item4).Trim();
                    switch (campo.Item2)
                    {
                        case 'N':
                        case 'F':
                            if (valor != "") fila[campo.Item1] = decimal.Parse(valor, CultureInfo.InvariantCulture);
                            break;
                        case 'D':
                            if (valor != "") fila[campo.Item1] = DateTime.ParseExact(valor, "yyyyMMdd", CultureInfo.InvariantCulture);
                            break;
                        case 'L':
                            if ("TtYy".IndexOf(valor) >= 0 && valor != "") fila[campo.Item1] = true;
                            else if ("FfNn".IndexOf(valor) >= 0 && valor != "") fila[campo.Item1] = false;
                            break;
                        case 'I':
                            fila[campo.Item1] = BitConverter.ToInt32(datos, p);
                            break;
                        case 'M':
                            int numero = campo.Item4 == 4 ? BitConverter.ToInt32(datos, p) : (valor == "" ? 0 : int.Parse(valor));
                            if (numero > 0)
                            {
                                int d = numero * bloque;
                                int largo = memos[d + 4] << 24 | memos[d + 5] << 16 | memos[d + 6] << 8 | memos[d + 7];
                                fila[campo.Item1] = Texto.GetString(memos, d + 8, largo);
                            }
                            break;
                        default:
                            fila[campo.Item1] = valor;
                            break;
                    }
                }
                tabla.Rows.Add(fila);
            }
            return tabla;
        }
    }
}
