/*
 * Windows Forms screen that shows stock in a searchable grid and a per-department list of products
 * to buy, and records purchases, adjustments and shrinkage (merma) of the selected product. The
 * constructor and abriendoSinInstanciar load departments before inventory, because
 * consultarInventario ends in consultarPorComprar, which reads the department combo. Every
 * successful purchase, adjustment or merma goes back through consultarInventario, which rebuilds
 * the table, reapplies the search and reselects the same code. F2, F3 and F4 reach the same
 * methods as the buttons because KeyPreview is on.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;

namespace WelroRia.vistas.modulos
{
    /// <summary>
    /// INVENTARIO: existencias con busqueda, compra (AgregarInventario), ajuste, merma y lo que hay
    /// que comprar por departamento.
    /// </summary>
    public class Inventario : Form
    {
        private TextBox textBoxBuscar;
        private DataGridView dataGridViewInventario;
        private TextBox textBoxCantidad;
        private TextBox textBoxComentario;
        private RadioButton radioButtonAgregar;
        private RadioButton radioButtonQuitar;
        private Label labelMensaje;
        private ComboBox comboBoxDepartamento;
        private DataGridView dataGridViewPorComprar;
        /// <summary>
        /// Stays null until the first load; comboBoxDepartamento_SelectedIndexChanged uses that to
        /// skip the query while the constructor fills the combo.
        /// </summary>
        private DataTable dtInventario;
        private Extras clase_extra = new Extras();
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
        private CompensacionesModelo compensaciones = new CompensacionesModelo();

        public Inventario()
        {
            InitializeComponent();
            consultarDepartamentos();
            consultarInventario();
        }

        /// <summary>Principal muestra de nuevo la pantalla guardada: recarga las listas.</summary>
        public void abriendoSinInstanciar()
        {
            consultarDepartamentos();
            consultarInventario();
        }

        /// <summary>Recarga existencias y por comprar, conservando la busqueda y el producto elegido.</summary>
        private void consultarInventario()
        {
            // Read before the DataSource is replaced, because binding a new table resets the
            // grid's current row.
            string codigo = codigoSeleccionado();
            dtInventario = new Ventas_Modelo().consultarInventario();
            dataGridViewInventario.DataSource = dtInventario;
            filtrar();
            // Only rows left visible by the filter are searched, so a product hidden by the
            // current search is not reselected.
            foreach (DataGridViewRow row in dataGridViewInventario.Rows)
                if (codigo != null && row.Cells["Codigo"].Value.ToString() == codigo)
                    dataGridViewInventario.CurrentCell = row.Cells[0];
            consultarPorComprar();
        }

        private void filtrar()
        {
            // An empty text clears the filter and shows every row; otherwise it is a substring
            // match on code or description, e.g. a text of coca gives "Codigo LIKE '%coca%' OR
            // descripcion LIKE '%coca%'".
            string texto = lib.Herramientas2.textoParaFiltro(textBoxBuscar.Text.Trim());
            dtInventario.DefaultView.RowFilter = texto == "" ? "" : "Codigo LIKE '%" + texto + "%' OR descripcion LIKE '%" + texto + "%'";
        }

        private void textBoxBuscar_TextChanged(object sender, EventArgs e)
        {
            filtrar();
        }

        public string codigoSeleccionado()
        {
            DataGridViewRow row = dataGridViewInventario.CurrentRow;
            // Null when the grid has no current row (empty table or everything filtered out);
            // callers read null as "no product chosen".
            return row == null ? null : row.Cells["Codigo"].Value.ToString();
        }

        private void consultarDepartamentos()
        {
            string anterior = comboBoxDepartamento.Text;
            comboBoxDepartamento.Items.Clear();
            comboBoxDepartamento.Items.Add("Todos");
            foreach (DataRow row in new ProductosModelo().departamentos().Rows)
                comboBoxDepartamento.Items.Add(row["departamento"].ToString());
            int i = comboBoxDepartamento.Items.IndexOf(anterior);
            comboBoxDepartamento.SelectedIndex = i < 0 ? 0 : i;
        }

        /// <summary>Productos en o bajo su minimo con la venta del ultimo mes, del departamento elegido.</summary>
        public DataTable consultarPorComprar()
        {
            DataTable dt = new ProductosModelo().PorComprar(comboBoxDepartamento.Text == "" ? "Todos" : comboBoxDepartamento.Text);
            dataGridViewPorComprar.DataSource = dt;
            return dt;
        }

        private void comboBoxDepartamento_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dtInventario != null) consultarPorComprar();
        }

        /// <summary>Abre la compra del producto elegido; true si se registro (y recarga).</summary>
        public bool comprar()
        {
            string codigo = codigoSeleccionado();
            if (codigo == null) return false;
            using (AgregarInventario agregar = new AgregarInventario(codigo))
            {
                // The dialog is disposed by the using block before the reload; any result other
                // than OK counts as not registered.
                if (agregar.ShowDialog() != DialogResult.OK) return false;
            }
            consultarInventario();
            return true;
        }

        /// <summary>Cantidad y comentario escritos para el producto elegido; null si son validos, si no el motivo.</summary>
        private string validar(string codigo, out double cantidad)
        {
            // Assigned first because the out parameter must be set on every early return.
            cantidad = 0;
            if (codigo == null) return "Elija un producto";
            if (!clase_extra.EsNumero(textBoxCantidad.Text)) return "Escriba una cantidad correcta";
            // Invariant culture, so "2.5" is read as two and a half whatever the machine's
            // regional settings.
            cantidad = double.Parse(textBoxCantidad.Text, CultureInfo.InvariantCulture);
            if (cantidad <= 0) return "La cantidad debe ser mayor a cero";
            // The per-piece lookup runs only for non-integer text: "2" never queries it, "1.5" is
            // rejected for a product sold by the piece.
            if (!clase_extra.EsNumeroEntero(textBoxCantidad.Text) && sql.se_vende_por_pieza(codigo))
                return "El producto se vende por Unidad/Pieza, no se permite fracción";
            if (textBoxComentario.Text.Trim() == "") return "Escriba un comentario";
            return null;
        }

        /// <summary>Ajuste (agregar o quitar) o merma del producto elegido; null si se registro, si no el motivo.</summary>
        public string registrar(bool merma)
        {
            string codigo = codigoSeleccionado();
            double cantidad;
            string error = validar(codigo, out cantidad);
            if (error != null) return error;
            string comentario = textBoxComentario.Text.Trim();
            // Merma wins over the radio buttons; only an adjustment looks at Agregar or Quitar.
            int filas = merma ? compensaciones.quitarCantidadMerma(codigo, cantidad, comentario)
                : radioButtonAgregar.Checked ? compensaciones.agregarCantidadAjuste(codigo, cantidad, comentario)
                : compensaciones.quitarCantidadAjuste(codigo, cantidad, comentario);
            // A result of zero or less is treated as a failed write; the fields are left filled so
            // the user can retry.
            if (filas <= 0) return "Vuelva a intentar";
            textBoxCantidad.Clear();
            textBoxComentario.Clear();
            // Formatted invariantly, e.g. 2.5 shows "Ajuste de 2.5 registrado: " followed by the
            // code.
            labelMensaje.Text = (merma ? "Merma de " : "Ajuste de ") + cantidad.ToString(CultureInfo.InvariantCulture) + " registrado: " + codigo;
            consultarInventario();
            return null;
        }

        private void mostrarResultado(string error)
        {
            // A null result means success and shows nothing; the confirmation is already in
            // labelMensaje.
            if (error != null) MessageBox.Show(error, "ERROR");
        }

        private void buttonCompra_Click(object sender, EventArgs e) { comprar(); }
        private void buttonAjuste_Click(object sender, EventArgs e) { mostrarResultado(registrar(false)); }
        private void buttonMerma_Click(object sender, EventArgs e) { mostrarResultado(registrar(true)); }

        private void Inventario_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2) comprar();
            else if (e.KeyCode == Keys.F3) mostrarResultado(registrar(false));
            else if (e.KeyCode == Keys.F4) mostrarResultado(registrar(true));
        }

        private void textBoxCantidad_KeyPress(object sender, KeyPressEventArgs e)
        {
            clase_extra.solo_numeros(sender, e, textBoxCantidad.Text);
        }

        private static DataGridView crearGrid()
        {
            // Shared by both tabs: read-only with single full-row selection, so CurrentRow always
            // identifies one product.
            return new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        }

        /// <summary>
        /// Each grid is added to its tab before the docked panels; WinForms docks from the
        /// last-added control back, so the Fill grid takes only the space the panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            TabControl tabControl = new TabControl { Dock = DockStyle.Fill };
            TabPage tabExistencias = new TabPage("Existencias");
            TabPage tabPorComprar = new TabPage("Por comprar");
            Panel panelBuscar = new Panel { Dock = DockStyle.Top, Height = 40 };
            textBoxBuscar = new TextBox { Location = new Point(130, 10), Size = new Size(300, 20) };
            textBoxBuscar.TextChanged += textBoxBuscar_TextChanged;
            Button buttonCompra = new Button { Text = "(F2) Compra", Location = new Point(450, 6), Size = new Size(120, 28) };
            buttonCompra.Click += buttonCompra_Click;
            panelBuscar.Controls.Add(new Label { Text = "Código o descripción", Location = new Point(8, 13), AutoSize = true });
            panelBuscar.Controls.AddRange(new Control[] { textBoxBuscar, buttonCompra });
            dataGridViewInventario = crearGrid();
            Panel panelAjuste = new Panel { Dock = DockStyle.Bottom, Height = 70 };
            textBoxCantidad = new TextBox { Location = new Point(80, 10), Size = new Size(90, 20) };
            textBoxCantidad.KeyPress += textBoxCantidad_KeyPress;
            textBoxComentario = new TextBox { Location = new Point(270, 10), Size = new Size(300, 20), MaxLength = 255 };
            radioButtonAgregar = new RadioButton { Text = "Agregar", Location = new Point(585, 10), AutoSize = true, Checked = true };
            radioButtonQuitar = new RadioButton { Text = "Quitar", Location = new Point(690, 10), AutoSize = true };
            Button buttonAjuste = new Button { Text = "(F3) Ajuste", Location = new Point(785, 6), Size = new Size(100, 28) };
            buttonAjuste.Click += buttonAjuste_Click;
            Button buttonMerma = new Button { Text = "(F4) Merma", Location = new Point(890, 6), Size = new Size(100, 28) };
            buttonMerma.Click += buttonMerma_Click;
            labelMensaje = new Label { Location = new Point(8, 42), Size = new Size(800, 20) };
            panelAjuste.Controls.Add(new Label { Text = "Cantidad", Location = new Point(8, 13), AutoSize = true });
            panelAjuste.Controls.Add(new Label { Text = "Comentario", Location = new Point(190, 13), AutoSize = true });
            panelAjuste.Controls.AddRange(new Control[] { textBoxCantidad, textBoxComentario, radioButtonAgregar, radioButtonQuitar, buttonAjuste, buttonMerma, labelMensaje });
            tabExistencias.Controls.AddRange(new Control[] { dataGridViewInventario, panelBuscar, panelAjuste });
            Panel panelDepartamento = new Panel { Dock = DockStyle.Top, Height = 40 };
            comboBoxDepartamento = new ComboBox { Location = new Point(110, 10), Size = new Size(250, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBoxDepartamento.SelectedIndexChanged += comboBoxDepartamento_SelectedIndexChanged;
            panelDepartamento.Controls.Add(new Label { Text = "Departamento", Location = new Point(8, 13), AutoSize = true });
            panelDepartamento.Controls.Add(comboBoxDepartamento);
            dataGridViewPorComprar = crearGrid();
            tabPorComprar.Controls.AddRange(new Control[] { dataGridViewPorComprar, panelDepartamento });
            tabControl.TabPages.AddRange(new TabPage[] { tabExistencias, tabPorComprar });
            Controls.Add(tabControl);
            ClientSize = new Size(1000, 600);
            ForeColor = SystemColors.ControlText;
            KeyPreview = true;
            KeyDown += Inventario_KeyDown;
            Text = "INVENTARIO";
        }
    }
}
