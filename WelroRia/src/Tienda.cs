/*
 * Loads and saves the shop's name, address, phone and state through ParametrosTiendaModelo. The
 * state list comes from CatEstadosModelo. The constructor adds the state names to the combo in the
 * same order as the rows of estados, so combo index i always refers to estados.Rows[i], and
 * guardar relies on this to turn the selection back into pk_estado. pkTienda records whether a
 * shop row was loaded, which decides whether guardar inserts or updates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.lib;

namespace WelroRia
{
    /// <summary>
    /// Datos de la tienda en parametros_tienda: nombre, direccion con su estado (cat_estados) y telefono.
    /// </summary>
    public partial class Tienda : Form
    {
        private TextBox textBoxNombre;
        private TextBox textBoxDireccion;
        private TextBox textBoxTelefono;
        private ComboBox comboBoxEstado;
        private Label labelMensaje;
        private ParametrosTiendaModelo modelo = new ParametrosTiendaModelo();
        /// <summary>
        /// Its row order matches the combo items and must not be re-sorted separately from them.
        /// </summary>
        private DataTable estados;
        // Clave de la fila de la tienda; null si aun no existe.
        private string pkTienda;

        public Tienda()
        {
            InitializeComponent();
            estados = new CatEstadosModelo().listarTodos();
            foreach (DataRow r in estados.Rows) comboBoxEstado.Items.Add(r["nombre"].ToString());
            DataTable dt = modelo.listarTodos();
            // With no stored shop, the fields stay empty and pkTienda stays null, so the first
            // guardar inserts.
            if (dt.Rows.Count == 0) return;
            DataRow t = dt.Rows[0];
            pkTienda = t["PK_tienda"].ToString();
            textBoxNombre.Text = t["nombre"].ToString();
            textBoxDireccion.Text = t["direccion"].ToString();
            textBoxTelefono.Text = t["telefono"].ToString();
            // The keys are compared as strings. If no state matches, the combo stays unselected
            // and guardar leaves pk_estado out.
            for (int i = 0; i < estados.Rows.Count; i++)
                if (estados.Rows[i]["pk_estado"].ToString() == t["pk_estado"].ToString()) comboBoxEstado.SelectedIndex = i;
        }

        public bool guardar()
        {
            // Only the name is required; a name made of spaces alone also counts as empty.
            if (textBoxNombre.Text.Trim() == "")
            {
                labelMensaje.Text = "Escriba el nombre de la tienda";
                return false;
            }
            List<string[]> valores = new List<string[]>();
            valores.Add(new string[] { "nombre", textBoxNombre.Text.Trim() });
            valores.Add(new string[] { "direccion", textBoxDireccion.Text.Trim() });
            valores.Add(new string[] { "telefono", textBoxTelefono.Text.Trim() });
            // With no selection, pk_estado is not added to the values at all.
            if (comboBoxEstado.SelectedIndex >= 0)
                valores.Add(new string[] { "pk_estado", estados.Rows[comboBoxEstado.SelectedIndex]["pk_estado"].ToString() });
            // The first save inserts with the key "1" and stores that key, so a second click on
            // the same form updates instead of inserting again.
            if (pkTienda == null)
            {
                valores.Add(new string[] { "PK_tienda", "1" });
                modelo.insertar(valores);
                pkTienda = "1";
            }
            else
            {
                modelo.actualizar(pkTienda, valores);
            }
            return true;
        }

        /// <summary>
        /// Guardar sets DialogResult to OK only when guardar returns true, which closes the modal
        /// dialog. The Escape key triggers Cancelar through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            Herramientas2.agregar(this, new Label(), "Nombre", 12, 15, 80, 20);
            textBoxNombre = Herramientas2.agregar(this, new TextBox(), "", 95, 12, 300, 20);
            Herramientas2.agregar(this, new Label(), "Dirección", 12, 45, 80, 20);
            textBoxDireccion = Herramientas2.agregar(this, new TextBox(), "", 95, 42, 300, 20);
            Herramientas2.agregar(this, new Label(), "Estado", 12, 75, 80, 20);
            comboBoxEstado = Herramientas2.agregar(this, new ComboBox(), "", 95, 72, 200, 21);
            comboBoxEstado.DropDownStyle = ComboBoxStyle.DropDownList;
            Herramientas2.agregar(this, new Label(), "Teléfono", 12, 105, 80, 20);
            textBoxTelefono = Herramientas2.agregar(this, new TextBox(), "", 95, 102, 150, 20);
            Herramientas2.agregar(this, new Button(), "Guardar", 215, 135, 85, 28).Click += (s, e) => { if (guardar()) this.DialogResult = DialogResult.OK; };
            Button cancelar = Herramientas2.agregar(this, new Button(), "Cancelar", 310, 135, 85, 28);
            cancelar.DialogResult = DialogResult.Cancel;
            labelMensaje = Herramientas2.agregar(this, new Label(), "", 12, 170, 385, 20);
            labelMensaje.ForeColor = Color.Red;
            this.CancelButton = cancelar;
            this.ClientSize = new Size(410, 195);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Datos de la tienda";
            this.ResumeLayout(false);
        }
    }
}
