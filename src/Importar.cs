/*
 * Lets the user pick one of the five products listed in the combo and the folder holding its data,
 * checks the folder by looking for a file specific to that product, and runs the chosen import
 * steps one after another on a background worker. On load it asks the portal for the user's saved
 * product and folder and stores them in Program.software and Program.ruta_software. Every later
 * change made through the combo, the text box or the file dialog writes back to those same static
 * fields and then rechecks the folder. Pressing Importar sends the choice to the portal, fills
 * Program.TareasPendientes with the checked steps in a fixed order and starts the first one. Each
 * successful completion then starts the next pending step until none is left. Progress,
 * cancellation and errors are shown in the status label, and after the data step Continuar closes
 * the form and points SuAdministrador.geckoWebBrowser1 at the matching portal page.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using RestSharp;
using Newtonsoft.Json;
using RestSharp.Authenticators;
using WelteVan.Properties;
using System.IO;



namespace WelteVan
{
    public partial class Importar : Form
    {

        // Un solo ToolTip para todos los iconos
        private readonly ToolTip tool_tip = new ToolTip();

        // Instancia el BackgroundWorker y pone sus propiedades

        public Importar()
        {
            InitializeComponent();

            // bw is static, so each new Importar replaces the worker, and btnCancelar and
            // cancelarBw act on the one made by the most recently constructed form. Its events are
            // wired to this instance's handlers.
            Importar.bw = new BackgroundWorker();
            Importar.bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            Importar.bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            Importar.bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // ReportProgress in bw_DoWork and CancelAsync in the cancel paths throw
            // InvalidOperationException unless these two flags are true.
            Importar.bw.WorkerReportsProgress = true;
            Importar.bw.WorkerSupportsCancellation = true;

        }

        /// <summary>
        /// Sets the starting state. Cancelar and Importar are disabled and both folder icons are
        /// hidden until comprobar_ruta decides which one to show.
        /// </summary>
        private void Importar_Load(object sender, EventArgs e)
        {
            btnCancelar.Enabled = false;
            pictureBox1.Visible = false;
            pictureBox2.Visible = false;
            btnImportar.Enabled = false;

            // Must run before the combo is set. Setting SelectedIndex raises
            // comboBox1_SelectedIndexChanged, which copies Program.ruta_software into the text box
            // and checks that folder.
            dame_software();

            // Maps the portal's product name to the combo's item order, from GesFincas at 0 to
            // CfinH at 4. A null or unknown name leaves the combo unselected and the text box
            // empty. Because comprobar_ruta then matches no branch, Importar stays disabled.
            if (Program.software == "GesFincas")
            {
                comboBox1.SelectedIndex = 0;
            }

            if (Program.software == "NetFincas")
            {
                comboBox1.SelectedIndex = 1;
            }

            if (Program.software == "FincasPlus")
            {
                comboBox1.SelectedIndex = 2;
            }

            if (Program.software == "Aplifisa")
            {
                comboBox1.SelectedIndex = 3;
            }

            if (Program.software == "CfinH")
            {
                comboBox1.SelectedIndex = 4;
            }


            // Repeats the check the combo event has usually just made. The outcome is the same
            // because both read the same static fields.
            comprobar_ruta(Program.software, Program.ruta_software);

        }


        /// <summary>
        /// Each product is recognised by one file that must sit directly inside ruta. If that file
        /// exists, the valid icon (pictureBox1) is shown and Importar is enabled. Otherwise the
        /// invalid icon (pictureBox2) is shown and Importar is disabled. The two icons sit at
        /// nearly the same spot, so only one is visible at a time. An unknown or null software
        /// changes nothing.
        /// </summary>
        private void comprobar_ruta(string software, string ruta)
        {

             
            if (software == "GesFincas")
            {
                string nombreFichero = "comuni.dbf";
                // The separator literal is two backslash characters, so ruta "C:\Fincas" gives
                // "C:\Fincas\\comuni.dbf". A null ruta concatenates as empty. File.Exists returns
                // false instead of throwing for null, empty or malformed paths.
                string rutaFichero = ruta + "\\\\" + nombreFichero;
                if (File.Exists(rutaFichero))
                {
                    pictureBox1.Visible = true;
                    pictureBox2.Visible = false;
                    btnImportar.Enabled = true;
                }
                else
                {
                    pictureBox2.Visible = true;
                    pictureBox1.Visible = false;
                    btnImportar.Enabled = false;
                }

            }

            if (software == "NetFincas")
            {
                string nombreFichero = "Dat.IB";
                string rutaFichero = ruta + "\\\\" + nombreFichero;
                if (File.Exists(rutaFichero))
                {
                    pictureBox1.Visible = true;
                    pictureBox2.Visible = false;
                    btnImportar.Enabled = true;
                }
                else
                {
                    pictureBox2.Visible = true;
                    pictureBox1.Visible = false;
                    btnImportar.Enabled = false;
                }

            }

            if (software == "FincasPlus")
            {
                string nombreFichero = "DATOS.IDS";
                string rutaFichero = ruta + "\\\\" + nombreFichero;
                if (File.Exists(rutaFichero))
                {
                    pictureBox1.Visible = true;
                    pictureBox2.Visible = false;
                    btnImportar.Enabled = true;
                }
                else
                {
                    pictureBox2.Visible = true;
                    pictureBox1.Visible = false;
                    btnImportar.Enabled = false;
                }

            }

            if (software == "Aplifisa")
            {
                // The Aplifisa marker is a file named fincasbd with no extension. A folder with
                // that name does not count, because File.Exists is false for directories.
                string nombreFichero = "fincasbd";
                string rutaFichero = ruta + "\\\\" + nombreFichero;

                if (File.Exists(rutaFichero))
                {
                    pictureBox1.Visible = true;
                    pictureBox2.Visible = false;
                    btnImportar.Enabled = true;
                }
                
                else 
                {
                    pictureBox2.Visible = true;
                    pictureBox1.Visible = false;
                    btnImportar.Enabled = false;
                }


            }

            if (software == "CfinH")
            {
                string nombreFichero = "VFIN1.MDB";
                string rutaFichero = ruta + "\\\\" + nombreFichero;
                if (File.Exists(rutaFichero))
                {
                    pictureBox1.Visible = true;
                    pictureBox2.Visible = false;
                    btnImportar.Enabled = true;
                }
                else
                {
                    pictureBox2.Visible = true;
                    pictureBox1.Visible = false;
                    btnImportar.Enabled = false;
                }

            }


        }

        /// <summary>
        /// Shape of the JSON returned by GetSoftwareUser. Json.NET matches these property names
        /// without regard to case and leaves any absent ones null.
        /// </summary>
        private class DatosGetSof
        {
            public string respuesta { get; set; }
            public string error { get; set; }

            public string software { get; set; }
            public string ruta { get; set; }
        }

        /// <summary>
        /// Shape of the PutSoftwareUser answer, with the same four fields as DatosGetSof.
        /// </summary>
        private class DatosPutSof
        {
            public string respuesta { get; set; }
            public string error { get; set; }

            public string software { get; set; }

            public string ruta { get; set; }
        }

        /// <summary>
        /// Asks the portal, by Program.user_id, for the product and folder last saved for this
        /// user. It overwrites Program.software and Program.ruta_software with the answer. The call
        /// is synchronous, so loading the form waits for it.
        /// </summary>
        private void dame_software ()
        {

            var client = new RestClient(Settings.Default.UrlPortal + "/net/ImportData/GetSoftwareUser");

            var request = new RestRequest(Method.POST);

            // With a POST request, RestSharp sends this as a form field rather than in the URL.
            request.AddParameter("userId", Program.user_id);
                       
            
            IRestResponse response = client.Execute(request);
            var content = response.Content;

           
            // A failed call or an empty answer leaves no product and no folder chosen.
            var datos = JsonConvert.DeserializeObject<DatosGetSof>(response.IsSuccessful ? content : "") ?? new DatosGetSof();

            

            // Both values can be null at this point. The combo and comprobar_ruta then treat the
            // product as unknown.
            Program.ruta_software = datos.ruta;
            Program.software = datos.software;


           


        }


        /// <summary>
        /// Every branch does the same two things: it shows the current shared folder in the text
        /// box and records the chosen product. The folder is kept across product changes. Switching
        /// from GesFincas to CfinH, for example, rechecks the same folder for VFIN1.MDB instead of
        /// comuni.dbf.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string Seleccion = comboBox1.Text;
            if (Seleccion == "GesFincas")
            {      
                this.textBoxRutaSoftware.Text = Program.ruta_software;
                Program.software = "GesFincas";
            }
            if (Seleccion == "NetFincas")
            {
                this.textBoxRutaSoftware.Text = Program.ruta_software;
                Program.software = "NetFincas";
            }

            if (Seleccion == "FincasPlus")
            {
                this.textBoxRutaSoftware.Text = Program.ruta_software;
                Program.software = "FincasPlus";
            }

            if (Seleccion == "Aplifisa")
            {
                this.textBoxRutaSoftware.Text = Program.ruta_software;
                Program.software = "Aplifisa";
            }

            if (Seleccion == "CfinH")
            {
                this.textBoxRutaSoftware.Text = Program.ruta_software;
                Program.software = "CfinH";
            }

       
            // The combo is a drop-down list of exactly these five items, so one branch above has
            // always matched before this check runs.
            comprobar_ruta(Program.software , Program.ruta_software);

        }

        private void pictureBox2_MouseHover(object sender, EventArgs e)
        {
            tool_tip.SetToolTip(this.pictureBox2, "Directorio NO Válido");
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            tool_tip.SetToolTip(this.pictureBox1, "Directorio Válido");
            
        }

        /// <summary>
        /// Commits whatever is typed in the text box as the folder and rechecks it. Edits in the
        /// box do not reach Program.ruta_software until this click or an Enter key press.
        /// </summary>
        private void picActualiza_Click(object sender, EventArgs e)
        {
            Program.ruta_software = textBoxRutaSoftware.Text;
            comprobar_ruta(Program.software, Program.ruta_software);
        }

        private void picActualiza_MouseHover(object sender, EventArgs e)
        {
            tool_tip.SetToolTip(this.picActualiza, "Pulse aquí para actualizar directorio");
        }

        private void textBoxRutaSoftware_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The typed folder is only stored and checked when Enter is pressed.
            if (e.KeyChar == (char)Keys.Enter)
            {
                Program.ruta_software = textBoxRutaSoftware.Text;
                comprobar_ruta(Program.software, Program.ruta_software);

            }
        }

        
        /// <summary>
        /// Uses a file dialog as a folder picker. The user chooses any file inside the folder, and
        /// only its directory is kept.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            OpenFileDialog file = new OpenFileDialog();
            // With name validation and file-existence checks turned off, the user can type a name
            // that does not exist, so a folder can be accepted by its path alone. CheckPathExists
            // still requires the folder itself to exist.
            file.ValidateNames = false;
            file.CheckFileExists = false;
            file.CheckPathExists = true;
            file.RestoreDirectory = true;
            file.Filter = "All Files|*.*";
            file.Title = "Elija un fichero del directorio ...";

            if (file.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string archivo = file.FileName;
                // For "C:\Fincas\comuni.dbf" this yields "C:\Fincas". Both the text box and the
                // shared field are updated, so no Enter key or refresh click is needed afterwards.
                string directorio = System.IO.Path.GetDirectoryName(archivo);
                this.textBoxRutaSoftware.Text = directorio;
                Program.ruta_software = directorio;

                comprobar_ruta(Program.software, Program.ruta_software);
            }

            
        }

        private void pictureBox3_MouseHover(object sender, EventArgs e)
        {
            tool_tip.SetToolTip(this.pictureBox3, "Pulse aquí para Explorador de Archivos");
        }

        /// <summary>
        /// Saves the product and folder to the portal, then queues the checked import steps and
        /// starts the first one on the worker. The queue is built whatever the portal answered.
        /// </summary>
        private void btnImportar_Click(object sender, EventArgs e)
        {
            
            
            var client = new RestClient(Settings.Default.UrlPortal + "/net/ImportData/PutSoftwareUser");

            var request = new RestRequest(Method.POST);

            request.AddParameter("userId", Program.user_id);
            request.AddParameter("software", Program.software);
            request.AddParameter("ruta", Program.ruta_software);
            IRestResponse response = client.Execute(request);
            var content = response.Content;

            
            var datos = JsonConvert.DeserializeObject<DatosPutSof>(response.IsSuccessful ? content : "") ?? new DatosPutSof();

            if (datos.respuesta == "Ok")
            {
         
            }



            // Tareas pendientes de ser ejecutadas

            Program.TareasPendientes = new string[3, 2];
            

            // Row 0 is Datos, row 1 is Gestión and row 2 is Contabilidad. Column 0 holds the step
            // name or "no", and column 1 is always "no". A fresh array on each click drops
            // anything left over from a cancelled or failed run.
            if (checkBoxDatos.Checked)
            {
                Program.TareasPendientes[0, 0] = "ImportarDatos";
                Program.TareasPendientes[0, 1] = "no";
                
            }
            else
            {
                Program.TareasPendientes[0, 0] = "no";
                Program.TareasPendientes[0, 1] = "no";
              

            }

            // checkBoxGestion is hidden at design time, so this row stays "no" while the box is
            // not shown.
            if (checkBoxGestion.Checked)
            {
                Program.TareasPendientes[1, 0] = "ImportarGestion";
                Program.TareasPendientes[1, 1] = "no";
                


            }
            else
            {
                Program.TareasPendientes[1, 0] = "no";
                Program.TareasPendientes[1, 1] = "no";
              

            }

            if (checkBoxConta.Checked)
            {
                Program.TareasPendientes[2, 0] = "ImportarContabilidad";
                Program.TareasPendientes[2, 1] = "no";
                


            }
            else
            {
                Program.TareasPendientes[2, 0] = "no";
                Program.TareasPendientes[2, 1] = "no";

            }
      
            // The scan runs row by row for the first entry that is not "no", so steps always run
            // in the order Datos, Gestión, Contabilidad, whatever order the boxes were ticked in.
            // With only Contabilidad checked, [0,0] through [1,1] are "no" and [2,0] is taken. If
            // nothing is checked, no step starts and the form stays as it was.
            string ejecutar = "no";

            for (int i = 0; i < 3; i++)
            {

                for (int j = 0; j < 2; j++)
                {
                    if (Program.TareasPendientes[i, j] != "no")
                    {
                        Program.BackGroundWorkerFunction = Program.TareasPendientes[i, j];
                        // The taken entry is cleared so that bw_RunWorkerCompleted, which repeats
                        // this scan, does not run it a second time.
                        Program.TareasPendientes[i, j] = "no";
                        
                        // Pushing both counters past their bounds ends both loops after the first
                        // hit, so only one step is started per click.
                        i = 3;
                        j = 2;
                        ejecutar = "si";

                        // Inputs are locked while the worker runs, so the product, folder and
                        // queue cannot change under it. Each path in bw_RunWorkerCompleted unlocks
                        // them again, except a success that starts another step.
                        btnCancelar.Enabled = true;
                        checkBoxDatos.Enabled = false;
                        checkBoxGestion.Enabled = false;
                        checkBoxConta.Enabled = false;
                        btnImportar.Enabled = false;
                        textBoxRutaSoftware.Enabled = false;
                        comboBox1.Enabled = false;
                        pictureBox3.Enabled = false;
                        picActualiza.Enabled = false;
                        // RunWorkerAsync throws if the worker is still busy. Importar is disabled
                        // just above, which keeps a second click from reaching this line during a
                        // run.
                        bw.RunWorkerAsync();

                    }


                }
            }

            if (ejecutar == "no")
            {
            }

        }

        /// <summary>
        /// CancelAsync only sets CancellationPending and does not interrupt the running step.
        /// bw_DoWork looks at that flag only after the step's method has returned.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            if (Importar.bw.IsBusy)
            {
                Importar.bw.CancelAsync();
                

            }
            
        }

        /// <summary>
        /// Static, so code that holds no reference to the form can request the same cancellation on
        /// the shared worker.
        /// </summary>
        public static void cancelarBw() {
            if (Importar.bw.IsBusy)
            {
                Importar.bw.CancelAsync();


            } 
        }

        

        private void insertar_datos()
        {
            
        }


        /////////////////// Ejecución del Background Worker - RunWorkerAsync() ////////////////////////////

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {

            // Runs on the worker thread and picks the static import method by product and by
            // Program.BackGroundWorkerFunction. At most one call matches per run. Anything thrown
            // here reaches bw_RunWorkerCompleted as e.Error rather than ending the program.
            if (Program.software == "GesFincas")
            {
                if (Program.BackGroundWorkerFunction == "ImportarDatos")
                {

                    GesFincas.ImportarDatos();

                }

                if (Program.BackGroundWorkerFunction == "InsertarGestion")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarGestion")
                {

                    GesFincas.ImportarGestion();

                }

                if (Program.BackGroundWorkerFunction == "InsertarGestion")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
                {

                    GesFincas.ImportarContabilidad();

                }

                if (Program.BackGroundWorkerFunction == "InsertarContabilidad")
                {


                }
            }

            if (Program.software == "NetFincas")
            {
                if (Program.BackGroundWorkerFunction == "ImportarDatos")
                {

                    NetFincas.ImportarDatos();

                }

                if (Program.BackGroundWorkerFunction == "InsertarDatos")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarGestion")
                {

                    NetFincas.ImportarGestion();

                }

                if (Program.BackGroundWorkerFunction == "InsertarGestion")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
                {

                    NetFincas.ImportarContabilidad();

                }

                if (Program.BackGroundWorkerFunction == "InsertarContabilidad")
                {


                }
            }

            if (Program.software == "FincasPlus")
            {
                if (Program.BackGroundWorkerFunction == "ImportarDatos")
                {

                    FincasPlus.ImportarDatos();

                }

                if (Program.BackGroundWorkerFunction == "InsertarDatos")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarGestion")
                {

                    FincasPlus.ImportarGestion();

                }

                if (Program.BackGroundWorkerFunction == "InsertarGestion")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
                {

                    FincasPlus.ImportarContabilidad();

                }

                if (Program.BackGroundWorkerFunction == "InsertarContabilidad")
                {


                }
            }

            if (Program.software == "Aplifisa")
            {
                if (Program.BackGroundWorkerFunction == "ImportarDatos")
                {

                    Aplifisa.ImportarDatos();

                }

                if (Program.BackGroundWorkerFunction == "InsertarDatos")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarGestion")
                {

                    Aplifisa.ImportarGestion();

                }

                if (Program.BackGroundWorkerFunction == "InsertarGestion")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
                {

                    Aplifisa.ImportarContabilidad();

                }

                if (Program.BackGroundWorkerFunction == "InsertarContabilidad")
                {


                }
            }

            if (Program.software == "CfinH")
            {
                if (Program.BackGroundWorkerFunction == "ImportarDatos")
                {

                    CfinH.ImportarDatos();

                }

                if (Program.BackGroundWorkerFunction == "InsertarDatos")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarGestion")
                {

                    CfinH.ImportarGestion();

                }

                if (Program.BackGroundWorkerFunction == "InsertarGestion")
                {


                }


                if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
                {

                    CfinH.ImportarContabilidad();

                }

                if (Program.BackGroundWorkerFunction == "InsertarContabilidad")
                {


                }
            }



            // Checked only after the import call has returned. Setting e.Cancel makes e.Cancelled
            // true in bw_RunWorkerCompleted, which then reports the cancellation instead of
            // starting the next queued step. ReportProgress(0) resets the bar through
            // bw_ProgressChanged.
            if (Importar.bw.CancellationPending)
            {
                e.Cancel = true;
                Importar.bw.ReportProgress(0);
                
            }

        }


        /// <summary>
        /// Runs on the UI thread after each step and handles three outcomes: cancelled, failed or
        /// done. Only a finished step continues the queue. After a cancel or an error, the
        /// remaining rows of Program.TareasPendientes stay as they are until the next Importar
        /// click rebuilds them.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (e.Cancelled)
            {

                if (Program.BackGroundWorkerFunction == "ImportarDatos")
                {


                    lblStatus.Text = "Cancelada Importación de Datos. ";

                }

                if (Program.BackGroundWorkerFunction == "ImportarGestion")
                {


                    lblStatus.Text = "Cancelada Importación de Gestión. ";

                }

                if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
                {


                    lblStatus.Text = "Cancelada Importación de Contabilidad.";

                }
                // Unlocks everything that btnImportar_Click locked, and leaves Cancelar disabled
                // because nothing is running.
                checkBoxDatos.Enabled = true;
                checkBoxGestion.Enabled = true;
                checkBoxConta.Enabled = true;
                textBoxRutaSoftware.Enabled = true;
                pictureBox3.Enabled = true;
                picActualiza.Enabled = true;
                comboBox1.Enabled = true;
                btnImportar.Enabled = true;
                btnCancelar.Enabled = false;

            }

            else if (e.Error != null)
            {
                // Same unlock as the cancelled case. The status text carries no detail from
                // e.Error.
                lblStatus.Text = "Ha ocurrido un error en la importación.";
                checkBoxDatos.Enabled = true;
                checkBoxGestion.Enabled = true;
                checkBoxConta.Enabled = true;
                textBoxRutaSoftware.Enabled = true;
                pictureBox3.Enabled = true;
                picActualiza.Enabled = true;
                comboBox1.Enabled = true;
                btnImportar.Enabled = true;
                btnCancelar.Enabled = false;

            }
            else
            {

                // Saves the finished step's name before the scan below may replace
                // Program.BackGroundWorkerFunction with the next one.
                string ejecutar = "no";
                string completada = Program.BackGroundWorkerFunction;

                for (int i = 0; i < 3; i++)
                {

                    for (int j = 0; j < 2; j++)
                    {
                        if (Program.TareasPendientes[i, j] != "no")
                        {
                            Program.BackGroundWorkerFunction = Program.TareasPendientes[i, j];
                            Program.TareasPendientes[i, j] = "no";
                            i = 3;
                            j = 2;
                            ejecutar = "si";
                            // The worker is already idle by the time this handler runs, so it can
                            // be restarted from here. The inputs stay locked for the next step.
                            bw.RunWorkerAsync();

                        }


                    }
                }

                if (ejecutar == "no")
                {
                    // Reached only when no pending entry is left in the queue.
                    checkBoxDatos.Enabled = true;
                    checkBoxGestion.Enabled = true;
                    checkBoxConta.Enabled = true;
                    textBoxRutaSoftware.Enabled = true;
                    pictureBox3.Enabled = true;
                    picActualiza.Enabled = true;
                    comboBox1.Enabled = true;
                    btnImportar.Enabled = true;
                    btnCancelar.Enabled = false;
                }

                // The status text and btnContinuar follow the task that has just completed, even
                // when a queued task was started above.
                if (completada == "ImportarDatos")
                {


                    lblStatus.Text = "Importación de Datos Completada...";
                    // This runs after the unlock above, so finishing the data step leaves Importar
                    // disabled and Continuar shown. For example, with Datos and Contabilidad
                    // checked, Datos finishes and Contabilidad starts. When Contabilidad then
                    // finishes, the unlock re-enables Importar, and Continuar stays visible.
                    btnImportar.Enabled = false;
                    btnContinuar.Visible = true;

                }

                if (completada == "ImportarGestion")
                {


                    lblStatus.Text = "Importación de Gestión Completada...";
                }

                if (completada == "ImportarContabilidad")
                {


                    lblStatus.Text = "Importación de Contabilidad Completada...";
                }

            }

        }


        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. ProgressBar.Value throws outside its
        /// Minimum to Maximum range, which is 0 to 100 here since the designer sets neither, so
        /// reported percentages must stay in that range. A report of 42 during the data step shows
        /// "Importando Datos ...42%". The ReportProgress(0) from a cancel also lands here and shows
        /// 0% for the step being cancelled.
        /// </summary>
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            
            if (Program.BackGroundWorkerFunction == "ImportarDatos")
            {
                
                lblStatus.Text = "Importando Datos ..." + progressBar1.Value.ToString() + "%";
            }

            if (Program.BackGroundWorkerFunction == "ImportarGestion")
            {
               

               lblStatus.Text = "Importando Gestión ..." + progressBar1.Value.ToString() + "%";
            }

            if (Program.BackGroundWorkerFunction == "ImportarContabilidad")
            {
               

               lblStatus.Text = "Importando Contabilidad ..." + progressBar1.Value.ToString() + "%";
            }



        }

        


        /// <summary>
        /// Closes the form, then points SuAdministrador.geckoWebBrowser1 at a portal page chosen by
        /// product and by Program.import. Program.import must be "comunidades" or "proveedores" for
        /// any navigation to happen. The handler keeps running after Close, so the navigation still
        /// takes place.
        /// </summary>
        private void btnContinuar_Click(object sender, EventArgs e)
        {

            this.Close();
            
            if (Program.software == "GesFincas")
            {
                if (Program.import == "comunidades")
                {
                    // Each product has its own pair of pages, and only the path suffix changes per
                    // product, for example gesfin here and cfinh in the CfinH branch.
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/select_community_gesfin");
                }
                if (Program.import == "proveedores")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/import_providers_gesfin");
                }
            }

            if (Program.software == "NetFincas")
            {
                if (Program.import == "comunidades")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/select_community_netfin");
                }

                 if (Program.import == "proveedores")
                {
                  SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/import_providers_netfin");
                }
            }


            if (Program.software == "FincasPlus")
            {
                if (Program.import == "comunidades")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/select_community_fincasplus");
                }
                if (Program.import == "proveedores")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/import_providers_fincasplus");
                }
            }

            if (Program.software == "Aplifisa")
            {
                if (Program.import == "comunidades")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/select_community_aplifisa");
                }

                if (Program.import == "proveedores")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/import_providers_aplifisa");
                }
            }

            if (Program.software == "CfinH")
            {
                if (Program.import == "comunidades")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/select_community_cfinh");
                }
                if (Program.import == "proveedores")
                {
                    SuAdministrador.geckoWebBrowser1.Navigate(Settings.Default.UrlPortal + "/communities/Import/import_providers_cfinh");
                }
            }
            

        }
        

    }

         
 
}
