using System;
using System.Windows.Forms;

namespace WelteVan
{
    /// <summary>
    /// Ventana de inicio: comprueba usuario y contraseña con GesFincas.login() y, si el usuario
    /// es del grupo 11, abre la ventana principal.
    /// </summary>
    public partial class Login : Form
    {
        public Login()
        {
            InitializeComponent();
        }

        private void btnEntrar_Click(object sender, EventArgs e)
        {
            Program.userLogin = textBoxUsuario.Text;
            Program.passLogin = textBoxContrasena.Text;
            Program.postString = string.Format("user={0}&pass={1}&net={2}", Program.userLogin, Program.passLogin, "yes");

            GesFincas.login();

            if (Program.group == "11")
            {
                this.Hide();
                SuAdministrador F = new SuAdministrador();
                F.Show();
            }
        }
    }
}
