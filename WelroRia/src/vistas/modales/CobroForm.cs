/*
 * Collects how a sale of a given total is paid and decides whether to accept it. Every edit in a
 * numeric box or the client combo runs validar, and the label shows either the change or the
 * reason the payment is refused. Aceptar, F12 or Enter in the cash box run validar again and close
 * with OK only when it returns null. validar also fills the public properties, so the caller reads
 * them after an OK result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.lib;
using WelroRia.modelos;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Cobro de una venta: efectivo, tarjeta y vales con sus referencias y el cambio, o credito a un
    /// cliente. validar() deja los importes en las propiedades publicas.
    /// </summary>
    public class CobroForm : Form
    {
        private TextBox textBoxEfectivo, textBoxTarjeta, textBoxRefTarjeta, textBoxVales, textBoxRefVales;
        private CheckBox checkBoxCredito;
        private ComboBox comboBoxCliente;
        private Label labelCambio;
        private DataTable dtClientes;
        private Extras extras = new Extras();

        public double total { get; private set; }
        public double efectivo { get; private set; }
        public double tarjeta { get; private set; }
        public double vales { get; private set; }
        public double cambio { get; private set; }
        public string refTarjeta { get; private set; }
        public string refVales { get; private set; }
        public bool credito { get; private set; }
        /// <summary>Cliente elegido, o "" para mostrador.</summary>
        public string clienteid { get; private set; }

        public CobroForm(double total)
        {
            // Must be set before InitializeComponent, which writes it into the TOTAL label.
            this.total = total;
            InitializeComponent();
            dtClientes = new ClientesModelo().listarTodos();
            // Items are added in row order, so combo index i matches dtClientes.Rows[i]; validar
            // relies on this to find the clienteid.
            foreach (DataRow r in dtClientes.Rows) comboBoxCliente.Items.Add(r["nombre"].ToString());
        }

        private static double leer(TextBox t)
        {
            double d;
            // Text that does not parse, including an empty box, counts as 0.
            return double.TryParse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        /// <summary>
        /// Devuelve null si el pago se acepta. A credito hace falta el cliente y no hay pago; de
        /// contado el pago debe cubrir el total y el cambio sale del efectivo, y de la tarjeta o los
        /// vales solo con CAMBIO_EN_TARJETA / CAMBIO_EN_VALES.
        /// </summary>
        public string validar()
        {
            credito = checkBoxCredito.Checked;
            // With no item selected the client is "", which a credit sale refuses.
            clienteid = comboBoxCliente.SelectedIndex >= 0 ? dtClientes.Rows[comboBoxCliente.SelectedIndex]["clienteid"].ToString() : "";
            refTarjeta = textBoxRefTarjeta.Text.Trim();
            refVales = textBoxRefVales.Text.Trim();
            if (credito)
            {
                // A credit sale records no payment, so all amounts are zeroed.
                efectivo = tarjeta = vales = cambio = 0;
                return clienteid == "" ? "Elija el cliente de la venta a crédito" : null;
            }
            efectivo = leer(textBoxEfectivo);
            tarjeta = leer(textBoxTarjeta);
            vales = leer(textBoxVales);
            // Rounded to cents so floating-point noise does not turn an exact payment into a
            // shortfall; total 100, cash 50 and card 60 give cambio 10.
            cambio = Math.Round(efectivo + tarjeta + vales - total, 2);
            if (cambio < 0) return "El pago no cubre el total; faltan $" + (-cambio).ToString("0.00", CultureInfo.InvariantCulture);
            // Change may only come out of cash unless a flag allows card or vouchers. Total 100,
            // card 120 and CAMBIO_EN_TARJETA off give cambio 20 against permitido 0, which is
            // refused. Cash 30 and card 80 give cambio 10 against permitido 30, which is accepted.
            double permitido = efectivo + (Principal.CAMBIO_EN_TARJETA ? tarjeta : 0) + (Principal.CAMBIO_EN_VALES ? vales : 0);
            if (cambio > Math.Round(permitido, 2)) return "No se da cambio de la tarjeta ni de los vales";
            return null;
        }

        private void aceptar()
        {
            string error = validar();
            // Setting DialogResult closes the modal form; on error it stays open.
            if (error == null) DialogResult = DialogResult.OK;
            else MessageBox.Show(this, error, "Cobrar");
        }

        private void actualizarCambio()
        {
            string error = validar();
            // The label shows the error if there is one, otherwise the change.
            labelCambio.Text = error ?? "Cambio: $" + cambio.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private TextBox cuadro(int x, int y, int ancho, bool numerico)
        {
            TextBox t = new TextBox();
            t.Location = new Point(x, y);
            t.Size = new Size(ancho, 20);
            if (numerico)
            {
                // Numeric boxes filter keys through Extras, refresh the change on every edit and
                // call Teclado.mostrarNumerico when clicked.
                t.KeyPress += (s, e) => extras.solo_numeros(s, e, t.Text);
                t.TextChanged += (s, e) => actualizarCambio();
                t.Click += (s, e) => Teclado.mostrarNumerico(t);
            }
            Controls.Add(t);
            return t;
        }

        private void etiqueta(string texto, int x, int y)
        {
            Controls.Add(new Label { Text = texto, Location = new Point(x, y + 3), AutoSize = true });
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            etiqueta("TOTAL: $" + total.ToString("0.00", CultureInfo.InvariantCulture), 12, 10);
            etiqueta("Efectivo", 12, 40);
            textBoxEfectivo = cuadro(90, 40, 110, true);
            etiqueta("Tarjeta", 12, 70);
            textBoxTarjeta = cuadro(90, 70, 110, true);
            etiqueta("Ref.", 210, 70);
            textBoxRefTarjeta = cuadro(245, 70, 150, false);
            etiqueta("Vales", 12, 100);
            textBoxVales = cuadro(90, 100, 110, true);
            etiqueta("Ref.", 210, 100);
            textBoxRefVales = cuadro(245, 100, 150, false);
            etiqueta("Cliente", 12, 130);
            comboBoxCliente = new ComboBox { Location = new Point(90, 130), Size = new Size(305, 21) };
            comboBoxCliente.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            comboBoxCliente.AutoCompleteSource = AutoCompleteSource.ListItems;
            comboBoxCliente.SelectedIndexChanged += (s, e) => actualizarCambio();
            checkBoxCredito = new CheckBox { Text = "Venta a crédito", Location = new Point(90, 158), AutoSize = true };
            checkBoxCredito.CheckedChanged += (s, e) =>
            {
                textBoxEfectivo.Enabled = textBoxTarjeta.Enabled = textBoxVales.Enabled = !checkBoxCredito.Checked;
                actualizarCambio();
            };
            labelCambio = new Label { Location = new Point(12, 188), Size = new Size(385, 20) };
            Button buttonAceptar = new Button { Text = "(F12) Aceptar", Location = new Point(200, 215), Size = new Size(95, 28) };
            buttonAceptar.Click += (s, e) => aceptar();
            Button buttonCancelar = new Button { Text = "(Esc) Cancelar", Location = new Point(300, 215), Size = new Size(95, 28) };
            buttonCancelar.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { comboBoxCliente, checkBoxCredito, labelCambio, buttonAceptar, buttonCancelar });
            this.CancelButton = buttonCancelar;
            this.KeyPreview = true;
            this.KeyDown += (s, e) => { if (e.KeyCode == Keys.F12 || (e.KeyCode == Keys.Enter && ActiveControl == textBoxEfectivo)) aceptar(); };
            this.ClientSize = new Size(410, 255);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cobrar";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
