using System.Windows.Forms;
using System.Drawing;

namespace WelteVan
{
	partial class Gestion
	{
		/// <summary>
		/// Variable del diseñador necesaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		#region Código generado por el Diseñador de Windows Forms

		/// <summary>
		/// Método necesario para admitir el Diseñador. No se puede modificar
		/// el contenido de este método con el editor de código.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gestion));
			this.tabDatos = new System.Windows.Forms.TabControl();
			this.tabDatosPageGeneral = new System.Windows.Forms.TabPage();
			this.label10 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.tabDatosPageAdicional = new System.Windows.Forms.TabPage();
			this.tabDatosPageGastos = new System.Windows.Forms.TabPage();
			this.tabPageServicios = new System.Windows.Forms.TabPage();
			this.tabDatosPageHonorarios = new System.Windows.Forms.TabPage();
			this.btnDatos = new System.Windows.Forms.Button();
			this.btnDepartamentos = new System.Windows.Forms.Button();
			this.tabDepartamentos = new System.Windows.Forms.TabControl();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.tabPageAdicional = new System.Windows.Forms.TabPage();
			this.tabPageRecibos = new System.Windows.Forms.TabPage();
			this.tabPageCopropietarios = new System.Windows.Forms.TabPage();
			this.btnCoeficientes = new System.Windows.Forms.Button();
			this.btnPagos = new System.Windows.Forms.Button();
			this.btnCobros = new System.Windows.Forms.Button();
			this.btnPrespuestos = new System.Windows.Forms.Button();
			this.btnSaldo = new System.Windows.Forms.Button();
			this.tabDatos.SuspendLayout();
			this.tabDatosPageGeneral.SuspendLayout();
			this.tabDepartamentos.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabDatos
			// 
			this.tabDatos.Controls.Add(this.tabDatosPageGeneral);
			this.tabDatos.Controls.Add(this.tabDatosPageAdicional);
			this.tabDatos.Controls.Add(this.tabDatosPageGastos);
			this.tabDatos.Controls.Add(this.tabPageServicios);
			this.tabDatos.Controls.Add(this.tabDatosPageHonorarios);
			this.tabDatos.Location = new System.Drawing.Point(185, 24);
			this.tabDatos.Name = "tabDatos";
			this.tabDatos.SelectedIndex = 0;
			this.tabDatos.Size = new System.Drawing.Size(730, 486);
			this.tabDatos.TabIndex = 20;
			// 
			// tabDatosPageGeneral
			// 
			this.tabDatosPageGeneral.Controls.Add(this.label10);
			this.tabDatosPageGeneral.Controls.Add(this.textBox2);
			this.tabDatosPageGeneral.Controls.Add(this.label9);
			this.tabDatosPageGeneral.Controls.Add(this.textBox1);
			this.tabDatosPageGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabDatosPageGeneral.Name = "tabDatosPageGeneral";
			this.tabDatosPageGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabDatosPageGeneral.Size = new System.Drawing.Size(722, 460);
			this.tabDatosPageGeneral.TabIndex = 0;
			this.tabDatosPageGeneral.Text = "General";
			this.tabDatosPageGeneral.UseVisualStyleBackColor = true;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(10, 82);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(74, 13);
			this.label10.TabIndex = 3;
			this.label10.Text = "Id_comunidad";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(98, 76);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(100, 20);
			this.textBox2.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(7, 43);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(85, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "Admin_estate_id";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(98, 38);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(100, 20);
			this.textBox1.TabIndex = 0;
			// 
			// tabDatosPageAdicional
			// 
			this.tabDatosPageAdicional.Location = new System.Drawing.Point(4, 22);
			this.tabDatosPageAdicional.Name = "tabDatosPageAdicional";
			this.tabDatosPageAdicional.Size = new System.Drawing.Size(722, 460);
			this.tabDatosPageAdicional.TabIndex = 3;
			this.tabDatosPageAdicional.Text = "Adicional";
			this.tabDatosPageAdicional.UseVisualStyleBackColor = true;
			// 
			// tabDatosPageGastos
			// 
			this.tabDatosPageGastos.Location = new System.Drawing.Point(4, 22);
			this.tabDatosPageGastos.Name = "tabDatosPageGastos";
			this.tabDatosPageGastos.Padding = new System.Windows.Forms.Padding(3);
			this.tabDatosPageGastos.Size = new System.Drawing.Size(722, 460);
			this.tabDatosPageGastos.TabIndex = 1;
			this.tabDatosPageGastos.Text = "Gastos";
			this.tabDatosPageGastos.UseVisualStyleBackColor = true;
			// 
			// tabPageServicios
			// 
			this.tabPageServicios.Location = new System.Drawing.Point(4, 22);
			this.tabPageServicios.Name = "tabPageServicios";
			this.tabPageServicios.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageServicios.Size = new System.Drawing.Size(722, 460);
			this.tabPageServicios.TabIndex = 2;
			this.tabPageServicios.Text = "Serv/Suministros";
			this.tabPageServicios.UseVisualStyleBackColor = true;
			// 
			// tabDatosPageHonorarios
			// 
			this.tabDatosPageHonorarios.Location = new System.Drawing.Point(4, 22);
			this.tabDatosPageHonorarios.Name = "tabDatosPageHonorarios";
			this.tabDatosPageHonorarios.Size = new System.Drawing.Size(722, 460);
			this.tabDatosPageHonorarios.TabIndex = 4;
			this.tabDatosPageHonorarios.Text = "Honorarios";
			this.tabDatosPageHonorarios.UseVisualStyleBackColor = true;
			// 
			// btnDatos
			// 
			this.btnDatos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDatos.Image = ((System.Drawing.Image)(resources.GetObject("btnDatos.Image")));
			this.btnDatos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDatos.Location = new System.Drawing.Point(17, 24);
			this.btnDatos.Name = "btnDatos";
			this.btnDatos.Size = new System.Drawing.Size(140, 40);
			this.btnDatos.TabIndex = 23;
			this.btnDatos.Text = "   Datos";
			this.btnDatos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDatos.UseVisualStyleBackColor = true;
			this.btnDatos.Click += new System.EventHandler(this.btnDatos_Click);
			this.btnDatos.MouseHover += new System.EventHandler(this.btnDatos_MouseHover);
			// 
			// btnDepartamentos
			// 
			this.btnDepartamentos.BackColor = System.Drawing.SystemColors.Control;
			this.btnDepartamentos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDepartamentos.Image = ((System.Drawing.Image)(resources.GetObject("btnDepartamentos.Image")));
			this.btnDepartamentos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnDepartamentos.Location = new System.Drawing.Point(17, 101);
			this.btnDepartamentos.Name = "btnDepartamentos";
			this.btnDepartamentos.Size = new System.Drawing.Size(140, 40);
			this.btnDepartamentos.TabIndex = 24;
			this.btnDepartamentos.Text = "   Departamentos  Comunidad";
			this.btnDepartamentos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDepartamentos.UseVisualStyleBackColor = false;
			this.btnDepartamentos.Click += new System.EventHandler(this.btnDepartamentos_Click);
			this.btnDepartamentos.MouseHover += new System.EventHandler(this.btnDepartamentos_MouseHover);
			// 
			// tabDepartamentos
			// 
			this.tabDepartamentos.Controls.Add(this.tabPageGeneral);
			this.tabDepartamentos.Controls.Add(this.tabPageAdicional);
			this.tabDepartamentos.Controls.Add(this.tabPageRecibos);
			this.tabDepartamentos.Controls.Add(this.tabPageCopropietarios);
			this.tabDepartamentos.Location = new System.Drawing.Point(185, 24);
			this.tabDepartamentos.Name = "tabDepartamentos";
			this.tabDepartamentos.SelectedIndex = 0;
			this.tabDepartamentos.Size = new System.Drawing.Size(730, 486);
			this.tabDepartamentos.TabIndex = 25;
			this.tabDepartamentos.Visible = false;
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageGeneral.Size = new System.Drawing.Size(722, 460);
			this.tabPageGeneral.TabIndex = 0;
			this.tabPageGeneral.Text = "General";
			this.tabPageGeneral.UseVisualStyleBackColor = true;
			// 
			// tabPageAdicional
			// 
			this.tabPageAdicional.Location = new System.Drawing.Point(4, 22);
			this.tabPageAdicional.Name = "tabPageAdicional";
			this.tabPageAdicional.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageAdicional.Size = new System.Drawing.Size(722, 460);
			this.tabPageAdicional.TabIndex = 1;
			this.tabPageAdicional.Text = "Adicional";
			this.tabPageAdicional.UseVisualStyleBackColor = true;
			// 
			// tabPageRecibos
			// 
			this.tabPageRecibos.Location = new System.Drawing.Point(4, 22);
			this.tabPageRecibos.Name = "tabPageRecibos";
			this.tabPageRecibos.Size = new System.Drawing.Size(722, 460);
			this.tabPageRecibos.TabIndex = 2;
			this.tabPageRecibos.Text = "Recibos";
			this.tabPageRecibos.UseVisualStyleBackColor = true;
			// 
			// tabPageCopropietarios
			// 
			this.tabPageCopropietarios.Location = new System.Drawing.Point(4, 22);
			this.tabPageCopropietarios.Name = "tabPageCopropietarios";
			this.tabPageCopropietarios.Size = new System.Drawing.Size(722, 460);
			this.tabPageCopropietarios.TabIndex = 3;
			this.tabPageCopropietarios.Text = "Copropietarios";
			this.tabPageCopropietarios.UseVisualStyleBackColor = true;
			// 
			// btnCoeficientes
			// 
			this.btnCoeficientes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCoeficientes.Image = ((System.Drawing.Image)(resources.GetObject("btnCoeficientes.Image")));
			this.btnCoeficientes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCoeficientes.Location = new System.Drawing.Point(17, 179);
			this.btnCoeficientes.Name = "btnCoeficientes";
			this.btnCoeficientes.Size = new System.Drawing.Size(140, 40);
			this.btnCoeficientes.TabIndex = 26;
			this.btnCoeficientes.Text = "   Coeficientes";
			this.btnCoeficientes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCoeficientes.UseVisualStyleBackColor = true;
			this.btnCoeficientes.Click += new System.EventHandler(this.btnCoeficientes_Click);
			this.btnCoeficientes.MouseHover += new System.EventHandler(this.btnCoeficientes_MouseHover);
			// 
			// btnPagos
			// 
			this.btnPagos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPagos.Image = ((System.Drawing.Image)(resources.GetObject("btnPagos.Image")));
			this.btnPagos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPagos.Location = new System.Drawing.Point(17, 252);
			this.btnPagos.Name = "btnPagos";
			this.btnPagos.Size = new System.Drawing.Size(140, 40);
			this.btnPagos.TabIndex = 27;
			this.btnPagos.Text = "   Pagos";
			this.btnPagos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnPagos.UseVisualStyleBackColor = true;
			this.btnPagos.Click += new System.EventHandler(this.btnPagos_Click);
			this.btnPagos.MouseHover += new System.EventHandler(this.btnPagos_MouseHover);
			// 
			// btnCobros
			// 
			this.btnCobros.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCobros.Image = ((System.Drawing.Image)(resources.GetObject("btnCobros.Image")));
			this.btnCobros.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnCobros.Location = new System.Drawing.Point(17, 325);
			this.btnCobros.Name = "btnCobros";
			this.btnCobros.Size = new System.Drawing.Size(140, 40);
			this.btnCobros.TabIndex = 28;
			this.btnCobros.Text = "   Cobros";
			this.btnCobros.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCobros.UseVisualStyleBackColor = true;
			this.btnCobros.Click += new System.EventHandler(this.btnCobros_Click);
			this.btnCobros.MouseHover += new System.EventHandler(this.btnCobros_MouseHover);
			// 
			// btnPrespuestos
			// 
			this.btnPrespuestos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrespuestos.Image = ((System.Drawing.Image)(resources.GetObject("btnPrespuestos.Image")));
			this.btnPrespuestos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnPrespuestos.Location = new System.Drawing.Point(17, 397);
			this.btnPrespuestos.Name = "btnPrespuestos";
			this.btnPrespuestos.Size = new System.Drawing.Size(140, 40);
			this.btnPrespuestos.TabIndex = 29;
			this.btnPrespuestos.Text = "Presupuestos";
			this.btnPrespuestos.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnPrespuestos.UseVisualStyleBackColor = true;
			this.btnPrespuestos.Click += new System.EventHandler(this.btnPrespuestos_Click);
			this.btnPrespuestos.MouseHover += new System.EventHandler(this.btnPrespuestos_MouseHover);
			// 
			// btnSaldo
			// 
			this.btnSaldo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSaldo.Image = ((System.Drawing.Image)(resources.GetObject("btnSaldo.Image")));
			this.btnSaldo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSaldo.Location = new System.Drawing.Point(17, 470);
			this.btnSaldo.Name = "btnSaldo";
			this.btnSaldo.Size = new System.Drawing.Size(140, 40);
			this.btnSaldo.TabIndex = 30;
			this.btnSaldo.Text = "   Saldo Comunidad";
			this.btnSaldo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnSaldo.UseVisualStyleBackColor = true;
			this.btnSaldo.Click += new System.EventHandler(this.btnSaldo_Click);
			this.btnSaldo.MouseHover += new System.EventHandler(this.btnSaldo_MouseHover);
			// 
			// Gestion
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(944, 561);
			this.Controls.Add(this.tabDepartamentos);
			this.Controls.Add(this.tabDatos);
			this.Controls.Add(this.btnSaldo);
			this.Controls.Add(this.btnPrespuestos);
			this.Controls.Add(this.btnCobros);
			this.Controls.Add(this.btnPagos);
			this.Controls.Add(this.btnCoeficientes);
			this.Controls.Add(this.btnDepartamentos);
			this.Controls.Add(this.btnDatos);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Gestion";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Gestión Económica";
			this.Load += new System.EventHandler(this.Gestion_Load);
			this.tabDatos.ResumeLayout(false);
			this.tabDatosPageGeneral.ResumeLayout(false);
			this.tabDatosPageGeneral.PerformLayout();
			this.tabDepartamentos.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
