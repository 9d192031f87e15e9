/*
 * Maintains the department list. listar refills a sorted list box from modelo.listarTodos, agregar
 * inserts a new name after checking it is not already stored, and eliminar deletes the selected
 * one. Both actions return null on success or a message, which the click handlers show, and both
 * refresh the list on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;

namespace WelroRia
{
    /// <summary>
    /// Catalogo de departamentos: los lista, agrega y elimina. ALTA PRODUCTOS recarga su lista al
    /// cerrarse este dialogo.
    /// </summary>
    public class Departamentos : Form
    {
        private DepartamentosModelo modelo = new DepartamentosModelo();
        private TextBox textBoxDepartamento;
        private ListBox listBoxDepartamentos;
        private Button buttonAgregar;
        private Button buttonEliminar;
        private Button buttonCerrar;

        public Departamentos()
        {
            InitializeComponent();
            listar();
        }

        private void listar()
        {
            listBoxDepartamentos.Items.Clear();
            foreach (DataRow fila in modelo.listarTodos().Rows)
            {
                // The list box is Sorted, so names appear alphabetically whatever order the query
                // returns.
                listBoxDepartamentos.Items.Add(fila["departamento"].ToString());
            }
        }

        /// <summary>
        /// Agrega el departamento escrito; devuelve null si se agrego o el motivo si no.
        /// </summary>
        public string agregar()
        {
            // The name is trimmed and uppercased, so "  ventas " is checked and stored as
            // "VENTAS", matching the uppercase casing of the text box.
            string departamento = textBoxDepartamento.Text.Trim().ToUpper();
            if (departamento == "")
            {
                return "Escriba el nombre del departamento";
            }
            // The duplicate check runs before the insert, so an existing name is reported instead
            // of inserted again.
            if (modelo.buscar(departamento).Rows.Count > 0)
            {
                return "El departamento ya existe";
            }
            modelo.insertar(new List<string[]> { new string[] { "departamento", departamento } });
            textBoxDepartamento.Clear();
            listar();
            return null;
        }

        /// <summary>
        /// Elimina el departamento seleccionado si ningun producto lo usa; devuelve null si se
        /// elimino o el motivo si no.
        /// </summary>
        public string eliminar()
        {
            if (listBoxDepartamentos.SelectedItem == null)
            {
                return "Seleccione un departamento";
            }
            // The displayed name is the key passed to the model; a result of 0 is reported as the
            // department being in use by products.
            if (modelo.eliminar(listBoxDepartamentos.SelectedItem.ToString()) == 0)
            {
                return "El departamento tiene productos, no se puede eliminar";
            }
            listar();
            return null;
        }

        private void buttonAgregar_Click(object sender, EventArgs e)
        {
            string error = agregar();
            if (error != null)
            {
                MessageBox.Show(error, "INFO");
            }
            // Focus returns to the text box after success or error so the next name can be typed;
            // AcceptButton lets Enter trigger Agregar.
            textBoxDepartamento.Focus();
        }

        private void buttonEliminar_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when something is selected; with no selection, eliminar
            // is reached and returns its own message.
            if (listBoxDepartamentos.SelectedItem != null && MessageBox.Show("¿Eliminar el departamento "
                + listBoxDepartamentos.SelectedItem + "?", "Departamentos", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }
            string error = eliminar();
            if (error != null)
            {
                MessageBox.Show(error, "INFO");
            }
        }

        private void InitializeComponent()
        {
            this.textBoxDepartamento = new TextBox();
            this.listBoxDepartamentos = new ListBox();
            this.buttonAgregar = new Button();
            this.buttonEliminar = new Button();
            this.buttonCerrar = new Button();
            Label labelDepartamento = new Label();
            this.SuspendLayout();
            labelDepartamento.Text = "Departamento";
            labelDepartamento.Location = new Point(12, 15);
            labelDepartamento.AutoSize = true;
            this.textBoxDepartamento.Location = new Point(100, 12);
            this.textBoxDepartamento.Size = new Size(200, 20);
            this.textBoxDepartamento.MaxLength = 50;
            this.textBoxDepartamento.CharacterCasing = CharacterCasing.Upper;
            this.textBoxDepartamento.Click += (s, e) => lib.Teclado.mostrarAlfa(textBoxDepartamento);
            this.buttonAgregar.Text = "Agregar";
            this.buttonAgregar.Location = new Point(310, 10);
            this.buttonAgregar.Size = new Size(90, 25);
            this.buttonAgregar.Click += new EventHandler(this.buttonAgregar_Click);
            this.listBoxDepartamentos.Location = new Point(12, 45);
            this.listBoxDepartamentos.Size = new Size(288, 225);
            this.listBoxDepartamentos.Sorted = true;
            this.buttonEliminar.Text = "Eliminar";
            this.buttonEliminar.Location = new Point(310, 45);
            this.buttonEliminar.Size = new Size(90, 25);
            this.buttonEliminar.Click += new EventHandler(this.buttonEliminar_Click);
            this.buttonCerrar.Text = "Cerrar";
            this.buttonCerrar.Location = new Point(310, 245);
            this.buttonCerrar.Size = new Size(90, 25);
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.buttonAgregar;
            this.CancelButton = this.buttonCerrar;
            this.ClientSize = new Size(412, 282);
            this.Controls.AddRange(new Control[] { labelDepartamento, this.textBoxDepartamento, this.buttonAgregar,
                this.listBoxDepartamentos, this.buttonEliminar, this.buttonCerrar });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Departamentos";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
