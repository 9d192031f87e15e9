/*
 * Shows the current user's payments dated today in a grid and lets the user reprint or cancel the
 * selected one. consultar loads the table from AbonosModelo, adds a derived "Cancelado" text
 * column from estatus and binds it. It runs at construction and again after each cancellation, so
 * the grid shows the new state. Both buttons go through elegido, which returns 0 when no row is
 * current, and callers read 0 as nothing chosen.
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
    /// <summary>Abonos del dia del cajero, para reimprimirlos o cancelarlos.</summary>
    public class AbonosDelDiaForm : Form
    {
        private DataGridView dataGridViewAbonos;
        private DataTable tabla;
        AbonosModelo modelo = new AbonosModelo();

        public AbonosDelDiaForm()
        {
            InitializeComponent();
            consultar();
        }

        public void consultar()
        {
            // The date is formatted with the invariant culture as yyyy-MM-dd, so the query value
            // does not depend on regional settings.
            tabla = modelo.abonos(Principal.usuario, DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            tabla.Columns.Add("Cancelado");
            // estatus 0 leaves the cell empty; any other value, for example 1, shows "CANCELADO".
            foreach (DataRow r in tabla.Rows) r["Cancelado"] = Convert.ToInt32(r["estatus"]) == 0 ? "" : "CANCELADO";
            dataGridViewAbonos.DataSource = tabla;
        }

        public void reimprimir(int abonoid)
        {
            new Ticket_Modelo().imprimirAbono(abonoid, true);
        }

        /// <summary>Cancela el abono en el turno abierto de quien cancela; 1 si se cancelo, 0 si no.</summary>
        public int cancelar(int abonoid)
        {
            int r = modelo.cancelar(abonoid, Principal.usuario);
            // Reloads whatever the model returned, so the grid matches the stored state.
            consultar();
            return r;
        }

        private int elegido()
        {
            // Reads the bound table's "abonoid" column; with no current row it shows a message and
            // returns 0.
            if (dataGridViewAbonos.CurrentRow != null) return Convert.ToInt32(dataGridViewAbonos.CurrentRow.Cells["abonoid"].Value);
            MessageBox.Show("Elija un abono", "Abonos");
            return 0;
        }

        private void reimprimir_Click(object sender, EventArgs e)
        {
            int abonoid = elegido();
            try
            {
                if (abonoid != 0) reimprimir(abonoid);
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo imprimir: " + ex.Message, "Abonos");
            }
        }

        private void cancelar_Click(object sender, EventArgs e)
        {
            int abonoid = elegido();
            // Stops when nothing is chosen or the answer is anything but Yes.
            if (abonoid == 0 || MessageBox.Show("¿Cancelar el abono " + abonoid + "?", "Abonos", MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            // Only 1 counts as success; any other result is reported as already cancelled.
            MessageBox.Show(cancelar(abonoid) == 1 ? "Abono cancelado" : "El abono no se pudo cancelar (ya estaba cancelado)", "Abonos");
        }

        private void InitializeComponent()
        {
            this.dataGridViewAbonos = Clientes.rejilla();
            this.dataGridViewAbonos.Location = new Point(10, 10);
            this.dataGridViewAbonos.Size = new Size(420, 300);
            this.Controls.Add(this.dataGridViewAbonos);
            Clientes.boton(this, "Reimprimir", 10, 320, new EventHandler(this.reimprimir_Click));
            Clientes.boton(this, "Cancelar abono", 155, 320, new EventHandler(this.cancelar_Click));
            Clientes.boton(this, "Cerrar", 295, 320, (s, e) => Close());
            this.ClientSize = new Size(440, 360);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Abonos del día";
        }
    }
}
