namespace WelteVan
{
    partial class SuAdministrador
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuAdministrador));
            SuAdministrador.geckoWebBrowser1 = new Gecko.GeckoWebBrowser();
            this.SuspendLayout();
            // 
            // geckoWebBrowser1
            // 
            SuAdministrador.geckoWebBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            SuAdministrador.geckoWebBrowser1.Location = new System.Drawing.Point(0, 0);
            SuAdministrador.geckoWebBrowser1.Name = "geckoWebBrowser1";
            SuAdministrador.geckoWebBrowser1.NoDefaultContextMenu = true;
            SuAdministrador.geckoWebBrowser1.Size = new System.Drawing.Size(284, 261);
            SuAdministrador.geckoWebBrowser1.TabIndex = 0;
            SuAdministrador.geckoWebBrowser1.UseHttpActivityObserver = false;
            SuAdministrador.geckoWebBrowser1.DomClick += new System.EventHandler<Gecko.DomMouseEventArgs>(this.geckoWebBrowser1_DomClick);
            // 
            // SuAdministrador
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(SuAdministrador.geckoWebBrowser1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Weltevan";
            this.Text = "WelteVan";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SuAdministrador_FormClosed);
            this.Load += new System.EventHandler(this.SuAdministrador_Load);
            this.ResumeLayout(false);
        }

        public static Gecko.GeckoWebBrowser geckoWebBrowser1;
    }
}
