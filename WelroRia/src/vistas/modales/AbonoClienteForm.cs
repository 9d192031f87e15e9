/*
 * Records a payment on a customer's credit account. cargar reloads the unpaid tickets, adds a
 * saldo column, sorts them oldest first and returns the total debt. aplicar validates the amounts,
 * opens the cashier's shift, splits the payment across the tickets in that order, saves it through
 * AbonosModelo and prints it. aplicar calls cargar first, so it splits the payment over the
 * tickets as they currently stand. mensaje carries a failure reason or a print warning back to
 * aceptar_Click.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.vistas.modulos;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Abono a cuenta: los tickets de credito sin pagar del cliente; el abono se aplica a los mas
    /// viejos primero y se paga en efectivo, tarjeta o vales, con cambio.
    /// </summary>
    public class AbonoClienteForm : Form
    {
        private TextBox textBoxAbono, textBoxEfectivo, textBoxTarjeta, textBoxRefTarjeta, textBoxVales, textBoxRefVales;
        private DataGridView dataGridViewTickets;
        private Label labelDeuda, labelCambio;
        private DataTable tickets;
        private int clienteid;
        /// <summary>Motivo por el que aplicar() no guardo el abono.</summary>
        public string mensaje = "";

        public AbonoClienteForm(int clienteid, string nombre)
        {
            this.clienteid = clienteid;
            InitializeComponent();
            this.Text = "Abono de " + nombre;
            cargar();
        }

        /// <summary>Tickets sin pagar, del mas viejo al mas nuevo, con su saldo; devuelve el adeudo.</summary>
        private decimal cargar()
        {
            DataTable dt = new ClaseVentas().consultarVentasAdeudoCliente(clienteid);
            // Each ticket's balance is its total minus what has been paid; for example, total 100
            // with abonoTotal 30 gives 70.
            dt.Columns.Add("saldo", typeof(decimal));
            decimal deuda = 0;
            foreach (DataRow r in dt.Rows)
            {
                r["saldo"] = Convert.ToDecimal(r["total"]) - Convert.ToDecimal(r["abonoTotal"]);
                deuda += (decimal)r["saldo"];
            }
            // Sorted by date, then by ventaid. ToTable copies the rows in that order, so both the
            // grid and the loop in aplicar go oldest first.
            dt.DefaultView.Sort = "fecha, ventaid";
            tickets = dt.DefaultView.ToTable();
            dataGridViewTickets.DataSource = tickets;
            labelDeuda.Text = "Adeudo: " + deuda.ToString("0.00", CultureInfo.InvariantCulture);
            return deuda;
        }

        private void calcularCambio()
        {
            // Change is the sum of the payments minus the abono, shown as 0 when negative; for
            // example, 200 in cash against a 150 abono shows 50.
            decimal c = Clientes.numero(textBoxEfectivo.Text) + Clientes.numero(textBoxTarjeta.Text) + Clientes.numero(textBoxVales.Text) - Clientes.numero(textBoxAbono.Text);
            labelCambio.Text = "Cambio: " + (c > 0 ? c : 0).ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Guarda el abono en el turno abierto del cajero y lo imprime; devuelve su numero, o 0 con
        /// el motivo en mensaje. Sin importes de pago se toma el abono exacto en efectivo.
        /// </summary>
        public int aplicar()
        {
            // Reloading first means the debt check and the split use the balances as they are now.
            decimal deuda = cargar();
            decimal abono = Clientes.numero(textBoxAbono.Text), efectivo = Clientes.numero(textBoxEfectivo.Text);
            decimal tarjeta = Clientes.numero(textBoxTarjeta.Text), vales = Clientes.numero(textBoxVales.Text);
            mensaje = "";
            if (deuda <= 0) mensaje = "El cliente no tiene adeudo";
            else if (abono <= 0 || efectivo < 0 || tarjeta < 0 || vales < 0) mensaje = "Escriba importes válidos";
            else if (abono > deuda) mensaje = "El abono es mayor que el adeudo (" + deuda.ToString("0.00", CultureInfo.InvariantCulture) + ")";
            if (mensaje != "") return 0;
            // With no payment amounts entered, the exact abono is taken as cash; for example,
            // abono 80 becomes efectivo 80 and cambio 0.
            if (efectivo + tarjeta + vales == 0) efectivo = abono;
            decimal cambio = efectivo + tarjeta + vales - abono;
            if (cambio < 0) mensaje = "El pago no cubre el abono";
            else if (tarjeta + vales > abono && !(tarjeta > 0 && Principal.CAMBIO_EN_TARJETA) && !(vales > 0 && Principal.CAMBIO_EN_VALES))
                mensaje = "El cambio sólo se da del efectivo";
            else if (!new Ventas_Modelo().crearCorte(Principal.usuario)) mensaje = "No se pudo abrir la caja del usuario";
            if (mensaje != "") return 0;
            Dictionary<int, decimal> partes = new Dictionary<int, decimal>();
            decimal resto = abono;
            foreach (DataRow r in tickets.Rows)
            {
                // Fills the oldest balances first. For example, balances of 70 and 50 with an
                // abono of 100 get 70 and 30. Tickets reached after the remainder hits 0 get a
                // share of 0 and are left out of partes.
                decimal parte = Math.Min(resto, (decimal)r["saldo"]);
                if (parte > 0) partes.Add(Convert.ToInt32(r["ventaid"]), parte);
                resto -= parte;
            }
            int abonoid = new AbonosModelo().registrarAbono(Principal.usuario, abono, cambio, partes,
                tarjeta, textBoxRefTarjeta.Text.Trim(), vales, textBoxRefVales.Text.Trim());
            // A non-positive id means nothing was saved, so the method returns 0 with a reason.
            if (abonoid <= 0)
            {
                mensaje = "No se pudo guardar el abono";
                return 0;
            }
            try
            {
                new Ticket_Modelo().imprimirAbono(abonoid, false);
            }
            catch (Exception ex)
            {
                // A print failure keeps the saved abono's id and only leaves a warning in mensaje.
                mensaje = "Abono " + abonoid + " guardado, pero no se imprimió: " + ex.Message;
            }
            // Reloads so the grid and the debt label show the new balances.
            cargar();
            return abonoid;
        }

        private void aceptar_Click(object sender, EventArgs e)
        {
            int abonoid = aplicar();
            // Shows the message on failure or on a print warning, but closes with OK whenever the
            // abono was saved.
            if (abonoid == 0 || mensaje != "")
            {
                MessageBox.Show(mensaje, "Abono", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (abonoid == 0) return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.dataGridViewTickets = Clientes.rejilla();
            this.dataGridViewTickets.Location = new Point(10, 10);
            this.dataGridViewTickets.Size = new Size(500, 180);
            this.labelDeuda = new Label { Location = new Point(10, 198), AutoSize = true };
            this.labelCambio = new Label { Location = new Point(300, 258), AutoSize = true, Text = "Cambio: 0.00" };
            this.Controls.AddRange(new Control[] { this.dataGridViewTickets, this.labelDeuda, this.labelCambio });
            this.textBoxAbono = Clientes.caja(this, "Abono", 10, 225, 100);
            this.textBoxEfectivo = Clientes.caja(this, "Efectivo", 10, 255, 100);
            this.textBoxTarjeta = Clientes.caja(this, "Tarjeta", 10, 285, 100);
            this.textBoxRefTarjeta = Clientes.caja(this, "Referencia", 220, 285, 150);
            this.textBoxVales = Clientes.caja(this, "Vales", 10, 315, 100);
            this.textBoxRefVales = Clientes.caja(this, "Referencia", 220, 315, 150);
            foreach (TextBox t in new TextBox[] { textBoxAbono, textBoxEfectivo, textBoxTarjeta, textBoxVales })
                t.TextChanged += (s, e) => calcularCambio();
            Button aceptar = Clientes.boton(this, "Aceptar", 235, 355, new EventHandler(this.aceptar_Click));
            Button cerrar = Clientes.boton(this, "Cancelar", 375, 355, null);
            cerrar.DialogResult = DialogResult.Cancel;
            this.AcceptButton = aceptar;
            this.CancelButton = cerrar;
            this.ClientSize = new Size(520, 395);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
