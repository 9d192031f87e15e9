/*
 * Lists the current user's sale tickets for a chosen date, or finds one by number, and shows the
 * selected ticket's header and product lines. It reprints, cancels or takes back products on the
 * shown ticket. mostrar sets ticket, ventaActual and dtProductos. Each action first checks ticket
 * for null. After a cancel or a return, refrescar reloads the list and shows the same ticket
 * again. The public actions return null on success or else a message, and the handlers pass that
 * to ejecutar.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Tickets del cajero por dia o por numero, con su detalle; reimprime, cancela (devolviendo
    /// antes los abonos de un ticket a credito) y devuelve productos.
    /// </summary>
    public class TicketsCajaForm : Form
    {
        private DateTimePicker dateTimePickerFecha;
        private TextBox textBoxNoTicket, textBoxCantidad;
        private DataGridView dataGridViewTickets, dataGridViewProductos;
        private Label labelDetalle;
        private ClaseVentas claseVentas = new ClaseVentas();
        private DataTable dtTickets, dtProductos;
        /// <summary>
        /// Header row of the shown ticket; null when none is shown or the number was not found.
        /// </summary>
        private DataRow ticket;

        /// <summary>Numero del ticket mostrado, o null.</summary>
        public string ventaActual { get; private set; }

        public TicketsCajaForm()
        {
            InitializeComponent();
            listar();
        }

        /// <summary>Tickets del cajero en la fecha elegida: ventaid, Art, Hora, total, estatus, factura.</summary>
        public DataTable listar()
        {
            // The date picker's ValueChanged also calls this, so picking a date lists that day
            // again.
            return ponerTickets(claseVentas.consultarTickets(Principal.usuario, dateTimePickerFecha.Value.ToString("yyyy-MM-dd")));
        }

        /// <summary>El ticket del numero escrito, que ademas se muestra.</summary>
        public DataTable buscar()
        {
            // A search replaces the day's list with only its result.
            ponerTickets(claseVentas.consultarTicket(textBoxNoTicket.Text.Trim()));
            // With no match, mostrar still gets the typed number, so the detail reads "No existe
            // el ticket".
            mostrar(dtTickets.Rows.Count > 0 ? dtTickets.Rows[0]["ventaid"].ToString() : textBoxNoTicket.Text.Trim());
            return dtTickets;
        }

        private DataTable ponerTickets(DataTable dt)
        {
            // Renames the third column by position, so both queries must return the time there.
            dt.Columns[2].ColumnName = "Hora";
            dtTickets = dt;
            dataGridViewTickets.DataSource = dt;
            return dt;
        }

        /// <summary>Detalle del ticket: cliente, pagos, cajero, estado, facturado, y sus lineas.</summary>
        public DataRow mostrar(string noVenta)
        {
            DataTable dt = claseVentas.mostrarTicket(noVenta);
            ticket = dt.Rows.Count > 0 ? dt.Rows[0] : null;
            // ventaActual becomes null when no header row exists, so the actions refuse until a
            // real ticket is shown.
            ventaActual = ticket == null ? null : noVenta;
            dtProductos = claseVentas.productosTicket(noVenta);
            // ToTable keeps row order, so a row's index in this four-column copy equals its index
            // in dtProductos, which the Devolver button relies on.
            dataGridViewProductos.DataSource = new DataView(dtProductos).ToTable(false, "descripcion", "productoid", "cantidad", "precio");
            // credito 1 shows CRÉDITO, estatus 0 shows ACTIVO and factura 1 shows Sí.
            labelDetalle.Text = ticket == null ? "No existe el ticket " + noVenta : string.Format(CultureInfo.InvariantCulture,
                "Ticket {0}   {1}   Cajero: {2}\nCliente: {3}   {4}\nTotal: {5:0.00}   Efectivo: {6:0.00}   Tarjeta: {7:0.00}   Vales: {8:0.00}\n{9}   Facturado: {10}",
                noVenta, ticket["fecha"], ticket["cajero"], ticket["cliente"], Convert.ToInt32(ticket["credito"]) == 1 ? "CRÉDITO" : "CONTADO",
                Convert.ToDouble(ticket["total"]), Convert.ToDouble(ticket["cantidad_efectivo"]), Convert.ToDouble(ticket["cantidad_tarjeta"]),
                Convert.ToDouble(ticket["cantidad_vales"]), Convert.ToInt32(ticket["estatus"]) == 0 ? "ACTIVO" : "CANCELADO",
                Convert.ToInt32(ticket["factura"]) == 1 ? "Sí" : "No");
            return ticket;
        }

        public string reimprimir()
        {
            if (ticket == null) return "Elija un ticket";
            try
            {
                // A printing exception becomes the returned message.
                new Ticket_Modelo().imprimirVenta(Convert.ToInt32(ventaActual), true);
            }
            catch (Exception ex)
            {
                return "No se pudo imprimir el ticket: " + ex.Message;
            }
            return null;
        }

        /// <summary>
        /// Cancela el ticket mostrado; en uno a credito primero devuelve lo que cada abono activo
        /// aplico a este ticket. Devuelve null si se cancelo.
        /// </summary>
        public string cancelar()
        {
            if (ticket == null) return "Elija un ticket";
            int venta = Convert.ToInt32(ventaActual);
            // Only an active credit ticket has its payments returned first; a cancelled or cash
            // ticket goes straight to eliminarVenta.
            if (Convert.ToInt32(ticket["estatus"]) == 0 && Convert.ToInt32(ticket["credito"]) == 1)
            {
                AbonosModelo abonos = new AbonosModelo();
                foreach (DataRow a in abonos.porNoVenta(venta).Rows)
                {
                    int abonoid = Convert.ToInt32(a["abonoid"]);
                    // parte is the amount of this abono applied to this ticket, and only that
                    // amount is returned.
                    double parte = abonos.totalEnVenta(abonoid, venta);
                    // Skips cancelled abonos and those with nothing applied here. The first return
                    // that does not give 1 stops before the ticket is cancelled, and the returns
                    // already made stay in place.
                    if (Convert.ToInt32(a["estatus"]) == 0 && parte > 0 && abonos.cancelarAbonoDeVenta(abonoid, venta, parte, Principal.usuario) != 1)
                        return "No se pudo devolver el abono " + abonoid + " del ticket " + venta;
                }
            }
            // 1 means cancelled, 2 means it already was, and any other value is reported as not
            // cancelled.
            int resultado = claseVentas.eliminarVenta(ventaActual, Principal.usuario);
            // Refreshes whatever the result, so both grids match the stored state.
            refrescar();
            if (resultado == 1) return null;
            return resultado == 2 ? "El ticket " + venta + " ya estaba cancelado" : "No se pudo cancelar el ticket " + venta;
        }

        /// <summary>Devuelve cantidad de la linea fila del ticket mostrado; null si se devolvio.</summary>
        public string devolver(int fila, double cantidad)
        {
            // fila is an index into dtProductos.
            if (ticket == null || fila < 0 || fila >= dtProductos.Rows.Count) return "Elija el producto a devolver";
            if (Convert.ToInt32(ticket["estatus"]) != 0) return "El ticket está cancelado";
            DataRow p = dtProductos.Rows[fila];
            string codigo = p["productoid"].ToString();
            double existente = Convert.ToDouble(p["cantidad"]);
            // A line with cantidad 3 accepts anything above 0 up to 3; 0 or 4 are refused.
            if (cantidad <= 0 || cantidad > existente) return "Solo se pueden devolver hasta " + existente + " de " + codigo;
            // Fractions such as 1.5 are refused only for products that se_vende_por_pieza reports;
            // whole amounts skip the lookup.
            if (cantidad != Math.Floor(cantidad) && new ConsultasSQL(Principal.string_conector).se_vende_por_pieza(codigo))
                return "El producto se vende por pieza, no se permite fracción";
            // Sends the line's price and its full quantity along with the amount to return.
            int resultado = claseVentas.devolverProducto(ventaActual, Principal.usuario, codigo, Convert.ToDouble(p["precio"]), existente, cantidad);
            refrescar();
            return resultado == 1 ? null : "No se pudo devolver el producto " + codigo;
        }

        private void refrescar()
        {
            // Keeps the number before listar, then shows that ticket again so its detail reflects
            // the change.
            string venta = ventaActual;
            listar();
            mostrar(venta);
        }

        private void ejecutar(string error, string hecho)
        {
            // A null error shows the success text instead.
            MessageBox.Show(this, error ?? hecho, "Tickets");
        }

        /// <summary>
        /// The Devolver button reads the quantity with the invariant culture; unparsable text
        /// becomes 0, which devolver refuses. Cancel asks for confirmation only when a ticket is
        /// shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePickerFecha = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(10, 10), Size = new Size(120, 20) };
            this.dateTimePickerFecha.ValueChanged += (s, e) => listar();
            this.textBoxNoTicket = new TextBox { Location = new Point(210, 10), Size = new Size(90, 20) };
            this.textBoxNoTicket.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; buscar(); } };
            Button buttonBuscar = new Button { Text = "Buscar", Location = new Point(305, 8), Size = new Size(70, 24) };
            buttonBuscar.Click += (s, e) => buscar();
            this.dataGridViewTickets = new DataGridView { Location = new Point(10, 40), Size = new Size(365, 400) };
            this.dataGridViewProductos = new DataGridView { Location = new Point(385, 110), Size = new Size(445, 290) };
            foreach (DataGridView g in new DataGridView[] { this.dataGridViewTickets, this.dataGridViewProductos })
            {
                g.ReadOnly = true;
                g.AllowUserToAddRows = false;
                g.RowHeadersVisible = false;
                g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                g.MultiSelect = false;
                g.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            this.dataGridViewTickets.CellClick += (s, e) => { if (e.RowIndex >= 0) mostrar(dataGridViewTickets.Rows[e.RowIndex].Cells["ventaid"].Value.ToString()); };
            this.labelDetalle = new Label { Location = new Point(385, 40), Size = new Size(445, 65), Text = "Elija un ticket" };
            this.textBoxCantidad = new TextBox { Location = new Point(385, 412), Size = new Size(60, 20), Text = "1" };
            Button buttonDevolver = new Button { Text = "Devolver", Location = new Point(450, 410), Size = new Size(85, 26) };
            buttonDevolver.Click += (s, e) =>
            {
                double cantidad;
                double.TryParse(textBoxCantidad.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out cantidad);
                if (dataGridViewProductos.CurrentRow == null) return;
                DataRow fila = ((DataRowView)dataGridViewProductos.CurrentRow.DataBoundItem).Row;
                ejecutar(devolver(fila.Table.Rows.IndexOf(fila), cantidad), "Producto devuelto");
            };
            Button buttonReimprimir = new Button { Text = "Reimprimir", Location = new Point(555, 410), Size = new Size(85, 26) };
            buttonReimprimir.Click += (s, e) => ejecutar(reimprimir(), "Ticket reimpreso");
            Button buttonCancelar = new Button { Text = "Cancelar ticket", Location = new Point(645, 410), Size = new Size(100, 26) };
            buttonCancelar.Click += (s, e) =>
            {
                if (ticket != null && MessageBox.Show(this, "¿Cancelar el ticket " + ventaActual + "?", "Tickets", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    ejecutar(cancelar(), "Ticket cancelado");
            };
            Button buttonCerrar = new Button { Text = "Cerrar", Location = new Point(750, 410), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { this.dateTimePickerFecha, new Label { Text = "Ticket", Location = new Point(160, 13), AutoSize = true },
                this.textBoxNoTicket, buttonBuscar, this.dataGridViewTickets, this.labelDetalle, this.dataGridViewProductos, this.textBoxCantidad,
                buttonDevolver, buttonReimprimir, buttonCancelar, buttonCerrar });
            this.CancelButton = buttonCerrar;
            this.ClientSize = new Size(840, 450);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Tickets";
        }
    }
}
