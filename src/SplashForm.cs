using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan
{
    /// <summary>
    /// Borderless splash image shown on its own thread while a page loads.
    /// </summary>
    public class SplashForm : Form
    {
        public SplashForm()
        {
            InitializeComponent();
        }
        // A delegate type for hooking up close notifications.
        delegate void CloseDelegate();
        static SplashForm splashForm;
        static ManualResetEvent mostrada = new ManualResetEvent(false);

        
        public static void ShowSplashScreen()
        {
          if (splashForm != null) return;

          // A separate STA thread with its own message loop keeps the splash painting while the
          // caller's UI thread is busy; as a background thread it never keeps the process alive.
          Thread thread = new Thread(new ThreadStart(ShowForm));
          thread.IsBackground = true;
          thread.SetApartmentState(ApartmentState.STA);
          mostrada.Reset();
          thread.Start();
          // Returns once the splash is open, so a page that completes at once finds it in
          // Application.OpenForms and closes it; messages are pumped meanwhile, as opening the
          // splash can wait on this thread.
          while (!mostrada.WaitOne(10)) Application.DoEvents();
        }

        private static void ShowForm()
        {
            splashForm = new SplashForm();
            splashForm.Shown += (s, e) => mostrada.Set();
            Application.Run(splashForm);
        }
    
  
        public static void CloseForm()
        {
          // The form must be closed on the thread that created it, so the call is marshalled
          // there; closing it ends that thread's message loop.
          splashForm.Invoke(new CloseDelegate(CloseFormInternal));
        }

        static void CloseFormInternal()
        {
          splashForm.Close();
          // Clearing the field lets the next ShowSplashScreen create a new splash.
          splashForm = null;
        }

        #region Código generado por el Diseñador de Windows Forms
        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
       
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       
        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido del método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(284, 261);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SplashForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
