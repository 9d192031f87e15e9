/*
 * Product lookup dialog that loads the active products into a DataTable once, when the form is
 * built, then narrows the grid by setting a RowFilter on that table's default view as the user
 * types, toggles advanced search or picks a department. Arrow keys in the text box move the grid
 * selection while focus stays in the text box. Enter or a cell click copies the current row's
 * Codigo and Descripcion into the public properties and sets DialogResult to OK, so the caller can
 * read them after the dialog closes. F9 or choosing the touch option saves the touch-search
 * setting to the JSON config and closes the form.
 */
using FuncGen;
using WelroRia.lib;
using WelroRia.modelos;
using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia
{
    public partial class CajaProductos : Form
    {
        ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
        /// <summary>
        /// Full product list loaded by iniciar; busqueda only filters this table and never queries
        /// the database again.
        /// </summary>
        DataTable dt = new DataTable();
        char[] caracteresLimitantes = { ' ' };
        public string Codigo { get; set; }
        public string descripcion { get; set; }
        private int comprobarExistencia;
        public CajaProductos()
        {
            iniciar();
        }
        public CajaProductos(int comprobarExistencia)
        {
            this.comprobarExistencia = comprobarExistencia;
            iniciar();
        }
        private void llenar_departamentos() {
            DataTable dt = sql.consulta("SELECT 'TODOS' AS departamento UNION (SELECT departamento FROM departamentos ORDER BY departamento)");
            comboBox_departamento.DataSource = dt;
            comboBox_departamento.DisplayMember = "departamento";
            comboBox_departamento.ValueMember = "departamento";
        }
        /// <summary>
        /// Both constructors run this. InitializeComponent must come first because it creates the
        /// grid, combo box and radio buttons used below.
        /// </summary>
        public void iniciar() {
            InitializeComponent();
            string condicional = "";
            // When recharges are not available, the row whose productoid equals
            // Principal.CODIGO_RECARGAS is left out of the query.
            if (!Principal.RECARGAS_DISPONIBLES)
            {
                condicional = " AND productoid<>'" + Principal.CODIGO_RECARGAS + "'";
            }
            // Products with utiliza_inventario=0 show an empty Existencia instead of a stock
            // count.
            dt = sql.consulta("SELECT productoid AS Codigo,descripcion as Descripcion,precio as Precio, "
                                 + "if(utiliza_inventario=0,'',existencia) as Existencia,departamento as Departamento "
                                 + "FROM productos where estatus=1" + condicional);
            dataGridView_productos.DataSource = dt;
            // With the grid in Fill mode these weights are relative widths: the total is 435, so
            // Descripcion gets 240/435, about 55% of the width.
            if(dt.Rows.Count > 0) {
                dataGridView_productos.Columns[0].FillWeight = 70;
                dataGridView_productos.Columns[1].FillWeight = 240;
                dataGridView_productos.Columns[2].FillWeight = 35;
                dataGridView_productos.Columns[3].FillWeight = 45;
                dataGridView_productos.Columns[4].FillWeight = 45;
            }
            llenar_departamentos();
            radioButtonSinImagenes.Checked = true;
        }
        /// <summary>
        /// Reads the cells by the Codigo and Descripcion aliases from the query in iniciar. With no
        /// rows, the properties stay unchanged and the form stays open.
        /// </summary>
        private void regresar_codigo() {
            if (dataGridView_productos.Rows.Count > 0)
            {
                Codigo = dataGridView_productos.CurrentRow.Cells["Codigo"].Value.ToString();
                descripcion = dataGridView_productos.CurrentRow.Cells["Descripcion"].Value.ToString();
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }
        private void TextBox_codigo_TextChanged(object sender, EventArgs e)
        {
            busqueda();
        }

        /// <summary>
        /// Does nothing when the table is empty. In advanced mode every space-separated word must
        /// appear in descripcion, so "COCA 600" gives descripcion LIKE '%COCA%' AND descripcion
        /// LIKE '%600%'. Otherwise the whole text is matched against either Codigo or descripcion.
        /// </summary>
        private void busqueda()
        {
            if (dt.Rows.Count > 0)
            {
                if (checkBox_busqueda.Checked)
                {
                    string[] palabras = TextBox_codigo.Text.Split(caracteresLimitantes);
                    String condicional = "";
                    foreach (string palabra in palabras)
                    {
                        if (condicional != "")
                        {
                            condicional = condicional + " AND ";
                        }
                        // Single quotes are doubled because the filter expression wraps its string
                        // literals in single quotes; *, %, [ and ] go in brackets to be taken literally.
                        condicional = condicional + "descripcion LIKE '%" + Herramientas2.textoParaFiltro(palabra) + "%'";
                    }
                    if (comboBox_departamento.SelectedValue.ToString() != "TODOS")
                    {
                        // The department name's single quotes are doubled for the same reason as
                        // the words above.
                        condicional = condicional + " AND Departamento='" + comboBox_departamento.SelectedValue.ToString().Replace("'", "''") + "'";
                    }
                    dt.DefaultView.RowFilter = condicional;
                }
                else
                {
                    string texto = Herramientas2.textoParaFiltro(TextBox_codigo.Text);
                    dt.DefaultView.RowFilter = "Codigo LIKE '%" + texto + "%' or descripcion LIKE '%" + texto + "%'";
                }
                dataGridView_productos.DataSource = dt.DefaultView;
            }
        }

        private void TextBox_codigo_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down move the selection by one row and stop at the first or last row. They
            // act only when there are at least two rows.
            if (e.KeyCode == Keys.Up)
            {
                if (dataGridView_productos.Rows.Count > 1)
                {
                    int index = dataGridView_productos.CurrentCell.RowIndex;
                    if (index != 0)
                    {
                        dataGridView_productos.Rows[index].Selected = false;
                        dataGridView_productos.Rows[index - 1].Selected = true;
                        dataGridView_productos.CurrentCell = dataGridView_productos.Rows[index - 1].Cells[0];
                    }
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (dataGridView_productos.Rows.Count > 1)
                {
                    int index = dataGridView_productos.CurrentCell.RowIndex;
                    if (index < dataGridView_productos.Rows.Count - 1)
                    {
                        dataGridView_productos.Rows[index].Selected = false;
                        dataGridView_productos.Rows[index + 1].Selected = true;
                        dataGridView_productos.CurrentCell = dataGridView_productos.Rows[index + 1].Cells[0];
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                regresar_codigo();
            }
        }

        /// <summary>
        /// The designer sets KeyPreview, so the form sees these keys before the focused text box
        /// does. F1 flips the check box, and its CheckedChanged handler enables the department list
        /// and runs the search again.
        /// </summary>
        private void CajaProductos_KeyDown(object sender, KeyEventArgs e)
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

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            comboBox_departamento.Enabled = checkBox_busqueda.Checked;

            busqueda();
        }

        private void comboBox_departamento_TextChanged(object sender, EventArgs e)
        {
            busqueda();
        }

        private void dataGridView_productos_KeyDown(object sender, KeyEventArgs e)
        {
        }
        /// <summary>
        /// Sends focus back to the text box, so typing keeps filtering and the arrow keys stay with
        /// TextBox_codigo_KeyDown.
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
        /// Always stores true for busquedaModoTouch and Principal.BUSQUEDA_CON_IMAGENES, then
        /// closes without setting DialogResult to OK.
        /// </summary>
        private void cambiarVista()
        {
            ConfigJsonModelo configModelo = new ConfigJsonModelo();
            Json jsonObject = configModelo.jsonObject;
            Principal.BUSQUEDA_CON_IMAGENES = jsonObject.config.busquedaModoTouch = true;
            configModelo.update(jsonObject);

            this.Close();
        }

        private void TextBox_codigo_Click(object sender, EventArgs e)
        {
            Teclado.mostrarAlfa((TextBox)sender);
        }

        /// <summary>
        /// One click picks the current row, the same as pressing Enter in the text box.
        /// </summary>
        private void dataGridView_productos_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.regresar_codigo();
        }

        private void buttonCerrar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
