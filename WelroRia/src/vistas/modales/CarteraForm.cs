/*
 * Shows the credit balance report at a chosen date, for one client or for all, and totals its
 * Saldo column under the grid. The constructor's clienteid decides whether the "all clients" box
 * is fixed on (0) or left for the user to toggle. consultar runs once at start and again on each
 * Consultar click.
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
    /// <summary>Cartera: los tickets de credito con saldo a una fecha, de un cliente o de todos.</summary>
    public class CarteraForm : Form
    {
        private DateTimePicker dateTimePickerFecha;
        private CheckBox checkBoxTodos;
        private DataGridView dataGridViewCartera;
        private Label labelTotal;
        private int clienteid;

        /// <summary>clienteid 0 muestra a todos los clientes.</summary>
        public CarteraForm(int clienteid)
        {
            this.clienteid = clienteid;
            InitializeComponent();
            // With clienteid 0 the box stays checked and disabled, so every query asks for all
            // clients.
            checkBoxTodos.Checked = clienteid == 0;
            checkBoxTodos.Enabled = clienteid != 0;
            consultar();
        }

        /// <summary>Llena la cartera a la fecha elegida y devuelve el saldo total.</summary>
        public decimal consultar()
        {
            // A client value of 0 asks the report for every client.
            DataTable dt = new ClientesModelo().reporteDeCartera(dateTimePickerFecha.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), checkBoxTodos.Checked ? 0 : clienteid);
            decimal total = 0;
            // Summed in decimal, so cents add exactly: rows 10.10 and 5.25 give 15.35. Each row's
            // Saldo must convert to decimal.
            foreach (DataRow r in dt.Rows) total += Convert.ToDecimal(r["Saldo"]);
            dataGridViewCartera.DataSource = dt;
            labelTotal.Text = "Total por cobrar: " + total.ToString("0.00", CultureInfo.InvariantCulture);
            return total;
        }

        private void InitializeComponent()
        {
            this.dateTimePickerFecha = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(60, 10), Size = new Size(110, 20) };
            this.checkBoxTodos = new CheckBox { Text = "Todos los clientes", Location = new Point(190, 10), AutoSize = true };
            this.dataGridViewCartera = Clientes.rejilla();
            this.dataGridViewCartera.Location = new Point(10, 45);
            this.dataGridViewCartera.Size = new Size(700, 300);
            this.labelTotal = new Label { Location = new Point(10, 360), AutoSize = true };
            this.Controls.AddRange(new Control[] { new Label { Text = "Al día", Location = new Point(10, 13), AutoSize = true },
                this.dateTimePickerFecha, this.checkBoxTodos, this.dataGridViewCartera, this.labelTotal });
            Clientes.boton(this, "Consultar", 340, 5, (s, e) => consultar());
            Clientes.boton(this, "Cerrar", 575, 355, (s, e) => Close());
            this.ClientSize = new Size(720, 395);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cartera de clientes";
        }
    }
}
