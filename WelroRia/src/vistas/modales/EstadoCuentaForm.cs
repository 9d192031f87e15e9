/*
 * Shows a client's account movements between two dates with the opening and closing balances, and
 * sends the same data to the ticket printer. consultar fills the movimientos table and both
 * balance labels. imprimir first runs consultar again, so the printout matches the pickers, then
 * passes the label texts and the table to Ticket_Modelo. The start picker defaults to the first
 * day of the current month.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.vistas.modulos;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Estado de cuenta del cliente entre dos fechas: los tickets de credito y sus abonos, con el
    /// saldo del dia anterior al inicio y el saldo al final; se imprime en la impresora de tickets.
    /// </summary>
    public class EstadoCuentaForm : Form
    {
        private DateTimePicker dateTimePickerInicio, dateTimePickerFin;
        private DataGridView dataGridViewMovimientos;
        private Label labelSaldoInicial, labelSaldoFinal;
        private DataTable movimientos;
        private int clienteid;
        private string nombre;

        public EstadoCuentaForm(int clienteid, string nombre)
        {
            this.clienteid = clienteid;
            this.nombre = nombre;
            InitializeComponent();
            this.Text = "Estado de cuenta de " + nombre;
            consultar();
        }

        public void consultar()
        {
            ClientesModelo modelo = new ClientesModelo();
            // .Date drops the time of day, so only calendar dates reach the queries.
            DateTime inicio = dateTimePickerInicio.Value.Date, fin = dateTimePickerFin.Value.Date;
            movimientos = modelo.estadoDeCuenta(inicio.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), fin.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), clienteid);
            dataGridViewMovimientos.DataSource = movimientos;
            // The opening balance is the balance at the day before the start; a range starting on
            // day 1 uses the last day of the previous month.
            labelSaldoInicial.Text = modelo.saldoAUnaFecha(inicio.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), clienteid).ToString("0.00", CultureInfo.InvariantCulture);
            // The closing balance is taken at the end date itself.
            labelSaldoFinal.Text = modelo.saldoAUnaFecha(fin.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), clienteid).ToString("0.00", CultureInfo.InvariantCulture);
        }

        public void imprimir()
        {
            // Queries again so the printed table and balances match the pickers, even if the dates
            // changed without a Consultar click.
            consultar();
            // Printed dates use dd/MM/yyyy while queries use yyyy-MM-dd; the balances go as the
            // label text already formatted with two decimals.
            new Ticket_Modelo().estadoCuenta(clienteid.ToString(), nombre, dateTimePickerInicio.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                dateTimePickerFin.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture), labelSaldoInicial.Text, labelSaldoFinal.Text, movimientos);
        }

        private void imprimir_Click(object sender, EventArgs e)
        {
            try
            {
                imprimir();
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo imprimir: " + ex.Message, "Estado de cuenta");
            }
        }

        /// <summary>
        /// The start date is Today.AddDays(1 - Day): on day 17 that goes back 16 days to day 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePickerInicio = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(60, 10), Size = new Size(110, 20) };
            this.dateTimePickerFin = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(220, 10), Size = new Size(110, 20) };
            this.dateTimePickerInicio.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            this.dataGridViewMovimientos = Clientes.rejilla();
            this.dataGridViewMovimientos.Location = new Point(10, 70);
            this.dataGridViewMovimientos.Size = new Size(520, 280);
            this.labelSaldoInicial = new Label { Location = new Point(110, 45), AutoSize = true };
            this.labelSaldoFinal = new Label { Location = new Point(110, 360), AutoSize = true };
            this.Controls.AddRange(new Control[] { new Label { Text = "Del", Location = new Point(10, 13), AutoSize = true },
                this.dateTimePickerInicio, new Label { Text = "al", Location = new Point(190, 13), AutoSize = true }, this.dateTimePickerFin,
                new Label { Text = "Saldo inicial:", Location = new Point(10, 45), AutoSize = true }, this.labelSaldoInicial,
                new Label { Text = "Saldo final:", Location = new Point(10, 360), AutoSize = true }, this.labelSaldoFinal,
                this.dataGridViewMovimientos });
            Clientes.boton(this, "Consultar", 345, 5, (s, e) => consultar());
            Clientes.boton(this, "Imprimir", 255, 355, new EventHandler(this.imprimir_Click));
            Clientes.boton(this, "Cerrar", 395, 355, (s, e) => Close());
            this.ClientSize = new Size(540, 395);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
