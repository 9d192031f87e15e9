using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WelroRia
{
    /// <summary>
    /// Desglose de impuestos del precio que arma ALTA PRODUCTOS: una fila por impuesto con su
    /// importe (columnas descripcion y total) y la suma al pie.
    /// </summary>
    public class ImpuestosDetalleProductoFrm : Form
    {
        private DataGridView dataGridViewImpuestos;
        private Label labelTotal;
        private Button buttonCerrar;

        public ImpuestosDetalleProductoFrm(DataTable impuestos)
        {
            InitializeComponent();
            double total = 0;
            foreach (DataRow fila in impuestos.Rows)
            {
                double importe = Convert.ToDouble(fila["total"]);
                dataGridViewImpuestos.Rows.Add(fila["descripcion"].ToString(), importe.ToString("N2"));
                total += importe;
            }
            labelTotal.Text = "Total de impuestos: " + total.ToString("N2");
        }

        private void InitializeComponent()
        {
            this.dataGridViewImpuestos = new DataGridView();
            this.labelTotal = new Label();
            this.buttonCerrar = new Button();
            this.SuspendLayout();
            this.dataGridViewImpuestos.Location = new Point(12, 12);
            this.dataGridViewImpuestos.Size = new Size(300, 160);
            this.dataGridViewImpuestos.AllowUserToAddRows = false;
            this.dataGridViewImpuestos.AllowUserToDeleteRows = false;
            this.dataGridViewImpuestos.ReadOnly = true;
            this.dataGridViewImpuestos.RowHeadersVisible = false;
            this.dataGridViewImpuestos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewImpuestos.Columns.Add("impuesto", "Impuesto");
            this.dataGridViewImpuestos.Columns.Add("importe", "Importe");
            this.dataGridViewImpuestos.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.labelTotal.Location = new Point(12, 182);
            this.labelTotal.Size = new Size(200, 20);
            this.buttonCerrar.Text = "Cerrar";
            this.buttonCerrar.Location = new Point(227, 180);
            this.buttonCerrar.Size = new Size(85, 25);
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.buttonCerrar;
            this.AcceptButton = this.buttonCerrar;
            this.ClientSize = new Size(324, 215);
            this.Controls.AddRange(new Control[] { this.dataGridViewImpuestos, this.labelTotal, this.buttonCerrar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Detalle de impuestos";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
