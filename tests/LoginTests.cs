/*
 * Logs in through the Login window with a test user written to the users table. It checks which
 * window stays open, which message is shown and which Program fields are set.
 */
using System.Windows.Forms;
using Xunit;

namespace WelteVan.Tests
{
    public class LoginTests
    {
        private static Login Entrar(string usuario, string contrasena)
        {
            // The 'prueba%' pattern also matches "prueba_nadie", so that name has no row in the
            // missing-user case.
            Ui.Sql("DELETE FROM users WHERE username LIKE 'prueba%'");
            Ui.Sql("INSERT INTO users (username, pass, user_group_id, admin_estate_id) VALUES ('prueba', 'secreta', 11, '77')");
            // Cleared so that the assertions see only what this login sets.
            Program.group = "";
            Program.user_id = "";
            var login = new Login();
            login.Show();
            login.Controls["textBoxUsuario"].Text = usuario;
            login.Controls["textBoxContrasena"].Text = contrasena;
            ((Button)login.AcceptButton).PerformClick();
            return login;
        }

        [Fact]
        public void ContrasenaCorrectaAbreLaVentanaPrincipal()
        {
            Ui.Ejecutar(() =>
            {
                var login = Entrar("prueba", "secreta");
                // The main window is found by its name, "Weltevan".
                Ui.Esperar(() => Application.OpenForms["Weltevan"] is SuAdministrador);
                Assert.False(login.Visible);
                Assert.Equal(new[] { "LOGIN CORRECTO" }, Ui.Mensajes);
                // The estate id comes from the inserted user's row, '77'.
                Assert.Equal("77", Program.admin_estate_id);
                Assert.NotEqual("", Program.user_id);
                Assert.Equal("user=prueba&pass=secreta&net=yes", Program.postString);
            });
        }

        [Theory]
        [InlineData("prueba", "otra", "Contraseña Incorrecta")]
        [InlineData("prueba_nadie", "secreta", "Usuario No Existe")]
        public void DatosErroneosDejanElLogin(string usuario, string contrasena, string mensaje)
        {
            Ui.Ejecutar(() =>
            {
                var login = Entrar(usuario, contrasena);
                Assert.True(login.Visible);
                Assert.Null(Application.OpenForms["Weltevan"]);
                Assert.Equal(new[] { mensaje }, Ui.Mensajes);
                // A failed login leaves user_id empty, as Entrar set it.
                Assert.Equal("", Program.user_id);
            });
        }
    }
}
