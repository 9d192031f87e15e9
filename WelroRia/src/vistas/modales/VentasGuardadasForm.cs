/*
 * Shows the day's saved sales and passes a reference to the Caja it was opened with, either to set
 * the current sale aside under it or to bring a saved one back. Every action's text result goes
 * through terminar, and Cerrar closes with Cancel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Ventas guardadas del dia: guarda la venta de la caja bajo una referencia o regresa a la caja
    /// la de la referencia escrita o elegida.
    /// </summary>
    public class VentasGuardadasForm : Form
    {
        private TextBox textBoxReferencia;
        private DataGridView dataGridViewGuardadas;
        private Caja caja;
        private DataTable dtGuardadas;

        public VentasGuardadasForm(Caja caja)
        {
            this.caja = caja;
            InitializeComponent();
            listar();
        }

        /// <summary>venta_pendienteid, referencia, importe, hora y empleado de las ventas guardadas hoy.</summary>
        public DataTable listar()
        {
            dtGuardadas = new ClaseVentas().consultarVentasGuardadas(DateTime.Today.ToString("yyyy-MM-dd"));
            dataGridViewGuardadas.DataSource = dtGuardadas;
            return dtGuardadas;
        }

        /// <summary>Enter en la referencia: recupera la venta si hay una guardada con ella, si no guarda la de la caja.</summary>
        public string intro()
        {
            string referencia = textBoxReferencia.Text;
            // Only the lookup trims the reference. Any row found makes Enter recover that sale, so
            // Enter never saves over a reference that already exists.
            bool guardada = new WelroRia.modelos.VentasPendientesModelo().getPorRefUltima7Dias(referencia.Trim()).Rows.Count > 0;
            return guardada ? caja.recuperarPendiente(referencia) : caja.guardarPendiente(referencia);
        }

        private void terminar(string error)
        {
            // A null result means the action worked and closes the dialog with OK. Any other text
            // is shown as the error, and the dialog stays open for another try.
            if (error == null) DialogResult = DialogResult.OK;
            else MessageBox.Show(this, error, "Ventas guardadas");
        }

        /// <summary>
        /// SuppressKeyPress keeps the Enter keystroke from also reaching the text box. Clicking a
        /// data row copies its referencia into the box so Recuperar or Enter act on that sale, and
        /// the header row (index -1) is ignored.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxReferencia = new TextBox { Location = new Point(85, 12), Size = new Size(180, 20) };
            this.textBoxReferencia.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; terminar(intro()); } };
            Button buttonGuardar = new Button { Text = "Guardar la venta", Location = new Point(275, 10), Size = new Size(120, 24) };
            buttonGuardar.Click += (s, e) => terminar(caja.guardarPendiente(textBoxReferencia.Text));
            Button buttonRecuperar = new Button { Text = "Recuperar", Location = new Point(400, 10), Size = new Size(90, 24) };
            buttonRecuperar.Click += (s, e) => terminar(caja.recuperarPendiente(textBoxReferencia.Text));
            this.dataGridViewGuardadas = new DataGridView { Location = new Point(10, 45), Size = new Size(480, 250), ReadOnly = true };
            this.dataGridViewGuardadas.AllowUserToAddRows = false;
            this.dataGridViewGuardadas.RowHeadersVisible = false;
            this.dataGridViewGuardadas.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewGuardadas.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewGuardadas.CellClick += (s, e) =>
            {
                if (e.RowIndex >= 0) textBoxReferencia.Text = dataGridViewGuardadas.Rows[e.RowIndex].Cells["referencia"].Value.ToString();
            };
            Button buttonCerrar = new Button { Text = "Cerrar", DialogResult = DialogResult.Cancel, Location = new Point(410, 305), Size = new Size(80, 24) };
            this.Controls.AddRange(new Control[] { new Label { Text = "Referencia", Location = new Point(10, 15), AutoSize = true },
                this.textBoxReferencia, buttonGuardar, buttonRecuperar, this.dataGridViewGuardadas, buttonCerrar });
            this.CancelButton = buttonCerrar;
            this.ClientSize = new Size(500, 340);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ventas guardadas";
        }
    }
}
