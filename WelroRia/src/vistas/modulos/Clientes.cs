/*
 * Lists the customers and their balances in a grid that is filtered by name as the search box
 * changes, and keeps the edit fields in step with the selected row. clienteid is the shared state.
 * seleccionar sets it from SelectionChanged and after a save or delete; guardar inserts when it is
 * 0 and updates otherwise; the payment, statement, portfolio and delete actions read it. Save,
 * delete and the payment dialogs reload the whole table and then reselect the client by id,
 * because rebinding the grid can move the selection. The static helpers build the labelled boxes,
 * buttons and read-only grids used here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.vistas.modales;

namespace WelroRia.vistas.modulos
{
    /// <summary>
    /// Clientes: alta, edicion y baja, con el adeudo de cada uno; desde aqui se abonan sus tickets
    /// de credito, se ven los abonos del dia, el estado de cuenta y la cartera.
    /// </summary>
    public class Clientes : Form
    {
        private TextBox textBoxBuscar, textBoxNombre, textBoxRfc, textBoxDireccion, textBoxTelefono, textBoxEmail, textBoxLimite;
        private DataGridView dataGridViewClientes;
        private Label labelSaldo;
        private DataTable tabla;
        /// <summary>
        /// The client loaded in the fields. 0 means none, and guardar then treats the fields as a
        /// new client.
        /// </summary>
        private int clienteid;
        ClientesModelo modelo = new ClientesModelo();

        public Clientes()
        {
            // This must run first, because consultar_clientes binds the grid and reads the search
            // box.
            InitializeComponent();
            consultar_clientes();
        }

        /// <summary>Vuelve a leer los clientes con su adeudo (adeudoCliente) y aplica el filtro.</summary>
        public void consultar_clientes()
        {
            tabla = modelo.listarTodos();
            // A fresh table comes back on every reload, so the balance column is added each time,
            // filled by one consultarSaldo call per client.
            tabla.Columns.Add("saldo", typeof(decimal));
            foreach (DataRow r in tabla.Rows)
            {
                // Adding 0.00m gives the result at least two decimal places, so 5 shows as 5.00.
                r["saldo"] = Convert.ToDecimal(modelo.consultarSaldo(Convert.ToInt32(r["clienteid"]))) + 0.00m;
            }
            // Rebinding can raise SelectionChanged, which loads the new current row into the
            // fields. The filter is applied again afterwards.
            dataGridViewClientes.DataSource = tabla;
            filtrar();
        }

        private void filtrar()
        {
            // Quotes are doubled and [ ] * % are removed because RowFilter treats them as string
            // delimiter, escape and wildcard characters. For example, O'Brien becomes nombre LIKE
            // '%O''Brien%', and an empty box clears the filter.
            string t = textBoxBuscar.Text.Replace("'", "''").Replace("[", "").Replace("]", "").Replace("*", "").Replace("%", "");
            tabla.DefaultView.RowFilter = t == "" ? "" : "nombre LIKE '%" + t + "%'";
        }

        /// <summary>Carga en los campos el cliente elegido y lo resalta en la lista (0 deja los campos vacios para uno nuevo).</summary>
        public void seleccionar(int id)
        {
            // A client hidden by the filter is not among the grid rows, so it still loads into the
            // fields with no row highlighted.
            DataGridViewRow fila = dataGridViewClientes.Rows.Cast<DataGridViewRow>().FirstOrDefault(f => Convert.ToInt32(f.Cells["clienteid"].Value) == id);
            // Moving CurrentCell can raise SelectionChanged, which calls back here with the same
            // id. The CurrentRow check keeps that nested call from moving it again.
            if (fila == null) dataGridViewClientes.ClearSelection();
            else if (fila != dataGridViewClientes.CurrentRow) dataGridViewClientes.CurrentCell = fila.Cells["nombre"];
            // clienteid is cleared first and set only when buscar finds the row. An id of 0, or
            // one no longer stored, leaves the fields empty, and the next save inserts.
            clienteid = 0;
            DataTable dt = id == 0 ? null : modelo.buscar(id.ToString());
            DataRow r = dt != null && dt.Rows.Count > 0 ? dt.Rows[0] : null;
            if (r != null) clienteid = id;
            textBoxNombre.Text = r == null ? "" : r["nombre"].ToString();
            textBoxRfc.Text = r == null ? "" : r["rfc"].ToString();
            textBoxDireccion.Text = r == null ? "" : r["direccion"].ToString();
            textBoxTelefono.Text = r == null ? "" : r["telefono"].ToString();
            textBoxEmail.Text = r == null ? "" : r["email"].ToString();
            // A stored limit is shown with two decimals and a point, so 1500 shows as 1500.00,
            // which numero can read back.
            textBoxLimite.Text = r == null ? "0" : Convert.ToDecimal(r["limite_credito"]).ToString("0.00", CultureInfo.InvariantCulture);
            labelSaldo.Text = "Adeudo: " + (r == null ? "0.00" : modelo.consultarSaldo(id).ToString("0.00", CultureInfo.InvariantCulture));
        }

        /// <summary>Da de alta o actualiza el cliente de los campos; "" si se guardo, si no el motivo.</summary>
        public string guardar()
        {
            if (textBoxNombre.Text.Trim() == "") return "Escriba el nombre del cliente";
            // numero gives 0 for a blank box and -1 for unreadable text, so unreadable and
            // negative limits both stop here. For example, 1,500.50 is read as 1500.50.
            decimal limite = numero(textBoxLimite.Text);
            if (limite < 0) return "El límite de crédito no es válido";
            // The limit is written with the invariant culture, so it always carries a decimal
            // point.
            List<string[]> datos = new List<string[]> {
                new string[] { "nombre", textBoxNombre.Text.Trim() }, new string[] { "rfc", textBoxRfc.Text.Trim().ToUpper() },
                new string[] { "direccion", textBoxDireccion.Text.Trim() }, new string[] { "telefono", textBoxTelefono.Text.Trim() },
                new string[] { "email", textBoxEmail.Text.Trim() }, new string[] { "limite_credito", limite.ToString(CultureInfo.InvariantCulture) } };
            int id = clienteid;
            // insertar's result is taken as the new id. A value of 0 or less is reported as a
            // failure just below.
            if (id == 0) id = (int)modelo.insertar(datos);
            else if (modelo.actualizar(id.ToString(), datos) < 1) return "No se pudo guardar el cliente";
            if (id <= 0) return "No se pudo guardar el cliente";
            consultar_clientes();
            // Reloading and then selecting by id shows the values as now stored and highlights the
            // saved row.
            seleccionar(id);
            return "";
        }

        /// <summary>Borra el cliente elegido. "" si se borro, si no el motivo.</summary>
        public string eliminar()
        {
            if (clienteid == 0) return "Elija un cliente";
            // Only a result of exactly 1 counts as deleted.
            if (modelo.eliminarCliente(clienteid) != 1) return "No se pudo eliminar el cliente";
            consultar_clientes();
            // seleccionar(0) empties the fields, leaving the form ready for a new client.
            seleccionar(0);
            return "";
        }

        /// <summary>Importe escrito por el usuario (punto decimal); -1 si no es un numero.</summary>
        internal static decimal numero(string texto)
        {
            decimal n;
            if (texto.Trim() == "") return 0;
            // Only the invariant format is read: a point for decimals and commas for thousands. A
            // blank or whitespace-only entry counts as 0.
            return decimal.TryParse(texto.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out n) ? n : -1;
        }

        internal static TextBox caja(Control padre, string texto, int x, int y, int ancho)
        {
            // The label sits 3 px lower to line up with the box text. The box starts 100 px to its
            // right to leave room for the label.
            padre.Controls.Add(new Label { Text = texto, Location = new Point(x, y + 3), AutoSize = true });
            TextBox t = new TextBox { Location = new Point(x + 100, y), Size = new Size(ancho, 20) };
            padre.Controls.Add(t);
            return t;
        }

        internal static Button boton(Control padre, string texto, int x, int y, EventHandler clic)
        {
            Button b = new Button { Text = texto, Location = new Point(x, y), Size = new Size(135, 30) };
            b.Click += clic;
            padre.Controls.Add(b);
            return b;
        }

        internal static DataGridView rejilla()
        {
            return new DataGridView { ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, RowHeadersVisible = false };
        }

        private void mostrar(string mensaje, string exito)
        {
            // An empty message is how guardar and eliminar signal success, shown with the success
            // text and an information icon. Any other text is shown as a warning.
            MessageBox.Show(mensaje == "" ? exito : mensaje, "Clientes", MessageBoxButtons.OK, mensaje == "" ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
        }

        private bool elegido()
        {
            if (clienteid == 0) MessageBox.Show("Elija un cliente", "Clientes");
            return clienteid != 0;
        }

        private void dataGridViewClientes_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid is empty or has no current row, and then nothing is
            // loaded.
            if (dataGridViewClientes.CurrentRow != null && dataGridViewClientes.CurrentRow.Index >= 0)
                seleccionar(Convert.ToInt32(dataGridViewClientes.CurrentRow.Cells["clienteid"].Value));
        }

        private void abonar_Click(object sender, EventArgs e)
        {
            if (!elegido()) return;
            using (AbonoClienteForm f = new AbonoClienteForm(clienteid, textBoxNombre.Text)) f.ShowDialog(this);
            // The id is kept before reloading because rebinding the grid can move the selection
            // and change clienteid. Reselecting it shows the balance after the dialog.
            int id = clienteid;
            consultar_clientes();
            seleccionar(id);
        }

        private void abonosDia_Click(object sender, EventArgs e)
        {
            using (AbonosDelDiaForm f = new AbonosDelDiaForm()) f.ShowDialog(this);
            // Reloads the same way after the dialog closes, keeping the selected client.
            int id = clienteid;
            consultar_clientes();
            seleccionar(id);
        }

        private void estadoCuenta_Click(object sender, EventArgs e)
        {
            if (!elegido()) return;
            using (EstadoCuentaForm f = new EstadoCuentaForm(clienteid, textBoxNombre.Text)) f.ShowDialog(this);
        }

        private void cartera_Click(object sender, EventArgs e)
        {
            // This action does not ask for a selected client, so clienteid may be 0 here.
            using (CarteraForm f = new CarteraForm(clienteid)) f.ShowDialog(this);
        }

        private void eliminar_Click(object sender, EventArgs e)
        {
            // elegido is tested first, so the confirmation appears only when a client is selected.
            if (elegido() && MessageBox.Show("¿Eliminar el cliente " + textBoxNombre.Text + "?", "Clientes", MessageBoxButtons.YesNo) == DialogResult.Yes)
                mostrar(eliminar(), "Cliente eliminado");
        }

        /// <summary>
        /// The grid is added first and the top panel last. WinForms docks the last added control
        /// first, so the search bar spans the full width, the edit panel takes the right side below
        /// it and the grid fills the rest. Nuevo clears the selection before seleccionar(0) so no
        /// row stays highlighted.
        /// </summary>
        private void InitializeComponent()
        {
            Panel arriba = new Panel { Dock = DockStyle.Top, Height = 40 };
            Panel derecha = new Panel { Dock = DockStyle.Right, Width = 330 };
            this.dataGridViewClientes = rejilla();
            this.dataGridViewClientes.Dock = DockStyle.Fill;
            this.dataGridViewClientes.SelectionChanged += new EventHandler(this.dataGridViewClientes_SelectionChanged);
            this.textBoxBuscar = caja(arriba, "Buscar cliente", 10, 10, 300);
            this.textBoxBuscar.TextChanged += (s, e) => filtrar();
            this.textBoxNombre = caja(derecha, "Nombre", 10, 10, 210);
            this.textBoxRfc = caja(derecha, "RFC", 10, 40, 210);
            this.textBoxDireccion = caja(derecha, "Dirección", 10, 70, 210);
            this.textBoxTelefono = caja(derecha, "Teléfono", 10, 100, 210);
            this.textBoxEmail = caja(derecha, "Email", 10, 130, 210);
            this.textBoxLimite = caja(derecha, "Límite de crédito", 10, 160, 100);
            this.labelSaldo = new Label { Location = new Point(10, 192), AutoSize = true, Text = "Adeudo: 0.00" };
            derecha.Controls.Add(this.labelSaldo);
            boton(derecha, "Nuevo", 10, 220, (s, e) => { dataGridViewClientes.ClearSelection(); seleccionar(0); textBoxNombre.Focus(); });
            boton(derecha, "Guardar", 150, 220, (s, e) => mostrar(guardar(), "Cliente guardado"));
            boton(derecha, "Eliminar", 10, 255, new EventHandler(this.eliminar_Click));
            boton(derecha, "Abonar", 10, 310, new EventHandler(this.abonar_Click));
            boton(derecha, "Abonos del día", 150, 310, new EventHandler(this.abonosDia_Click));
            boton(derecha, "Estado de cuenta", 10, 345, new EventHandler(this.estadoCuenta_Click));
            boton(derecha, "Cartera", 150, 345, new EventHandler(this.cartera_Click));
            this.Controls.Add(this.dataGridViewClientes);
            this.Controls.Add(derecha);
            this.Controls.Add(arriba);
            this.ClientSize = new Size(900, 500);
            this.ForeColor = SystemColors.ControlText;
            this.Text = "Clientes";
        }
    }
}
