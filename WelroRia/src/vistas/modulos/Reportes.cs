/*
 * Runs one of seven reports chosen by index in comboBoxReporte, using only the filters that report
 * needs, and shows the result in a grid that can be saved to a file. Changing the report refills
 * the option and movement lists and then calls actualizarFiltros, which enables or disables each
 * filter; consultar reads every filter, dispatches by report index to Ventas_Modelo or
 * AbonosModelo and binds the DataTable. The constructor fills cashiers, departments and movement
 * types before selecting the first report, because that selection raises the change handler that
 * reads tiposMovimiento. Exporting writes whatever DataTable is currently bound.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;

namespace WelroRia.vistas.modulos
{
    /// <summary>
    /// REPORTES: una pantalla con la eleccion de reporte, sus filtros y una tabla que se puede
    /// exportar. Ventas, cortes y abonos se piden por fechas y cajero, por numero o por corte;
    /// productos por ganancia por fechas y departamento; las tarjetas de almacen y de merma por
    /// producto (vacio = todos), fechas, cajero y tipo de movimiento; el costo de merma por tipo.
    /// </summary>
    public class Reportes : Form
    {
        private ComboBox comboBoxReporte;
        private ComboBox comboBoxOpcion;
        private DateTimePicker dateTimePickerInicio;
        private DateTimePicker dateTimePickerFinal;
        private ComboBox comboBoxCajero;
        private Label labelValor;
        private TextBox textBoxValor;
        private ComboBox comboBoxDepartamento;
        private ComboBox comboBoxMovimiento;
        private Button buttonConsultar;
        private Button buttonExportar;
        private DataGridView dataGridViewReporte;
        private Panel panelFiltros;
        Ventas_Modelo ventas = new Ventas_Modelo();
        AbonosModelo abonos = new AbonosModelo();
        /// <summary>
        /// Loaded once in the constructor and added again each time the report changes.
        /// </summary>
        string[] tiposMovimiento;

        // Opciones de ventas, cortes y abonos; su indice + 1 es la opcion de ConsultarVentas y ConsultarCortes.
        static readonly string[][] OPCIONES = {
            new[] { "Por fechas y cajero", "Por ticket", "Por corte" },
            new[] { "Por fechas y cajero", "Por número de corte", "Cortes abiertos" },
            new[] { "Por fechas y cajero", "Por abono", "Por corte" } };

        public Reportes()
        {
            InitializeComponent();
            comboBoxCajero.Items.Add("Todos");
            foreach (DataRow r in new ClaseUsuarios().consultarUsuarios().Rows) comboBoxCajero.Items.Add(r["usuario"].ToString());
            comboBoxCajero.SelectedIndex = 0;
            comboBoxDepartamento.Items.Add("Todos");
            foreach (DataRow r in new ProductosModelo().departamentos().Rows) comboBoxDepartamento.Items.Add(r["departamento"].ToString());
            comboBoxDepartamento.SelectedIndex = 0;
            DataTable tipos = new TipoMovimientosModelo().listarTodos();
            tiposMovimiento = new string[tipos.Rows.Count];
            for (int i = 0; i < tipos.Rows.Count; i++) tiposMovimiento[i] = tipos.Rows[i]["descripcion"].ToString();
            comboBoxReporte.Items.AddRange(new object[] { "Ventas", "Cortes de caja", "Abonos", "Productos por ganancia",
                "Tarjeta de almacén", "Tarjeta de merma", "Costo de merma" });
            // Set last: this raises comboBoxReporte_SelectedIndexChanged, which needs
            // tiposMovimiento and the other lists already filled.
            comboBoxReporte.SelectedIndex = 0;
        }

        /// <summary>
        /// Al cambiar de reporte pone sus opciones y sus tipos de movimiento: la tarjeta de almacen
        /// suma los de las ventas ('Venta', 'Venta Cancelada', 'Devolucion'); las de merma empiezan en MERMA.
        /// </summary>
        private void comboBoxReporte_SelectedIndexChanged(object sender, EventArgs e)
        {
            int reporte = comboBoxReporte.SelectedIndex;
            comboBoxOpcion.Items.Clear();
            // Only ventas, cortes and abonos have options; for the rest comboBoxOpcion stays
            // empty, its SelectedIndex is -1 and consultar's opcion becomes 0, which those reports
            // do not use.
            if (reporte < 3)
            {
                comboBoxOpcion.Items.AddRange(OPCIONES[reporte]);
                comboBoxOpcion.SelectedIndex = 0;
            }
            comboBoxMovimiento.Items.Clear();
            comboBoxMovimiento.Items.Add("Todos");
            comboBoxMovimiento.Items.AddRange(tiposMovimiento);
            if (reporte == 4) comboBoxMovimiento.Items.AddRange(new object[] { "Venta", "Venta Cancelada", "Devolucion" });
            comboBoxMovimiento.SelectedItem = reporte >= 5 && comboBoxMovimiento.Items.Contains("MERMA") ? "MERMA" : "Todos";
            // Clears the old result so a table from the previous report cannot be exported under
            // the new report's file name.
            dataGridViewReporte.DataSource = null;
            // Called directly so the filters follow the new report even when no option selection
            // takes place.
            actualizarFiltros(sender, e);
        }

        /// <summary>Deja activos solo los filtros que usa el reporte con su opcion.</summary>
        private void actualizarFiltros(object sender, EventArgs e)
        {
            int reporte = comboBoxReporte.SelectedIndex, opcion = comboBoxOpcion.SelectedIndex;
            bool fechasYCajero = reporte < 3 && opcion == 0;
            comboBoxOpcion.Enabled = reporte < 3;
            // Example: Cortes with "Cortes abiertos" (1, 2) turns dates, cashier and number off;
            // Tarjeta de almacén (4) turns on dates, cashier, code and movement; Costo de merma
            // (6) leaves only movement.
            dateTimePickerInicio.Enabled = dateTimePickerFinal.Enabled = fechasYCajero || (reporte >= 3 && reporte <= 5);
            comboBoxCajero.Enabled = fechasYCajero || reporte == 4 || reporte == 5;
            textBoxValor.Enabled = pideNumero() || reporte == 4 || reporte == 5;
            labelValor.Text = reporte >= 4 ? "Código" : "Número";
            comboBoxDepartamento.Enabled = reporte == 3;
            comboBoxMovimiento.Enabled = reporte >= 4;
        }

        private bool pideNumero()
        {
            int reporte = comboBoxReporte.SelectedIndex, opcion = comboBoxOpcion.SelectedIndex;
            // True for ticket, corte or abono number options (index 1 or 2 of reports 0 to 2),
            // except "Cortes abiertos", which needs no number.
            return reporte < 3 && opcion > 0 && !(reporte == 1 && opcion == 2);
        }

        /// <summary>
        /// Corre el reporte elegido con sus filtros y lo pone en la tabla. Devuelve null, sin
        /// consultar, si la opcion pide un numero de ticket, corte o abono y no hay uno valido.
        /// </summary>
        public DataTable consultar()
        {
            // Dates go as yyyy-MM-dd in invariant culture, so only the day is sent and the format
            // does not depend on regional settings.
            string inicio = dateTimePickerInicio.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string final = dateTimePickerFinal.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string cajero = comboBoxCajero.Text, valor = textBoxValor.Text.Trim(), movimiento = comboBoxMovimiento.Text;
            int opcion = comboBoxOpcion.SelectedIndex + 1, numero = 0;
            // Only an option that asks for a number is checked; "abc", "0" or "-3" return null
            // before any query, and otherwise numero stays 0.
            if (pideNumero() && (!int.TryParse(valor, out numero) || numero <= 0)) return null;
            DataTable dt;
            switch (comboBoxReporte.SelectedIndex)
            {
                case 0: dt = ventas.ConsultarVentas(opcion, inicio, final, cajero, valor, valor); break;
                case 1: dt = ventas.ConsultarCortes(opcion, inicio, final, cajero, valor); break;
                // The abono number goes in the first number argument and the corte number in the
                // second, with 0 for the other; e.g. option 3 with "15" sends 0 and 15.
                case 2: dt = abonos.abonosReporte(inicio, final, cajero, opcion == 2 ? numero : 0, opcion == 3 ? numero : 0); break;
                case 3: dt = ventas.listarProductosRecord(inicio, final, comboBoxDepartamento.Text); break;
                case 4: dt = ventas.TarjetaAlmacen(valor, inicio, final, cajero, movimiento); break;
                case 5: dt = ventas.TarjetaMerma(valor, inicio, final, cajero, movimiento); break;
                // Index 6, Costo de merma, filters only by movement type.
                default: dt = ventas.consultaCostoMerma(movimiento); break;
            }
            dataGridViewReporte.DataSource = dt;
            return dt;
        }

        /// <summary>Guarda las filas de la tabla en la ruta; false si no hay filas que guardar.</summary>
        public bool exportar(string ruta)
        {
            DataTable dt = dataGridViewReporte.DataSource as DataTable;
            // No table is bound before the first query and after a report change, so both cases
            // return false.
            if (dt == null || dt.Rows.Count == 0) return false;
            new Extras().ExportarExcelDataTable(dt, ruta);
            return true;
        }

        private void buttonConsultar_Click(object sender, EventArgs e)
        {
            try
            {
                // Null means the number check failed; exceptions raised by the model queries are
                // caught and shown here instead.
                if (consultar() == null) MessageBox.Show("Escriba un número válido", "Reportes");
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo consultar: " + ex.Message, "Reportes");
            }
        }

        private void buttonExportar_Click(object sender, EventArgs e)
        {
            // Checked before the dialog so the user is not asked for a path when there is nothing
            // to write.
            if (!(dataGridViewReporte.DataSource is DataTable dt) || dt.Rows.Count == 0)
            {
                MessageBox.Show("No hay datos que exportar", "Reportes");
                return;
            }
            using (SaveFileDialog dialogo = new SaveFileDialog { Filter = "Excel (*.xls)|*.xls|Texto (*.txt)|*.txt", FileName = comboBoxReporte.Text + ".xls" })
            {
                if (dialogo.ShowDialog() != DialogResult.OK) return;
                try
                {
                    // The result is ignored because the rows were already checked above.
                    exportar(dialogo.FileName);
                    MessageBox.Show("Reporte guardado en " + dialogo.FileName, "Reportes");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("No se pudo guardar: " + ex.Message, "Reportes");
                }
            }
        }

        private void textBoxValor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) buttonConsultar_Click(sender, e);
        }

        private Label etiqueta(string texto, int x, int y)
        {
            // The 3-pixel drop lines a label's text up with the control placed at the same y.
            Label l = new Label { Text = texto, Location = new Point(x, y + 3), AutoSize = true };
            panelFiltros.Controls.Add(l);
            return l;
        }

        /// <summary>
        /// Generic so each call returns the control with its own type, ready to assign to a typed
        /// field.
        /// </summary>
        private T control<T>(T c, int x, int y, int ancho) where T : Control
        {
            c.Location = new Point(x, y);
            c.Width = ancho;
            panelFiltros.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// The Fill grid is added before the top panel, so docking gives it only the space below
        /// the filters.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelFiltros = new Panel { Dock = DockStyle.Top, Height = 72 };
            this.dataGridViewReporte = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            this.SuspendLayout();
            etiqueta("Reporte", 10, 10);
            this.comboBoxReporte = control(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 90, 10, 170);
            etiqueta("Opción", 275, 10);
            this.comboBoxOpcion = control(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 330, 10, 160);
            etiqueta("Desde", 505, 10);
            this.dateTimePickerInicio = control(new DateTimePicker { Format = DateTimePickerFormat.Short }, 555, 10, 110);
            etiqueta("Hasta", 680, 10);
            this.dateTimePickerFinal = control(new DateTimePicker { Format = DateTimePickerFormat.Short }, 725, 10, 110);
            etiqueta("Cajero", 10, 40);
            this.comboBoxCajero = control(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 90, 40, 170);
            this.labelValor = etiqueta("Número", 275, 40);
            this.textBoxValor = control(new TextBox(), 330, 40, 160);
            etiqueta("Depto.", 505, 40);
            this.comboBoxDepartamento = control(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 555, 40, 110);
            etiqueta("Movimiento", 680, 40);
            this.comboBoxMovimiento = control(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 760, 40, 130);
            this.buttonConsultar = control(new Button { Text = "Consultar", Height = 28 }, 910, 10, 100);
            this.buttonExportar = control(new Button { Text = "Exportar", Height = 28 }, 910, 40, 100);
            this.comboBoxReporte.SelectedIndexChanged += new EventHandler(this.comboBoxReporte_SelectedIndexChanged);
            this.comboBoxOpcion.SelectedIndexChanged += new EventHandler(this.actualizarFiltros);
            this.textBoxValor.KeyDown += new KeyEventHandler(this.textBoxValor_KeyDown);
            this.buttonConsultar.Click += new EventHandler(this.buttonConsultar_Click);
            this.buttonExportar.Click += new EventHandler(this.buttonExportar_Click);
            this.ClientSize = new Size(1140, 600);
            this.Controls.Add(this.dataGridViewReporte);
            this.Controls.Add(this.panelFiltros);
            this.ForeColor = SystemColors.ControlText;
            this.Text = "Reportes";
            this.ResumeLayout(false);
        }
    }
}
