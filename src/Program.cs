/*
 * Holds the application's shared state as public static fields and starts the program. Other code
 * reads and writes these fields directly; the import code, for example, takes ruta_software,
 * software, import, admin_estate_id, sqlFincas and bdFincas from here. Main first records whether
 * a host name resolves, then uses a named mutex so that only the first running instance opens the
 * Login form; a later instance posts a registered window message and exits.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WelteVan
{
    static class Program
    {
        /// <summary>
        /// Form-encoded login body with user, pass and net=yes fields, built once when the class is
        /// initialized.
        /// </summary>
        public static string postString = string.Format("user={0}&pass={1}&net={2}", "USER_PLACEHOLDER", "PASSWORD_PLACEHOLDER", "yes");  // login en la web para comprobar sus datos

        // Datos de Mysql =========================================================
        public static string bdWeltevan = "weltevan_fincas";
        
        /// <summary>
        /// Read from application settings the first time the class is used; later changes to the
        /// settings do not update this field or the connection strings built from it.
        /// </summary>
        public static string bdFincas = Properties.Settings.Default.BdFincas;

        //Dejamos los string en public para que se puedan utilizar en otros sitios
        public static string userLogin = "";
        public static string passLogin = "";
        public static string cerrar2 = "no";

        //Indicamos la versión en el programa original
        public static string version = "45.131";//ESTE VALOR TIENE QUE COINCIDIR CON LA PESTAÑA VERSION.TXT

        // Configuración del servidor web /////////////////////////////////////////////////
        public static string server     = "server=" + Properties.Settings.Default.Servidor + "; ";
        public static string database   = "database=";
        public static string Uid        = "; Uid=DB_USER_PLACEHOLDER ;";
        public static string pwd        = "pwd=DB_PASSWORD_PLACEHOLDER;";

        /// <summary>
        /// Static initializers run in declaration order, so server, database, Uid and pwd must stay
        /// above these lines, or they would still be null here and add nothing. database ends with
        /// = and Uid starts with ;, so bdFincas becomes the database value.
        /// </summary>
        public static string sqlFincas      = server + database + bdFincas + Uid + pwd;
        public static string sqlWeltevan    = server + database + bdWeltevan + Uid + pwd;

        public static string idcom = "";
        public static string username = "";
        public static string password = "";
        public static string group = "";
        public static string url_email = "";
        public static string url_web = "";
        public static string url_webmail = "";
        public static string url_pdf = "";
        public static string url_manual = "";
        public static string url_editor = "";
        public static string url_documento = "";
        public static string url_agenda = "";
        public static string url_tickets = "";

        public static bool internet = false;
        public static bool update = false;
       
        public static string BackGroundWorkerFunction = "";
        public static string software = "";
        public static string ruta_software = "";
        public static string admin_estate_user_id = "";
        public static string user_id = "";
        public static string admin_estate_id = "";
        public static string import = "";
        public static Boolean icon = false;

        public static string producto_fincas = "no";
        public static string producto_pymes = "no";
        public static string producto_despacho = "no";

        // Datos para acceder a la Api Notification
        public static string url_notification = "https://panel.example";

        public static string form_prev_certibox = "";



        // =====================================================

        public static string[,] TareasPendientes;
        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);
        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        /// <summary>
        /// Punto de entrada principal de la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Accepts a server certificate only when the framework reports no SSL policy errors.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // The return value is ignored; what matters is that the call sets Program.internet.
            AccesoInternet();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool instanceCountOne = false;
            // Passing true for initiallyOwned makes the creating process the owner;
            // instanceCountOne says whether this call created the mutex.
            Mutex mutex = new Mutex(true, "SuAdministrador", out instanceCountOne);
            if (instanceCountOne)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Login());
                // Released only after the Login message loop has ended.
                mutex.ReleaseMutex();
            }
            else
            {
                int WM_SHOWME = RegisterWindowMessage("WM_SUADMINISTRADOR");
                // 0xffff is HWND_BROADCAST, so the message goes to every top-level window; this
                // process then ends without showing a form.
                PostMessage((IntPtr)0xffff, WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
            }
        }

        static bool AccesoInternet()
        {
            try
            {
                // Only name resolution is tested, not a connection; any exception counts as
                // offline.
                System.Net.Dns.GetHostEntry("panel.example");
                internet = true;
                return true;
            }
            catch (Exception)
            {
                internet = false;
                return false;
            }
        }
    }
}
