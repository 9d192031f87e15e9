/*
 * A product picker dialog: at construction it loads the catalogue from the web service into
 * dtCatProd, shows it in the grid and fills the division list. Each change to the search box
 * reapplies a RowFilter to dtCatProd's DefaultView. Up and Down move the grid selection while
 * focus stays in the box, and Enter or a cell click copies the current row into Codigo and
 * descripcion and sets DialogResult to OK for the caller. With advanced search on (F1), committing
 * a division loads its groups, and committing a group replaces dtCatProd with that group's
 * products, so later filtering works only on them. F9 or the touch radio button saves touch mode
 * to the JSON config and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace WelroRia
{
    public partial class BuscarProductos : Form
    {
        private int comprobarExistencia;
        FuncGen.ConsultasSQL sql = new FuncGen.ConsultasSQL(Principal.string_conector);
        /// <summary>
        /// Service client that supplies every list on the form: the products, the divisions and the
        /// groups.
        /// </summary>
        WelroRia.modelos.WebServicesCatTipoProd webServicesCatTipoProd = new WelroRia.modelos.WebServicesCatTipoProd();
        /// <summary>
        /// The grid's product table, with columns pkProductos and nombre. busqueda filters its
        /// DefaultView, and llenar_cat_producto replaces the whole table each time a group is
        /// chosen.
        /// </summary>
        DataTable dtCatProd = new DataTable();
        DataTable dt = new DataTable();
        /// <summary>
        /// Filled by regresar_codigo together with descripcion, for the caller to read once
        /// DialogResult is OK.
        /// </summary>
        public string Codigo { get; set; }
        public string descripcion { get; set; }
        private char[] caracteresLimitantes = new char[] { ' ' };

        public BuscarProductos()
        {
            iniciar();

        }
        /// <summary>
        /// Stores the value and then runs the same setup as the parameterless constructor.
        /// </summary>
        public BuscarProductos(int comprobarExistencia)
        {
            this.comprobarExistencia = comprobarExistencia;
            iniciar();

        }

        /// <summary>
        /// InitializeComponent must run first, because the rest of setup binds to the grid and
        /// combo boxes. If the service returns null, the grid, the division list and the radio
        /// buttons are all left unset.
        /// </summary>
        public void iniciar()
        {
            InitializeComponent();
            List<WelroRia.pojos.CatProductos> consulta_cat_productos = new List<WelroRia.pojos.CatProductos>();
            consulta_cat_productos = webServicesCatTipoProd.obtenerCatProducto(0);

            dtCatProd.Columns.Add("pkProductos", typeof(string));
            dtCatProd.Columns.Add("nombre", typeof(string));
            if (consulta_cat_productos != null)
            {

                foreach (WelroRia.pojos.CatProductos catProducto in consulta_cat_productos)
                {
                    DataRow row = dtCatProd.NewRow();
                    row["pkProductos"] = catProducto.pkProductos;
                    row["nombre"] = catProducto.nombre;
                    dtCatProd.Rows.Add(row);
                }

                dataGridView_productos.DataSource = dtCatProd;
                if (dtCatProd.Rows.Count > 0)
                {
                    // Column 0 is pkProductos and column 1 is nombre, in the order they were
                    // added. In Fill mode the weights 70 and 240 give the code column about
                    // 70/310, or 23%, of the width.
                    dataGridView_productos.Columns[0].FillWeight = 70;
                    dataGridView_productos.Columns[1].FillWeight = 240;
                }
                llenar_division_producto();
                // Both radio buttons start unchecked, so this fires no handler on the touch
                // button. Checking the touch button later is what runs cambiarVista.
                radioButtonSinImagenes.Checked = true;

            }
        }

        /// <summary>
        /// DataSource is bound before DisplayMember and ValueMember. SelectedValue therefore yields
        /// idDivision, which the commit handler converts to int.
        /// </summary>
        private void llenar_division_producto()
        {
            DataTable dtDivision = new DataTable();
            List<WelroRia.pojos.DivisionProducto> consulta = new List<WelroRia.pojos.DivisionProducto>();
            consulta = webServicesCatTipoProd.obtenerDivisionProducto();

            dtDivision.Columns.Add("idDivision", typeof(Int32));
            dtDivision.Columns.Add("nombre", typeof(string));

            if (consulta != null)
            {
                foreach (WelroRia.pojos.DivisionProducto division in consulta)
                {
                    DataRow row = dtDivision.NewRow();
                    row["idDivision"] = division.pkDivision;
                    row["nombre"] = division.nombre;
                    dtDivision.Rows.Add(row);

                }
                comboBox_division_producto.DataSource = dtDivision;
                comboBox_division_producto.DisplayMember = "nombre";
                comboBox_division_producto.ValueMember = "idDivision";
                comboBox_division_producto.AutoCompleteSource = AutoCompleteSource.ListItems;
                comboBox_division_producto.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
        }

        /// <summary>
        /// Cells are read by column name from the current row. With no rows nothing is set and the
        /// form stays open.
        /// </summary>
        private void regresar_codigo()
        {
            if (dataGridView_productos.Rows.Count > 0)
            {
                Codigo = dataGridView_productos.CurrentRow.Cells["pkProductos"].Value.ToString();
                descripcion = dataGridView_productos.CurrentRow.Cells["nombre"].Value.ToString();
                DialogResult = DialogResult.OK;
            }

        }

        private void TextBox_codigo_TextChanged(object sender, EventArgs e)
        {
            busqueda();
        }

        private void busqueda()
        {

            if (dtCatProd.Rows.Count > 0)
            {
                // Rebuilds the filter on every keystroke: a row stays if its code or its name
                // contains the typed text. Quotes are doubled so the text stays inside the filter
                // literal, e.g. O'B becomes '%O''B%', and *, %, [ and ] go in brackets to be taken
                // literally. The box forces upper case.
                string texto = lib.Herramientas2.textoParaFiltro(TextBox_codigo.Text);
                dtCatProd.DefaultView.RowFilter = "Convert (pkProductos, 'System.String') LIKE '%" + texto + "%' or nombre LIKE '%" + texto + "%'";
                // Rebinding to the view makes the grid show only the rows that pass the filter.
                dataGridView_productos.DataSource = dtCatProd.DefaultView;
            }
        }

        private void TextBox_codigo_KeyDown(object sender, KeyEventArgs e)
        {
            // Moves the grid selection one row while focus stays in the box. For example, from row
            // 3 Up selects row 2 and makes its first cell current. At row 0 nothing moves. This
            // happens only when the grid has more than one row.
            if (e.KeyCode == Keys.Up)
            {
                if (dataGridView_productos.Rows.Count > 1)
                {

                    int row = dataGridView_productos.CurrentCell.RowIndex;

                    if (row != 0)
                    {
                        dataGridView_productos.Rows[row].Selected = false;
                        dataGridView_productos.Rows[row - 1].Selected = true;
                        dataGridView_productos.CurrentCell = dataGridView_productos.Rows[row - 1].Cells[0];

                    }
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (dataGridView_productos.Rows.Count > 1)
                {
                    int row = dataGridView_productos.CurrentCell.RowIndex;

                    // With 5 rows, index 4 is the last, so Down does nothing there.
                    if (row < dataGridView_productos.Rows.Count - 1)
                    {
                        dataGridView_productos.Rows[row].Selected = false;
                        dataGridView_productos.Rows[row + 1].Selected = true;
                        dataGridView_productos.CurrentCell = dataGridView_productos.Rows[row + 1].Cells[0];
                    }

                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                regresar_codigo();
            }
        }

        /// <summary>
        /// KeyPreview is on, so these keys work whichever control has focus. F1 toggles the
        /// checkbox, and that runs checkBox1_CheckedChanged.
        /// </summary>
        private void BuscarProductos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            else if (e.KeyCode == Keys.F1)
            {
                if (checkBox_busqueda.Checked)
                {
                    checkBox_busqueda.Checked = false;

                }
                else
                {
                    checkBox_busqueda.Checked = true;
                }
            }
            else if (e.KeyCode == Keys.F9)
            {
                cambiarVista();
            }

        }

        /// <summary>
        /// Enables or disables both combos and reapplies the text filter. Turning the option off
        /// keeps dtCatProd as it is, so the grid still lists the last chosen group's products.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            comboBox_division_producto.Enabled = checkBox_busqueda.Checked;
            comboBox_grupo_producto.Enabled = checkBox_busqueda.Checked;
            busqueda();
        }

        private void comboBox_division_producto_TextChanged(object sender, EventArgs e)
        {
            busqueda();
        }


        private void dataGridView_productos_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Sends focus back to the search box whenever the grid gains it, so keystrokes keep
        /// feeding the filter and the arrow handling.
        /// </summary>
        private void dataGridView_productos_Enter(object sender, EventArgs e)
        {
            TextBox_codigo.Focus();
        }

        private void radioButtonConImagenes_CheckedChanged(object sender, EventArgs e)
        {
            cambiarVista();
        }

        /// <summary>
        /// Loads the JSON config and sets touch mode to true both in Principal and in the config,
        /// then saves it and closes the form. Codigo is not set on this path.
        /// </summary>
        private void cambiarVista()
        {
            WelroRia.modelos.ConfigJsonModelo configJsonModelo = new WelroRia.modelos.ConfigJsonModelo();
            FuncGen.Json json = configJsonModelo.jsonObject;
            Principal.BUSQUEDA_CON_IMAGENES = json.config.busquedaModoTouch = true;
            configJsonModelo.update(json);
            Close();
        }

        private void TextBox_codigo_Click(object sender, EventArgs e)
        {
            lib.Teclado.mostrarAlfa((TextBox)sender);
        }

        private void dataGridView_productos_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            regresar_codigo();
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel.
        /// </summary>
        private void buttonCerrar_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Replaces dt and rebinds the group combo. The product grid does not change until a group
        /// is committed.
        /// </summary>
        private void llenar_grupo_producto(int idDivision)
        {
            dt = new DataTable();
            List<WelroRia.pojos.GrupoProducto> consulta = new List<WelroRia.pojos.GrupoProducto>();
            consulta = webServicesCatTipoProd.obtenerGrupoProducto(idDivision);

            dt.Columns.Add("idGrupo", typeof(Int32));
            dt.Columns.Add("nombre", typeof(string));

            foreach (WelroRia.pojos.GrupoProducto grupo in consulta)
            {
                DataRow row = dt.NewRow();
                row["idGrupo"] = grupo.pkGrupo;
                row["nombre"] = grupo.nombre;
                dt.Rows.Add(row);
            }
            comboBox_grupo_producto.DataSource = dt;
            comboBox_grupo_producto.DisplayMember = "nombre";
            comboBox_grupo_producto.ValueMember = "idGrupo";
            comboBox_grupo_producto.AutoCompleteSource = AutoCompleteSource.ListItems;
            comboBox_grupo_producto.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /// <summary>
        /// dtCatProd now points to a new table, so busqueda filters this group's products from here
        /// on. Text already in the search box is not applied until it changes again.
        /// </summary>
        private void llenar_cat_producto(int idGrupo)
        {
            dtCatProd = new DataTable();
            List<WelroRia.pojos.CatProductos> consulta_cat_productos = new List<WelroRia.pojos.CatProductos>();
            consulta_cat_productos = webServicesCatTipoProd.obtenerCatProducto(idGrupo);

            dtCatProd.Columns.Add("pkProductos", typeof(string));
            dtCatProd.Columns.Add("nombre", typeof(string));
            foreach (WelroRia.pojos.CatProductos catProducto in consulta_cat_productos)
            {
                DataRow row = dtCatProd.NewRow();
                row["pkProductos"] = catProducto.pkProductos;
                row["nombre"] = catProducto.nombre;
                dtCatProd.Rows.Add(row);
            }

            dataGridView_productos.DataSource = dtCatProd;
            if (dtCatProd.Rows.Count > 0)
            {
                dataGridView_productos.Columns[0].FillWeight = 70;
                dataGridView_productos.Columns[1].FillWeight = 240;
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only on a user's choice, not when a DataSource is bound,
        /// so filling a combo does not set off the next step by itself.
        /// </summary>
        private void comboBox_division_producto_SelectionChangeCommitted(object sender, EventArgs e)
        {
            llenar_grupo_producto(Convert.ToInt32(comboBox_division_producto.SelectedValue));
        }

        private void comboBox_grupo_producto_SelectionChangeCommitted(object sender, EventArgs e)
        {
            llenar_cat_producto(Convert.ToInt32(comboBox_grupo_producto.SelectedValue));
        }




    }
}
