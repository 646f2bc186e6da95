using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WelteVan.Tests
{
    /// <summary>
    /// GesFincas and CfinH through the OLE DB stand-in, with FoxPro tables that the tests write.
    /// Under MONO_IOMAP the program's C:\Alsanex\... and C:\IesaPrgs\... are folders below the
    /// working directory.
    /// </summary>
    public class OleDbTests
    {
        private const string Comuni = "NUMCOMU:N:4 UNICONT:N:4 NOMBRE:C:30 NOTAS:M:4 ALTA:D:8 ACTIVA:L:1 CODIGO:I:4";

        /// <summary>A GesFincas folder: every file that Datos checks, and the accounting of two communities.</summary>
        private static string Carpeta(string nombre)
        {
            string ruta = Path.Combine(Datos.Raiz, nombre);
            if (Directory.Exists(ruta)) Directory.Delete(ruta, true);
            Directory.CreateDirectory("C:/Alsanex/Weltevan/Importados/GesFincas");
            Datos.Dbf(ruta + "/comuni.dbf", Comuni,
                new object[] { 1, 1, "Comunidad Uno", "Portal ñ", new DateTime(2001, 2, 3), true, 7 },
                new object[] { "*", 9, 9, "Borrada", "x", null, false, 9 },
                new object[] { 2, 12, "Comunidad Dos", "Otra", null, null, 8 });
            // Community 1's latest year is 05, though 04 is the last row read; community 2's year
            // 07 has no end date.
            Datos.Dbf(ruta + "/relcont2.dbf", "NCONTABILI:N:4 NUMFISI:N:4 FINEJER:D:8",
                new object[] { 1, 5, new DateTime(2021, 12, 31) }, new object[] { 2, 9, new DateTime(2030, 12, 31) },
                new object[] { 12, 3, new DateTime(2019, 12, 31) }, new object[] { 1, 4, new DateTime(2020, 12, 31) },
                new object[] { 12, 7, null });
            foreach (string anio in new[] { "001CONT/ej05", "001CONT/ej04", "012CONT/ej03" })
                foreach (string tipo in new[] { "ctas", "apun", "sald" })
                    Datos.Dbf(ruta + "/" + anio + tipo + ".dbf", "CODCUENTA:C:12 IMPORTE:F:10",
                        new object[] { "430001", 100.5 }, new object[] { "572000", 50 }, new object[] { "410002", 20 });
            Datos.Dbf(ruta + "/pisos.dbf", "PISO:C:10 NOTAS:M:4", new object[] { "1A", "Ático" });
            Datos.Dbf(ruta + "/ctasnif.dbf", "CODCUENTA:C:12 NIF:C:9", new object[] { "430001", "A1" });
            foreach (string tabla in new[] { "bloques", "personas", "relconta", "cuotas", "cuotasdu", "derramas", "devuelto", "grupos", "factura", "cobropar", "factprov" })
                Datos.Dbf(ruta + "/" + tabla + ".dbf", "CODIGO:N:6 NOMBRE:C:20", new object[] { 1, tabla + " uno" }, new object[] { 2, tabla + " dos" });
            foreach (string extension in new[] { "dbc", "dct", "dcx" }) File.WriteAllText(ruta + "/fincasw." + extension, "");
            return ruta;
        }

        /// <summary>
        /// GesFincas reads its copies as C:\Alsanex\...\GesFincas\\\tabla.dbf, a relative path
        /// that MONO_IOMAP does not map: a link with that literal name points at the copy, as
        /// start.sh lays out.
        /// </summary>
        private static void EnlacesDeCopias()
        {
            foreach (string tabla in new[] { "comuni", "bloques", "pisos", "personas", "persocon" })
                System.Diagnostics.Process.Start("ln", "-sf 'C:/Alsanex/Weltevan/Importados/GesFincas/" + tabla + ".dbf' 'C:\\Alsanex\\Weltevan\\Importados\\GesFincas\\\\\\" + tabla + ".dbf'").WaitForExit();
        }

        private static Importar Importar(string programa, string ruta, params string[] tareas)
        {
            EnlacesDeCopias();
            return ImportarTests.Lanzar(programa, ruta, tareas);
        }

        [Fact]
        public void GesFincasDatosDeComunidades()
        {
            Ui.Ejecutar(() =>
            {
                Program.import = "comunidades";
                var importar = Importar("GesFincas", Carpeta("GesFincas"), "checkBoxDatos");
                ImportarTests.Esperar(importar, "Importación de Datos Completada...");
                Assert.True(File.Exists("C:/Alsanex/Weltevan/Importados/GesFincas/fincasw.dbc"));
                Assert.Equal(2, Datos.Filas("z_gesfincas_comuni"));
                Assert.Equal(1, Datos.Filas("z_gesfincas_comuni", "NUMCOMU = '1' AND NOMBRE = 'Comunidad Uno' AND NOTAS = 'Portal ñ' AND ALTA LIKE '%2001%' AND ACTIVA = '1' AND CODIGO = '7' AND admin_estate_id = '44'"));
                Assert.Equal(1, Datos.Filas("z_gesfincas_pisos", "NOTAS = 'Ático'"));
                Assert.Equal(2, Datos.Filas("z_gesfincas_grupos"));
            });
        }

        [Fact]
        public void GesFincasDatosConUnFicheroQueFalta()
        {
            Ui.Ejecutar(() =>
            {
                Program.import = "comunidades";
                string ruta = Carpeta("GesFincasIncompleto");
                File.Delete(ruta + "/bloques.dbf");
                var importar = Importar("GesFincas", ruta, "checkBoxDatos");
                ImportarTests.Esperar(importar, "Cancelada Importación de Datos. ");
                Assert.Equal(new[] { "Error: no exite fichero: " + ruta + "\\bloques.dbf" }, Ui.Mensajes);
            });
        }

        [Fact]
        public void GesFincasProveedores()
        {
            Ui.Ejecutar(() =>
            {
                Program.import = "proveedores";
                Datos.Dbf("C:/IesaPrgs/Gesfincas/DATOS/persocon.dbf", "NIF:C:9 NOMBRE:M:4", new object[] { "B1234567", "Fontanería Pérez" });
                var importar = Importar("GesFincas", Carpeta("GesFincas"), "checkBoxDatos");
                ImportarTests.Esperar(importar, "Importación de Datos Completada...");
                Assert.Equal(1, Datos.Filas("z_gesfincas_persocon", "NIF = 'B1234567' AND NOMBRE = 'Fontanería Pérez'"));
            });
        }

        /// <summary>
        /// Each community's latest year by FINEJER (col = number) and the year before, accounts
        /// 430 and 410 only (LIKE ... OR LIKE ...), tagged with community and year.
        /// </summary>
        [Fact]
        public void GesFincasContabilidad()
        {
            Ui.Ejecutar(() =>
            {
                var importar = Importar("GesFincas", Carpeta("GesFincas"), "checkBoxConta");
                ImportarTests.Esperar(importar, "Importación de Contabilidad Completada...");
                foreach (string tabla in new[] { "z_gesfincas_ejexxctas", "z_gesfincas_ejexxapun" })
                {
                    Assert.Equal(6, Datos.Filas(tabla));
                    Assert.Equal(2, Datos.Filas(tabla, "com_gesfincas_id = '1' AND ejer_gesfincas = '05' AND (CODCUENTA = '430001' OR CODCUENTA = '410002')"));
                    Assert.Equal(2, Datos.Filas(tabla, "com_gesfincas_id = '1' AND ejer_gesfincas = '04'"));
                    Assert.Equal(2, Datos.Filas(tabla, "com_gesfincas_id = '2' AND ejer_gesfincas = '03'"));
                }
                Assert.True(Datos.ConexionesMysql() <= 2);
            });
        }

        /// <summary>
        /// CfinH's FoxPro part: communities from comuni.dbf and each one's year from relcont2.dbf
        /// (col = ?): the year's table ej05sald.dbf is found, its earlier rows in the table that
        /// all communities share are deleted, and the import then stops at 001CONT's VFIN1.MDB,
        /// the Access file that no tool here can write.
        /// </summary>
        [Fact]
        public void CfinHContabilidadEligeElEjercicioDeCadaComunidad()
        {
            Ui.Ejecutar(() =>
            {
                string ruta = Carpeta("CfinH");
                File.WriteAllText(ruta + "/VFIN1.MDB", "");
                Datos.Borrar("z_cfinh_ejexxsald");
                Ui.Sql("CREATE TABLE " + Program.bdFincas + ".z_cfinh_ejexxsald (CODCUENTA TEXT, admin_estate_id VARCHAR(50), com_gesfincas_id VARCHAR(50), ejer_gesfincas VARCHAR(10))");
                Ui.Sql("INSERT INTO " + Program.bdFincas + ".z_cfinh_ejexxsald VALUES ('430001', '44', '1', '05'), ('430001', '44', '2', '03')");
                var importar = Importar("CfinH", ruta, "checkBoxConta");
                ImportarTests.Esperar(importar, "Cancelada Importación de Contabilidad.");
                Assert.Equal("No existe fichero: " + ruta + "\\\\001CONT\\\\VFIN1.MDB", Ui.Mensajes.First());
                Assert.Equal(1, Datos.Filas("z_cfinh_ejexxsald", "com_gesfincas_id = '2'"));
                Assert.Equal(0, Datos.Filas("z_cfinh_ejexxsald", "com_gesfincas_id = '1'"));
                Assert.True(Datos.ConexionesMysql() <= 2);
            });
        }
    }
}
