/*
 * Lets the user maintain the tax catalog through a read-only grid bound to modelo.listarTodos and
 * three edit fields. Clicking a row loads it into the fields through seleccionar and switches to
 * modify mode, while nuevo clears the fields and returns to add mode; pkImpuesto records which
 * mode is active. guardar validates the fields, inserts or updates through modelo, reloads the
 * grid and returns to add mode. It reports any rejection as a message string, which the Guardar
 * click handler shows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;

namespace WelroRia
{
    /// <summary>
    /// Catalogo de impuestos (cat_impuestos): lista, agrega y modifica descripcion, porcentaje y si
    /// esta activo. ALTA PRODUCTOS solo ofrece los activos.
    /// </summary>
    public class CapturaImpuestos : Form
    {
        private CatImpuestoModelo modelo = new CatImpuestoModelo();
        private Extras extras = new Extras();
        private DataGridView dataGridViewImpuestos;
        private TextBox textBoxDescripcion;
        private TextBox textBoxPorcentaje;
        private CheckBox checkBoxActivo;
        private Button buttonNuevo;
        private Button buttonGuardar;
        private Button buttonCerrar;
        // Clave del impuesto que se modifica; null mientras se captura uno nuevo.
        private string pkImpuesto;

        public CapturaImpuestos()
        {
            InitializeComponent();
            // The grid must exist before it is bound. nuevo must run here because it is the first
            // place the Guardar button gets its text.
            listar();
            nuevo();
        }

        private void listar()
        {
            dataGridViewImpuestos.DataSource = modelo.listarTodos();
        }

        private void dataGridViewImpuestos_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // The grid makes its columns when it binds, so the headers are named here.
            string[] encabezados = { "Clave", "Descripción", "Porcentaje", "Activo (1 sí, 0 no)" };
            // Headers are assigned by position, so they assume the query returns the key,
            // description, percentage and status columns in that order; the double bound leaves
            // any extra column with its own name.
            for (int i = 0; i < dataGridViewImpuestos.Columns.Count && i < encabezados.Length; i++)
            {
                dataGridViewImpuestos.Columns[i].HeaderText = encabezados[i];
            }
        }

        private void nuevo()
        {
            pkImpuesto = null;
            textBoxDescripcion.Clear();
            textBoxPorcentaje.Clear();
            checkBoxActivo.Checked = true;
            buttonGuardar.Text = "Agregar";
        }

        /// <summary>
        /// Carga en los campos el impuesto de la fila indicada para modificarlo.
        /// </summary>
        public void seleccionar(int fila)
        {
            // Returns without changing anything when the row is not bound to a DataRowView.
            DataRowView impuesto = dataGridViewImpuestos.Rows[fila].DataBoundItem as DataRowView;
            if (impuesto == null)
            {
                return;
            }
            pkImpuesto = impuesto["PK_impuesto"].ToString();
            textBoxDescripcion.Text = impuesto["descripcion"].ToString();
            // Written with the invariant culture, so 16.5 shows as "16.5", the same form guardar
            // parses back.
            textBoxPorcentaje.Text = Convert.ToDouble(impuesto["porcentaje"]).ToString(CultureInfo.InvariantCulture);
            checkBoxActivo.Checked = Convert.ToInt32(impuesto["estatus"]) == 1;
            buttonGuardar.Text = "Modificar";
        }

        /// <summary>
        /// Agrega o modifica el impuesto de los campos; devuelve null si se guardo o el motivo si no.
        /// </summary>
        public string guardar()
        {
            string descripcion = textBoxDescripcion.Text.Trim();
            double porcentaje;
            if (descripcion == "")
            {
                return "Escriba la descripción del impuesto";
            }
            // Parsed with the invariant culture, so the dot is the decimal separator; the range is
            // inclusive, so 0 and 100 pass while -1 and 100.01 are rejected.
            if (!double.TryParse(textBoxPorcentaje.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out porcentaje)
                || porcentaje < 0 || porcentaje > 100)
            {
                return "El porcentaje debe ser un número de 0 a 100";
            }
            List<string[]> campos = new List<string[]> {
                new string[] { "descripcion", descripcion },
                new string[] { "porcentaje", porcentaje.ToString(CultureInfo.InvariantCulture) },
                new string[] { "estatus", checkBoxActivo.Checked ? "1" : "0" } };
            if (pkImpuesto == null)
            {
                modelo.insertar(campos);
            }
            else
            {
                modelo.actualizar(pkImpuesto, campos);
            }
            // The grid is reloaded before the fields are cleared, so it shows the saved row and
            // the form is back in add mode.
            listar();
            nuevo();
            return null;
        }

        private void buttonGuardar_Click(object sender, EventArgs e)
        {
            string error = guardar();
            if (error != null)
            {
                MessageBox.Show(error, "INFO");
            }
        }

        /// <summary>
        /// The CellClick handler skips row index -1, the header row, so only data rows reach
        /// seleccionar.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewImpuestos = new DataGridView();
            this.textBoxDescripcion = new TextBox();
            this.textBoxPorcentaje = new TextBox();
            this.checkBoxActivo = new CheckBox();
            this.buttonNuevo = new Button();
            this.buttonGuardar = new Button();
            this.buttonCerrar = new Button();
            Label labelDescripcion = new Label();
            Label labelPorcentaje = new Label();
            this.SuspendLayout();
            this.dataGridViewImpuestos.Location = new Point(12, 12);
            this.dataGridViewImpuestos.Size = new Size(460, 200);
            this.dataGridViewImpuestos.AllowUserToAddRows = false;
            this.dataGridViewImpuestos.AllowUserToDeleteRows = false;
            this.dataGridViewImpuestos.ReadOnly = true;
            this.dataGridViewImpuestos.RowHeadersVisible = false;
            this.dataGridViewImpuestos.MultiSelect = false;
            this.dataGridViewImpuestos.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewImpuestos.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewImpuestos.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridViewImpuestos_DataBindingComplete);
            this.dataGridViewImpuestos.CellClick += (s, e) => { if (e.RowIndex >= 0) seleccionar(e.RowIndex); };
            labelDescripcion.Text = "Descripción";
            labelDescripcion.Location = new Point(12, 228);
            labelDescripcion.AutoSize = true;
            this.textBoxDescripcion.Location = new Point(90, 225);
            this.textBoxDescripcion.Size = new Size(180, 20);
            this.textBoxDescripcion.MaxLength = 50;
            this.textBoxDescripcion.Click += (s, e) => lib.Teclado.mostrarAlfa(textBoxDescripcion);
            labelPorcentaje.Text = "Porcentaje";
            labelPorcentaje.Location = new Point(12, 258);
            labelPorcentaje.AutoSize = true;
            this.textBoxPorcentaje.Location = new Point(90, 255);
            this.textBoxPorcentaje.Size = new Size(80, 20);
            this.textBoxPorcentaje.KeyPress += (s, e) => extras.solo_numeros(s, e, textBoxPorcentaje.Text);
            this.textBoxPorcentaje.Click += (s, e) => lib.Teclado.mostrarNumerico(textBoxPorcentaje);
            this.checkBoxActivo.Text = "Activo";
            this.checkBoxActivo.Location = new Point(190, 255);
            this.checkBoxActivo.AutoSize = true;
            this.buttonNuevo.Text = "Nuevo";
            this.buttonNuevo.Location = new Point(290, 223);
            this.buttonNuevo.Size = new Size(85, 25);
            this.buttonNuevo.Click += (s, e) => nuevo();
            this.buttonGuardar.Location = new Point(290, 253);
            this.buttonGuardar.Size = new Size(85, 25);
            this.buttonGuardar.Click += new EventHandler(this.buttonGuardar_Click);
            this.buttonCerrar.Text = "Cerrar";
            this.buttonCerrar.Location = new Point(387, 253);
            this.buttonCerrar.Size = new Size(85, 25);
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.buttonCerrar;
            this.ClientSize = new Size(484, 290);
            this.Controls.AddRange(new Control[] { this.dataGridViewImpuestos, labelDescripcion, this.textBoxDescripcion,
                labelPorcentaje, this.textBoxPorcentaje, this.checkBoxActivo, this.buttonNuevo, this.buttonGuardar, this.buttonCerrar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Impuestos";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
