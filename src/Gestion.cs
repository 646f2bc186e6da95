/*
 * Code-behind for the Gestion form: a column of seven flat sidebar buttons marks one as selected
 * by its background colour and, for two of them, swaps which of two tab controls fills the
 * right-hand area. The tabDatos and tabDepartamentos controls sit at the same position and size,
 * and the designer starts tabDepartamentos hidden. Only the Datos and Departamentos clicks change
 * the visible tab control; the other five clicks only recolour buttons. On load, the form copies
 * Program.idcom and Program.admin_estate_id into the title and two text boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace WelteVan
{
	public partial class Gestion : Form
	{
		private TabControl tabDatos;
		private TabPage tabDatosPageGeneral;
		private TabPage tabDatosPageGastos;
		private TabPage tabPageServicios;
		private Label label9;
		private TextBox textBox1;
		private Label label10;
		private TextBox textBox2;
		private Button btnDatos;
		private Button btnDepartamentos;
		private TabControl tabDepartamentos;
		private TabPage tabPageGeneral;
		private TabPage tabPageAdicional;
		private Button btnCoeficientes;
		private TabPage tabPageRecibos;
		private TabPage tabPageCopropietarios;
		private TabPage tabDatosPageAdicional;
		private TabPage tabDatosPageHonorarios;
		private Button btnPagos;
		private Button btnCobros;
		private Button btnPrespuestos;
		private Button btnSaldo;
		/// <summary>
		/// HTML-style hex colour, parsed with ColorTranslator.FromHtml, used as the selected
		/// background for the Datos, Departamentos and Coeficientes buttons.
		/// </summary>
		string btnColorhex = "#2494f2";

		public Gestion()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs through the Load event wired in InitializeComponent. It highlights Datos at start
		/// to match tabDatos being the visible tab control.
		/// </summary>
		private void Gestion_Load(object sender, EventArgs e)
		{
			btnDatos.BackColor = System.Drawing.ColorTranslator.FromHtml(btnColorhex);

			// With FlatStyle.Flat, a border size of 0 draws the buttons without an outline.
			btnDatos.FlatAppearance.BorderSize = 0;
			btnDepartamentos.FlatAppearance.BorderSize = 0;
			btnCoeficientes.FlatAppearance.BorderSize = 0;
			btnPagos.FlatAppearance.BorderSize = 0;
			btnCobros.FlatAppearance.BorderSize = 0;
			btnPrespuestos.FlatAppearance.BorderSize = 0;
			btnSaldo.FlatAppearance.BorderSize = 0;

			// A transparent hover colour means pointing at a button does not tint it until a click
			// or hover handler sets another colour.
			btnDatos.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnDepartamentos.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnCoeficientes.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnPagos.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnCobros.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnPrespuestos.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnSaldo.FlatAppearance.MouseOverBackColor = Color.Transparent;

			// The Program values are read once here, so later changes to them are not shown until
			// the form is created again.
			this.Text = "Gestión Comunidad " + Program.idcom;
			textBox1.Text = Program.admin_estate_id;
			textBox2.Text = Program.idcom;
		}

		/// <summary>
		/// Each click handler follows the same pattern: set its own hover colour, colour itself as
		/// selected and reset the other six to Transparent, so one button at a time looks selected.
		/// Adding a sidebar button means adding a reset line to every handler.
		/// </summary>
		private void btnDatos_Click(object sender, EventArgs e)
		{
			btnDatos.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnDatos.BackColor = System.Drawing.ColorTranslator.FromHtml(btnColorhex);
			btnDepartamentos.BackColor = Color.Transparent;
			btnCoeficientes.BackColor = Color.Transparent;
			btnPagos.BackColor = Color.Transparent;
			btnCobros.BackColor = Color.Transparent;
			btnPrespuestos.BackColor = Color.Transparent;
			btnSaldo.BackColor = Color.Transparent;

			datos();
		}

		private void btnDepartamentos_Click(object sender, EventArgs e)
		{
			btnDepartamentos.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnDepartamentos.BackColor = System.Drawing.ColorTranslator.FromHtml(btnColorhex);
			btnDatos.BackColor = Color.Transparent;
			btnCoeficientes.BackColor = Color.Transparent;
			btnPagos.BackColor = Color.Transparent;
			btnCobros.BackColor = Color.Transparent;
			btnPrespuestos.BackColor = Color.Transparent;
			btnSaldo.BackColor = Color.Transparent;
			departamentos();
		}

		/// <summary>
		/// Only the colours change here, so whichever tab control was already visible stays on
		/// screen.
		/// </summary>
		private void btnCoeficientes_Click(object sender, EventArgs e)
		{
			btnCoeficientes.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnCoeficientes.BackColor = System.Drawing.ColorTranslator.FromHtml(btnColorhex);
			btnDatos.BackColor = Color.Transparent;
			btnDepartamentos.BackColor = Color.Transparent;
			btnPagos.BackColor = Color.Transparent;
			btnCobros.BackColor = Color.Transparent;
			btnPrespuestos.BackColor = Color.Transparent;
			btnSaldo.BackColor = Color.Transparent;
		}

		/// <summary>
		/// Pagos, Cobros, Presupuestos and Saldo mark themselves with LightGray rather than
		/// btnColorhex.
		/// </summary>
		private void btnPagos_Click(object sender, EventArgs e)
		{
			btnPagos.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnPagos.BackColor = Color.LightGray;
			btnDatos.BackColor = Color.Transparent;
			btnDepartamentos.BackColor = Color.Transparent;
			btnCoeficientes.BackColor = Color.Transparent;
			btnCobros.BackColor = Color.Transparent;
			btnPrespuestos.BackColor = Color.Transparent;
			btnSaldo.BackColor = Color.Transparent;
		}

		private void btnCobros_Click(object sender, EventArgs e)
		{
			btnCobros.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnCobros.BackColor = Color.LightGray;
			btnDatos.BackColor = Color.Transparent;
			btnDepartamentos.BackColor = Color.Transparent;
			btnCoeficientes.BackColor = Color.Transparent;
			btnPagos.BackColor = Color.Transparent;
			btnPrespuestos.BackColor = Color.Transparent;
			btnSaldo.BackColor = Color.Transparent;
		}

		private void btnPrespuestos_Click(object sender, EventArgs e)
		{
			btnPrespuestos.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnPrespuestos.BackColor = Color.LightGray;
			btnDatos.BackColor = Color.Transparent;
			btnDepartamentos.BackColor = Color.Transparent;
			btnCoeficientes.BackColor = Color.Transparent;
			btnPagos.BackColor = Color.Transparent;
			btnCobros.BackColor = Color.Transparent;
			btnSaldo.BackColor = Color.Transparent;
		}

		private void btnSaldo_Click(object sender, EventArgs e)
		{
			btnSaldo.FlatAppearance.MouseOverBackColor = Color.LightGray;

			btnSaldo.BackColor = Color.LightGray;
			btnDatos.BackColor = Color.Transparent;
			btnDepartamentos.BackColor = Color.Transparent;
			btnCoeficientes.BackColor = Color.Transparent;
			btnPagos.BackColor = Color.Transparent;
			btnCobros.BackColor = Color.Transparent;
			btnPrespuestos.BackColor = Color.Transparent;
		}

		/// <summary>
		/// The hover handlers replace the LightGray hover colour set by a click. Departamentos uses
		/// AliceBlue, and the other buttons use White.
		/// </summary>
		private void btnDepartamentos_MouseHover(object sender, EventArgs e)
		{
			btnDepartamentos.FlatAppearance.MouseOverBackColor = Color.AliceBlue;
		}

		private void btnDatos_MouseHover(object sender, EventArgs e)
		{
			btnDatos.FlatAppearance.MouseOverBackColor = Color.White;
		}

		private void btnCoeficientes_MouseHover(object sender, EventArgs e)
		{
			btnCoeficientes.FlatAppearance.MouseOverBackColor = Color.White;
		}

		private void btnPagos_MouseHover(object sender, EventArgs e)
		{
			btnPagos.FlatAppearance.MouseOverBackColor = Color.White;
		}

		private void btnCobros_MouseHover(object sender, EventArgs e)
		{
			btnCobros.FlatAppearance.MouseOverBackColor = Color.White;
		}

		private void btnPrespuestos_MouseHover(object sender, EventArgs e)
		{
			btnPrespuestos.FlatAppearance.MouseOverBackColor = Color.White;
		}

		private void btnSaldo_MouseHover(object sender, EventArgs e)
		{
			btnSaldo.FlatAppearance.MouseOverBackColor = Color.White;
		}

		/// <summary>
		/// Both tab controls occupy the same area, so one is hidden and the other shown to leave a
		/// single panel visible.
		/// </summary>
		void departamentos()
		{
			tabDatos.Hide();
			tabDepartamentos.Show();
		}

		/// <summary>
		/// This is the reverse of departamentos(), restoring the tabDatos pages to view.
		/// </summary>
		void datos()
		{
			tabDepartamentos.Hide();
			tabDatos.Show();
		}
	}
}
