/*
 * Loads the SAT units once in the constructor, shows them in a read-only grid, and narrows them
 * with the DataView filter on every keystroke. Up and Down in the text box move the grid selection
 * without leaving the box. Enter or a click on a row fills Codigo and descripcion, and the Cerrar
 * button or Escape ends the dialog with Cancel. The grid sends its focus back to the text box, so
 * typing always goes to the filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.pojos;

namespace WelroRia
{
    /// <summary>
    /// Gemelo de BuscarProductos para las unidades del SAT: lista el catalogo del portal
    /// (cat-unidades/), filtra mientras se escribe y devuelve Codigo y descripcion con OK.
    /// </summary>
    public class BuscarUnidades : Form
    {
        private int comprobarExistencia;
        private WebServicesCatUnidades webServicesCatUnidades = new WebServicesCatUnidades();
        private DataTable dtUnidades = new DataTable();
        private TextBox TextBox_codigo;
        private DataGridView dataGridView_unidades;
        private Button buttonCerrar;
        public string Codigo { get; set; }
        public string descripcion { get; set; }

        public BuscarUnidades(int comprobarExistencia)
        {
            this.comprobarExistencia = comprobarExistencia;
            InitializeComponent();
            dtUnidades.Columns.Add("pkUnidad", typeof(string));
            dtUnidades.Columns.Add("nombre", typeof(string));
            // With no answer from the portal the list stays empty (the service already said why).
            List<CatUnidades> unidades = webServicesCatUnidades.obtenerCatUnidades();
            if (unidades != null)
            {
                foreach (CatUnidades unidad in unidades)
                {
                    dtUnidades.Rows.Add(unidad.pkUnidad, unidad.nombre);
                }
            }
            // Binding to DefaultView lets busqueda change RowFilter without reloading any data.
            dataGridView_unidades.DataSource = dtUnidades.DefaultView;
        }

        private void busqueda()
        {
            // Same filter as BuscarProductos: the text anywhere in the code or the name.
            string texto = lib.Herramientas2.textoParaFiltro(TextBox_codigo.Text);
            // Both columns are strings, so LIKE works on each of them; if the filter text is empty
            // the pattern is '%%' and every row shows.
            dtUnidades.DefaultView.RowFilter = "pkUnidad LIKE '%" + texto + "%' OR nombre LIKE '%" + texto + "%'";
        }

        /// <summary>
        /// Returns the highlighted unit and closes with OK; false with no row.
        /// </summary>
        public bool regresar_codigo()
        {
            if (dataGridView_unidades.CurrentRow == null)
            {
                return false;
            }
            // The cells are read by column name, which matches the DataTable columns the grid
            // generated from the binding.
            Codigo = dataGridView_unidades.CurrentRow.Cells["pkUnidad"].Value.ToString();
            descripcion = dataGridView_unidades.CurrentRow.Cells["nombre"].Value.ToString();
            DialogResult = DialogResult.OK;
            return true;
        }

        private void TextBox_codigo_KeyDown(object sender, KeyEventArgs e)
        {
            int desplazar = e.KeyCode == Keys.Up ? -1 : e.KeyCode == Keys.Down ? 1 : 0;
            if (desplazar != 0 && dataGridView_unidades.CurrentRow != null)
            {
                int fila = dataGridView_unidades.CurrentRow.Index + desplazar;
                // A move past the first or last row is ignored, but the key is still marked
                // handled so the caret in the text box does not move.
                if (fila >= 0 && fila < dataGridView_unidades.Rows.Count)
                {
                    // Setting CurrentCell moves the full-row selection along with it.
                    dataGridView_unidades.CurrentCell = dataGridView_unidades.Rows[fila].Cells[0];
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                regresar_codigo();
            }
        }

        /// <summary>
        /// The text is typed in upper case, a click on the header (row index -1) is ignored, and
        /// clicking the text box opens the on-screen alphabetic keyboard.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBox_codigo = new TextBox();
            this.dataGridView_unidades = new DataGridView();
            this.buttonCerrar = new Button();
            this.SuspendLayout();
            this.TextBox_codigo.CharacterCasing = CharacterCasing.Upper;
            this.TextBox_codigo.Location = new Point(12, 12);
            this.TextBox_codigo.Size = new Size(400, 20);
            this.TextBox_codigo.TextChanged += (s, e) => busqueda();
            this.TextBox_codigo.KeyDown += new KeyEventHandler(this.TextBox_codigo_KeyDown);
            this.TextBox_codigo.Click += (s, e) => lib.Teclado.mostrarAlfa(TextBox_codigo);
            this.dataGridView_unidades.Location = new Point(12, 42);
            this.dataGridView_unidades.Size = new Size(560, 360);
            this.dataGridView_unidades.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView_unidades.AllowUserToAddRows = false;
            this.dataGridView_unidades.AllowUserToDeleteRows = false;
            this.dataGridView_unidades.ReadOnly = true;
            this.dataGridView_unidades.RowHeadersVisible = false;
            this.dataGridView_unidades.MultiSelect = false;
            this.dataGridView_unidades.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_unidades.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_unidades.CellClick += (s, e) => { if (e.RowIndex >= 0) regresar_codigo(); };
            this.dataGridView_unidades.Enter += (s, e) => TextBox_codigo.Focus();
            this.buttonCerrar.Text = "Cerrar";
            this.buttonCerrar.Location = new Point(487, 10);
            this.buttonCerrar.Size = new Size(85, 25);
            this.buttonCerrar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.buttonCerrar;
            this.ClientSize = new Size(584, 414);
            this.Controls.AddRange(new Control[] { this.TextBox_codigo, this.dataGridView_unidades, this.buttonCerrar });
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Unidades del SAT";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
