/*
 * Point-of-sale screen: items enter the grid by typed code, by the search dialogs, by weighing or
 * through the top-up dialog. They are repriced by quantity, and the sale is then charged, parked
 * or restored. The grid is the sale's only state. Hidden columns carry discount, pieces, tare,
 * unit and stock data, each row's Tag holds its last accepted quantity, and servicios maps top-up
 * rows to their provider data. Every change goes through agregarLinea, agregarRecarga,
 * cambiarCantidad or quitarLinea, which refresh the total. A moved server date blocks selling
 * until the form is built again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using FuncGen;
using WelroRia.lib;
using WelroRia.modelos;
using WelroRia.vistas.modales;

namespace WelroRia
{
    /// <summary>
    /// La caja: agrega productos por codigo, busqueda o bascula, cobra, guarda la venta en el turno
    /// abierto del cajero e imprime el ticket.
    /// </summary>
    public partial class Caja : Form
    {
        private TextBox textBoxCodigo;
        private ComboBox comboBoxBascula;
        private DataGridView dataGridViewVenta;
        private Label labelTotal;
        private Button buttonRecargas;
        private ProductosModelo productos = new ProductosModelo();
        private Ventas_Modelo ventas = new Ventas_Modelo();
        private VentasPendientesModelo pendientes = new VentasPendientesModelo();
        private const string FECHA_MOVIDA = "La fecha del sistema cambió. Inicie de nuevo el programa para poder vender.";
        /// <summary>
        /// Set only in comprobarTurno and never cleared, so the block lasts as long as this form
        /// does.
        /// </summary>
        private bool bloqueada;
        /// <summary>
        /// True while code writes grid cells, so dataGridViewVenta_CellValueChanged ignores those
        /// writes instead of repricing them again.
        /// </summary>
        private bool ajustando;
        /// <summary>
        /// Shared by all Caja instances: 1 while a background thread is sending tickets for
        /// invoicing, 0 otherwise.
        /// </summary>
        private static int enviandoFacturas;
        /// <summary>
        /// Result of comprobarTurno taken in the constructor and shown when the form loads.
        /// </summary>
        private string mensajeTurno;
        /// <summary>
        /// Provider data of each top-up line, keyed by the grid row object itself; lineas copies it
        /// into the servicio column, and limpiar clears it together with the grid.
        /// </summary>
        private Dictionary<DataGridViewRow, List<string[]>> servicios = new Dictionary<DataGridViewRow, List<string[]>>();

        /// <summary>Numero de la ultima venta guardada.</summary>
        public int ultimaVenta { get; private set; }

        public Caja()
        {
            InitializeComponent();
            mensajeTurno = comprobarTurno();
            ConfigJsonModelo config = new ConfigJsonModelo();
            // Each scale of each configured model becomes one entry in the selector, shown by its
            // Nombre.
            if (config.jsonObject != null && config.jsonObject.listBasculas != null)
                foreach (Basculas modelo in config.jsonObject.listBasculas)
                    foreach (ItemBascula bascula in modelo.listItem) comboBoxBascula.Items.Add(bascula);
            comboBoxBascula.DisplayMember = "Nombre";
            if (comboBoxBascula.Items.Count > 0) comboBoxBascula.SelectedIndex = 0;
            else comboBoxBascula.Visible = false;
        }

        /// <summary>
        /// Abre el turno del cajero. Si la fecha del servidor se movio la caja queda bloqueada hasta
        /// que se inicie de nuevo el programa. Devuelve null si se puede vender.
        /// </summary>
        public string comprobarTurno()
        {
            // The server date is checked only until a change is found; after that the block
            // message is returned without asking again.
            if (!bloqueada && new ParametrosModelo().movieronFechaServidor()) bloqueada = true;
            if (bloqueada) return FECHA_MOVIDA;
            // crearCorte is called in the constructor and again before every charge; a false
            // result stops the charge with this message.
            return ventas.crearCorte(Principal.usuario) ? null : "No se pudo abrir el turno de caja de " + Principal.usuario;
        }

        /// <summary>
        /// Agrega el producto del codigo escrito con cantidad 1; si se vende a granel lo pesa en la
        /// bascula elegida (sin bascula configurada entra con 1 y la cantidad se corrige en la tabla).
        /// </summary>
        public string agregarCodigo()
        {
            string codigo = textBoxCodigo.Text.Trim();
            if (codigo == "") return null;
            if (bloqueada) return FECHA_MOVIDA;
            // The top-up code, in any letter case, opens the top-up dialog instead of looking up a
            // product.
            if (string.Equals(codigo, Principal.CODIGO_RECARGAS, StringComparison.OrdinalIgnoreCase)) return abrirRecargas();
            // Weighing is offered only when a scale is configured and the product row has
            // se_vende_por 1.
            if (comboBoxBascula.Items.Count > 0 && productos.buscarCodigo(codigo).Select("se_vende_por=1").Length > 0)
            {
                ItemBascula bascula = (ItemBascula)comboBoxBascula.SelectedItem;
                using (MonitorPesajeForm pesaje = new MonitorPesajeForm(bascula.Puerto))
                {
                    bool pesado = pesaje.ShowDialog(this) == DialogResult.OK;
                    // The monitor's UDP listener is closed here whichever way the dialog ended,
                    // before the form is disposed.
                    if (pesaje.udpServer != null) pesaje.udpServer.Close();
                    // A cancelled weighing adds nothing and returns no message.
                    return pesado ? agregarPesado(codigo, pesaje.cantidad, pesaje.pesoTara, pesaje.piezas) : null;
                }
            }
            return agregarLinea(codigo, 1, 0, 0);
        }

        /// <summary>
        /// Linea de un producto pesado con lo que devuelve la bascula: peso neto, tara total y
        /// piezas; la tara y las piezas solo se guardan con PESAJE_AVANZADO.
        /// </summary>
        public string agregarPesado(string codigo, double peso, double tara, double piezas)
        {
            // With PESAJE_AVANZADO at 0, a weighing of 1.25 with a tare of 0.05 and 3 pieces is
            // stored as 1.25 with tare and pieces both 0.
            bool avanzado = Principal.PESAJE_AVANZADO != 0;
            return agregarLinea(codigo, peso, avanzado ? tara : 0, avanzado ? piezas : 0);
        }

        /// <summary>
        /// Agrega una linea (o suma a la del mismo producto por pieza) con el precio que le toca por
        /// cantidad. Devuelve null si entro, o el motivo por el que no.
        /// </summary>
        public string agregarLinea(string codigo, double cantidad, double tara, double piezas)
        {
            if (bloqueada) return FECHA_MOVIDA;
            DataTable dt = productos.buscarCodigo(codigo);
            if (dt.Rows.Count == 0) return "No existe el producto " + codigo;
            DataRow p = dt.Rows[0];
            // Only estatus 1 can be sold; any other value is reported as deleted.
            if (Convert.ToInt32(p["estatus"]) != 1) return "El producto " + codigo + " está borrado";
            bool granel = Convert.ToInt32(p["se_vende_por"]) == 1;
            // A piece product already in the sale is merged into its line: a second scan adds to
            // that line's Tag, so two scans of one piece give one line of 2. A bulk product gets a
            // new line for each weighing.
            if (!granel)
                foreach (DataGridViewRow fila in dataGridViewVenta.Rows)
                    if (string.Equals(fila.Cells["codigo"].Value.ToString(), codigo, StringComparison.OrdinalIgnoreCase))
                        return cambiarCantidad(fila.Index, (double)fila.Tag + cantidad);
            // Passing -1 excludes no row, so every existing line with this code counts against the
            // stock.
            string error = validarCantidad(codigo, cantidad, granel, Convert.ToInt32(p["utiliza_inventario"]), Convert.ToDouble(p["existencia"]), -1);
            if (error != null) return error;
            double[] precio = precioPorCantidad(codigo, cantidad);
            // Keeps the cell-change handler from acting on the values written by Rows.Add.
            ajustando = true;
            // Values follow the column order set in InitializeComponent; importe is quantity times
            // price rounded to cents, so 1.337 × 24.90 gives 33.29.
            int i = dataGridViewVenta.Rows.Add(codigo, p["descripcion"], cantidad, precio[0], Math.Round(cantidad * precio[0], 2), precio[1],
                piezas, tara, p["tipo_unidad"], granel ? 1 : 0, p["utiliza_inventario"], p["existencia"]);
            // Tag holds the quantity as a double: cambiarCantidad restores it after an invalid
            // edit, and validarCantidad and lineas read it.
            dataGridViewVenta.Rows[i].Tag = cantidad;
            ajustando = false;
            actualizarTotal();
            return null;
        }

        /// <summary>
        /// Cambia la cantidad de una linea y le vuelve a poner precio; si no es valida la linea se
        /// queda como estaba y se devuelve el motivo.
        /// </summary>
        public string cambiarCantidad(int fila, double cantidad)
        {
            DataGridViewRow r = dataGridViewVenta.Rows[fila];
            string codigo = r.Cells["codigo"].Value.ToString();
            // The row being changed is passed as the exception, so its old quantity is replaced
            // rather than added when stock is checked.
            string error = validarCantidad(codigo, cantidad, Convert.ToInt32(r.Cells["granel"].Value) == 1,
                Convert.ToInt32(r.Cells["inventario"].Value), Convert.ToDouble(r.Cells["existencia"].Value), fila);
            ajustando = true;
            if (error != null)
            {
                // An invalid value is undone by writing back Tag, the last accepted quantity.
                r.Cells["cantidad"].Value = r.Tag;
            }
            else
            {
                // The price is looked up again because the new quantity may reach or leave a
                // wholesale level.
                double[] precio = precioPorCantidad(codigo, cantidad);
                r.Cells["cantidad"].Value = cantidad;
                r.Cells["precio"].Value = precio[0];
                r.Cells["importe"].Value = Math.Round(cantidad * precio[0], 2);
                r.Cells["descuento"].Value = precio[1];
                r.Tag = cantidad;
            }
            ajustando = false;
            actualizarTotal();
            return error;
        }

        /// <summary>
        /// Linea de CODIGO_RECARGAS al importe de la recarga o pago que compro el dialogo; sus datos
        /// del proveedor se guardan con la venta. Sin compra no agrega nada.
        /// </summary>
        public string agregarRecarga(RecargasForm recarga)
        {
            if (bloqueada) return FECHA_MOVIDA;
            if (recarga.datosServicio == null) return "No se realizó la recarga o el pago";
            ajustando = true;
            // Fixed quantity 1 at the paid amount, with zeros for discount, pieces, tare, bulk,
            // inventory and stock. The unit comes from the product row of CODIGO_RECARGAS, which
            // must exist, or Rows[0] throws.
            int i = dataGridViewVenta.Rows.Add(Principal.CODIGO_RECARGAS, recarga.descripcion, 1, recarga.importe, recarga.importe, 0, 0, 0,
                productos.buscarCodigo(Principal.CODIGO_RECARGAS).Rows[0]["tipo_unidad"], 0, 0, 0);
            dataGridViewVenta.Rows[i].Tag = 1.0;
            dataGridViewVenta.Rows[i].ReadOnly = true;
            // The row object is the key, so the data stays with the line even if its index
            // changes.
            servicios[dataGridViewVenta.Rows[i]] = recarga.datosServicio;
            ajustando = false;
            actualizarTotal();
            return null;
        }

        public void quitarLinea(int fila)
        {
            if (fila < 0 || fila >= dataGridViewVenta.Rows.Count) return;
            dataGridViewVenta.Rows.RemoveAt(fila);
            actualizarTotal();
        }

        /// <summary>
        /// Cantidad positiva, entera para productos por pieza, y sin pasar la existencia de los que
        /// usan inventario (sumando las otras lineas del producto) salvo VENDER_SIN_INVENTARIO.
        /// </summary>
        private string validarCantidad(string codigo, double cantidad, bool granel, int inventario, double existencia, int excepto)
        {
            if (cantidad <= 0) return "Cantidad no válida";
            // For example, 2.5 of a piece product is refused and 2.0 passes.
            if (!granel && cantidad != Math.Floor(cantidad)) return "El producto se vende por pieza, no se permite fracción";
            if (Principal.VENDER_SIN_INVENTARIO || inventario != 1) return null;
            // suma starts with the new quantity and adds the Tag of every other line with this
            // code, skipping excepto; with a stock of 5, another line of 3 and a new 2, suma is 5
            // and passes.
            double suma = cantidad;
            foreach (DataGridViewRow r in dataGridViewVenta.Rows)
                if (r.Index != excepto && string.Equals(r.Cells["codigo"].Value.ToString(), codigo, StringComparison.OrdinalIgnoreCase))
                    suma += (double)r.Tag;
            // The 0.0001 margin absorbs floating-point error in sums of weights, so 0.1 plus 0.2
            // against a stock of 0.3 is not refused.
            return suma > existencia + 0.0001 ? "No hay existencia suficiente de " + codigo + " (existencia: " + existencia + ")" : null;
        }

        /// <summary>
        /// {precio, descuento por unidad}: el de mayoreo si la cantidad alcanza un nivel, con la
        /// diferencia contra el precio normal como descuento.
        /// </summary>
        private double[] precioPorCantidad(string codigo, double cantidad)
        {
            // getPrecios receives the quantity and must return at least one row; only the first
            // row is used.
            DataRow r = productos.getPrecios(codigo, cantidad).Rows[0];
            double normal = Convert.ToDouble(r["precio_normal"]), mayoreo = Convert.ToDouble(r["precio_mayoreo"]);
            // Normal 12.00 and wholesale 10.50 give {10.50, 1.50}; a wholesale price of 0, or one
            // not below normal, gives {normal, 0}.
            return mayoreo > 0 && mayoreo < normal ? new double[] { mayoreo, Math.Round(normal - mayoreo, 2) } : new double[] { normal, 0 };
        }

        /// <summary>Total de la venta, redondeado a 50 centavos con REDONDEAR_50_CENT.</summary>
        public double total()
        {
            double t = 0;
            foreach (DataGridViewRow r in dataGridViewVenta.Rows) t += Convert.ToDouble(r.Cells["importe"].Value);
            t = Math.Round(t, 2);
            // Rounds to the nearest half, with halves going away from zero: 103.20 gives 103.00,
            // 103.25 gives 103.50 and 103.80 gives 104.00.
            return Principal.REDONDEAR_50_CENT ? Math.Round(t * 2, MidpointRounding.AwayFromZero) / 2 : t;
        }

        private void actualizarTotal()
        {
            labelTotal.Text = "TOTAL: $" + total().ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Las lineas de la venta como las guarda el modelo.</summary>
        public DataTable lineas()
        {
            DataTable dt = new DataTable();
            foreach (string col in new string[] { "productoid", "cantidad", "precio", "descuento", "pz", "peso_tara", "tipo_unidad" })
                dt.Columns.Add(col, col == "productoid" || col == "tipo_unidad" ? typeof(string) : typeof(double));
            dt.Columns.Add("servicio", typeof(object));
            // The quantity comes from Tag, the last accepted value, not from the cell, so a
            // half-typed quantity is never saved; servicio holds the provider data or null.
            foreach (DataGridViewRow r in dataGridViewVenta.Rows)
                dt.Rows.Add(r.Cells["codigo"].Value, r.Tag, r.Cells["precio"].Value, r.Cells["descuento"].Value, r.Cells["pz"].Value,
                    r.Cells["tara"].Value, r.Cells["unidad"].Value, servicios.ContainsKey(r) ? servicios[r] : null);
            return dt;
        }

        public void limpiar()
        {
            dataGridViewVenta.Rows.Clear();
            // servicios is cleared together with the grid because its keys are the rows just
            // removed.
            servicios.Clear();
            textBoxCodigo.Clear();
            actualizarTotal();
        }

        /// <summary>
        /// Guarda la venta con el pago capturado, avisa de existencias bajas, manda los tickets a
        /// facturar (sin detener la caja) e imprime el ticket. Devuelve null si todo salio bien.
        /// </summary>
        public string cobrar(CobroForm pago)
        {
            if (dataGridViewVenta.Rows.Count == 0) return "No hay productos en la venta";
            // The turn check runs first, so a moved date or a failed turn takes priority over
            // payment errors.
            string error = comprobarTurno() ?? pago.validar();
            if (error != null) return error;
            // The payment screen took its total when it opened; if the sale changed since then,
            // charging stops.
            if (Math.Round(pago.total - total(), 2) != 0) return "El total cambió, cobre de nuevo";
            DataTable dt = lineas();
            try
            {
                ultimaVenta = ventas.guardarVenta(Principal.usuario, pago.clienteid, total(), pago.cambio, pago.credito, dt,
                    pago.efectivo, pago.tarjeta, pago.refTarjeta, pago.vales, pago.refVales);
            }
            catch (Exception ex)
            {
                return "No se pudo guardar la venta: " + ex.Message;
            }
            // From here on the sale is saved; later failures are reported, but the sale is not
            // undone.
            limpiar();
            List<string> codigos = new List<string>();
            // Top-up lines are left out of the low-stock check.
            foreach (DataRow r in dt.Rows)
                if (r["productoid"].ToString() != Principal.CODIGO_RECARGAS) codigos.Add(r["productoid"].ToString());
            if (codigos.Count > 0) new NotificacionesModelo().comprobarInsercionNotificacion(codigos);
            // One sender at a time, so two sales in a row don't post the same ticket twice.
            if (Principal.FACTURACION && Interlocked.CompareExchange(ref enviandoFacturas, 1, 0) == 0)
                new Thread(() => { try { new Ventas_Modelo().enviarTicketsParaFacturar(); } catch (Exception) { } finally { enviandoFacturas = 0; } }) { IsBackground = true }.Start();
            try
            {
                new Ticket_Modelo().imprimirVenta(ultimaVenta, false);
            }
            catch (Exception ex)
            {
                // The message names the sale number, which ultimaVenta also holds.
                return "La venta " + ultimaVenta + " se guardó, pero no se imprimió el ticket: " + ex.Message;
            }
            return null;
        }

        /// <summary>Guarda la venta en pantalla bajo una referencia (unica en 7 dias) y limpia la caja.</summary>
        public string guardarPendiente(string referencia)
        {
            referencia = referencia.Trim();
            if (referencia == "") return "Escriba la referencia de la venta";
            if (dataGridViewVenta.Rows.Count == 0) return "No hay productos en la venta";
            foreach (DataGridViewRow r in dataGridViewVenta.Rows)
                if (servicios.ContainsKey(r)) return "Una venta con recarga o pago de servicio no se puede guardar; cóbrela o quite esa línea";
            // Only parked sales from the last 7 days are checked, so an older reference can be
            // used again.
            if (pendientes.getPorRefUltima7Dias(referencia).Rows.Count > 0) return "Ya hay una venta guardada con la referencia " + referencia;
            // A result of 0 or less counts as a failure and leaves the grid as it was.
            if (pendientes.guardar(referencia, Principal.usuario, lineas()) <= 0) return "No se pudo guardar la venta";
            limpiar();
            return null;
        }

        /// <summary>
        /// Regresa a la caja las lineas de la venta guardada con esa referencia, con el precio de
        /// hoy, y la quita de las guardadas. Si alguna linea no entra, la caja queda como estaba y
        /// la venta sigue guardada.
        /// </summary>
        public string recuperarPendiente(string referencia)
        {
            if (bloqueada) return FECHA_MOVIDA;
            DataTable dt = pendientes.getPorRefUltima7Dias(referencia.Trim());
            if (dt.Rows.Count == 0) return "No hay una venta guardada con la referencia " + referencia;
            // If several parked sales share the reference, the last row returned is the one
            // restored.
            int id = Convert.ToInt32(dt.Rows[dt.Rows.Count - 1]["venta_pendienteid"]);
            int antes = dataGridViewVenta.Rows.Count;
            List<object> cantidades = new List<object>();
            // Current quantities are saved so that a failed restore can undo merges into lines
            // that were already there.
            foreach (DataGridViewRow r in dataGridViewVenta.Rows) cantidades.Add(r.Tag);
            string errores = "";
            foreach (DataRow r in pendientes.codigos(id).Rows)
                errores += agregarLinea(r["productoid"].ToString(), Convert.ToDouble(r["cantidad"]), 0, 0) + "\n";
            if (errores.Trim() == "")
            {
                pendientes.eliminar(id);
                return null;
            }
            while (dataGridViewVenta.Rows.Count > antes) dataGridViewVenta.Rows.RemoveAt(antes);
            for (int i = 0; i < antes; i++)
                if (!dataGridViewVenta.Rows[i].Tag.Equals(cantidades[i])) cambiarCantidad(i, (double)cantidades[i]);
            actualizarTotal();
            return "No se recuperó la venta " + referencia.Trim() + "; sigue guardada:\n" + errores.Trim();
        }

        private void mostrar(string mensaje)
        {
            if (!string.IsNullOrEmpty(mensaje)) MessageBox.Show(this, mensaje, "Caja");
        }

        private void agregarYMostrar()
        {
            mostrar(agregarCodigo());
            // The code box is cleared even after an error, ready for the next scan.
            textBoxCodigo.Clear();
            textBoxCodigo.Focus();
        }

        /// <summary>La busqueda de productos en lista o con imagenes, como en Productos.</summary>
        private void buscarProducto()
        {
            if (Principal.BUSQUEDA_CON_IMAGENES)
            {
                FindImgProdForm form = new FindImgProdForm(textBoxCodigo, agregarYMostrar, this.Width, this.Height, true);
                form.ShowDialog(this);
                form.Dispose();
                // If the mode flag changed while the dialog was open, the search reopens in the
                // other mode.
                if (!Principal.BUSQUEDA_CON_IMAGENES) buscarProducto();
            }
            else
            {
                CajaProductos form = new CajaProductos(1);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxCodigo.Text = form.Codigo;
                    agregarYMostrar();
                }
                form.Dispose();
                if (Principal.BUSQUEDA_CON_IMAGENES) buscarProducto();
            }
        }

        private void abrirCobro()
        {
            if (dataGridViewVenta.Rows.Count == 0) return;
            dataGridViewVenta.EndEdit();
            // After the reprice that ending the edit queued, so the payment screen shows the new total.
            BeginInvoke((Action)(() =>
            {
                // CobroForm gets the total when it opens, and cobrar compares it again before
                // saving.
                using (CobroForm form = new CobroForm(total()))
                {
                    if (form.ShowDialog(this) == DialogResult.OK) mostrar(cobrar(form));
                }
                textBoxCodigo.Focus();
            }));
        }

        private void abrirTickets()
        {
            using (TicketsCajaForm form = new TicketsCajaForm()) form.ShowDialog(this);
            textBoxCodigo.Focus();
        }

        private void abrirGuardadas()
        {
            using (VentasGuardadasForm form = new VentasGuardadasForm(this)) form.ShowDialog(this);
            textBoxCodigo.Focus();
        }

        /// <summary>Muestra el boton (F8) Recargas solo si las recargas estan activas.</summary>
        public void actualizarBotonRecargas()
        {
            buttonRecargas.Visible = Principal.RECARGAS_DISPONIBLES;
        }

        private string abrirRecargas()
        {
            if (!Principal.RECARGAS_DISPONIBLES) return "Las recargas y pagos de servicios no están activos";
            using (RecargasForm form = new RecargasForm())
                return form.ShowDialog(this) == DialogResult.OK ? agregarRecarga(form) : null;
        }

        private void Caja_KeyDown(object sender, KeyEventArgs e)
        {
            // With KeyPreview these keys work from any control, and keys not listed here fall
            // through without being marked handled. Delete removes a line only when the grid
            // itself has focus, so Delete in the code box still edits its text.
            if (e.KeyCode == Keys.F1) buscarProducto();
            else if (e.KeyCode == Keys.F12) abrirCobro();
            else if (e.KeyCode == Keys.F5) abrirTickets();
            else if (e.KeyCode == Keys.F6) abrirGuardadas();
            else if (e.KeyCode == Keys.F8 && Principal.RECARGAS_DISPONIBLES) { mostrar(abrirRecargas()); textBoxCodigo.Focus(); }
            else if (e.KeyCode == Keys.Delete && dataGridViewVenta.Focused && dataGridViewVenta.CurrentRow != null)
                quitarLinea(dataGridViewVenta.CurrentRow.Index);
            else return;
            e.Handled = true;
        }

        private void textBoxCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Suppressing the key press keeps the Enter from being passed on to the box as a
            // character.
            e.SuppressKeyPress = true;
            agregarYMostrar();
        }

        private void dataGridViewVenta_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only user edits of the cantidad column matter; writes made by code are skipped
            // through ajustando.
            if (ajustando || e.RowIndex < 0 || dataGridViewVenta.Columns[e.ColumnIndex].Name != "cantidad") return;
            DataGridViewRow r = dataGridViewVenta.Rows[e.RowIndex];
            string texto = Convert.ToString(r.Cells[e.ColumnIndex].Value);
            // A top-up line keeps its amount; a value still being typed ("", "0", "0.", "1.") keeps the last valid quantity.
            if (r.ReadOnly || servicios.ContainsKey(r) || texto.EndsWith(".") || texto.Trim('0', '.') == "") return;
            double cantidad;
            // Text that does not parse becomes -1, so cambiarCantidad rejects it and puts back the
            // last valid quantity.
            if (!double.TryParse(texto, out cantidad)) cantidad = -1;
            int fila = e.RowIndex;
            // After the edit ends, so the reverted or repriced values are not overwritten by the editor.
            BeginInvoke((Action)(() => mostrar(cambiarCantidad(fila, cantidad))));
        }

        private void dataGridViewVenta_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || dataGridViewVenta.Columns[e.ColumnIndex].Name != "cantidad" || dataGridViewVenta.Rows[e.RowIndex].ReadOnly) return;
            Rectangle celda = dataGridViewVenta.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            // The numeric keypad opens at the cell's lower-right corner, in screen coordinates.
            Point punto = dataGridViewVenta.PointToScreen(new Point(celda.Right, celda.Bottom));
            Teclado.mostrarNumerico(dataGridViewVenta.Rows[e.RowIndex].Cells[e.ColumnIndex], punto.X, punto.Y);
        }

        /// <summary>
        /// Only the first five columns are shown, and only cantidad can be edited; the hidden ones
        /// carry values for repricing and stock checks. Other methods read grid cells by these
        /// column names, so renaming a column breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxCodigo = new TextBox();
            this.comboBoxBascula = new ComboBox();
            this.dataGridViewVenta = new DataGridView();
            this.labelTotal = new Label();
            Panel panelArriba = new Panel();
            Panel panelAbajo = new Panel();
            Label labelCodigo = new Label();
            Button buttonBuscar = new Button();
            Button buttonCobrar = new Button();
            Button buttonQuitar = new Button();
            Button buttonTickets = new Button();
            Button buttonGuardadas = new Button();
            this.SuspendLayout();
            labelCodigo.Text = "Código";
            labelCodigo.Location = new Point(10, 16);
            labelCodigo.AutoSize = true;
            this.textBoxCodigo.Location = new Point(70, 13);
            this.textBoxCodigo.Size = new Size(250, 20);
            this.textBoxCodigo.KeyDown += new KeyEventHandler(this.textBoxCodigo_KeyDown);
            buttonBuscar.Text = "(F1) Buscar";
            buttonBuscar.Location = new Point(330, 10);
            buttonBuscar.Size = new Size(100, 26);
            buttonBuscar.Click += (s, e) => buscarProducto();
            this.comboBoxBascula.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBascula.Location = new Point(440, 12);
            this.comboBoxBascula.Size = new Size(160, 21);
            panelArriba.Dock = DockStyle.Top;
            panelArriba.Height = 46;
            this.buttonRecargas = new Button { Text = "(F8) Recargas", Location = new Point(610, 10), Size = new Size(110, 26), Visible = Principal.RECARGAS_DISPONIBLES };
            buttonRecargas.Click += (s, e) => { mostrar(abrirRecargas()); textBoxCodigo.Focus(); };
            panelArriba.Controls.AddRange(new Control[] { labelCodigo, this.textBoxCodigo, buttonBuscar, this.comboBoxBascula, buttonRecargas });
            this.dataGridViewVenta.Dock = DockStyle.Fill;
            this.dataGridViewVenta.AllowUserToAddRows = false;
            this.dataGridViewVenta.AllowUserToDeleteRows = false;
            this.dataGridViewVenta.RowHeadersVisible = false;
            this.dataGridViewVenta.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewVenta.SelectionMode = DataGridViewSelectionMode.CellSelect;
            string[] columnas = { "codigo", "descripcion", "cantidad", "precio", "importe", "descuento", "pz", "tara", "unidad", "granel", "inventario", "existencia" };
            string[] titulos = { "Código", "Descripción", "Cantidad", "Precio", "Importe" };
            for (int i = 0; i < columnas.Length; i++)
            {
                this.dataGridViewVenta.Columns.Add(columnas[i], i < titulos.Length ? titulos[i] : columnas[i]);
                this.dataGridViewVenta.Columns[i].ReadOnly = columnas[i] != "cantidad";
                this.dataGridViewVenta.Columns[i].Visible = i < titulos.Length;
            }
            this.dataGridViewVenta.Columns["descripcion"].FillWeight = 300;
            this.dataGridViewVenta.Columns["precio"].DefaultCellStyle.Format = this.dataGridViewVenta.Columns["importe"].DefaultCellStyle.Format = "0.00";
            this.dataGridViewVenta.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewVenta_CellValueChanged);
            this.dataGridViewVenta.CellClick += new DataGridViewCellEventHandler(this.dataGridViewVenta_CellClick);
            buttonQuitar.Text = "(Supr) Quitar";
            buttonQuitar.Location = new Point(10, 14);
            buttonQuitar.Size = new Size(110, 40);
            buttonQuitar.Click += (s, e) => { if (dataGridViewVenta.CurrentRow != null) quitarLinea(dataGridViewVenta.CurrentRow.Index); };
            buttonCobrar.Text = "(F12) Cobrar";
            buttonCobrar.Location = new Point(130, 14);
            buttonCobrar.Size = new Size(110, 40);
            buttonCobrar.Click += (s, e) => abrirCobro();
            buttonTickets.Text = "(F5) Tickets";
            buttonTickets.Location = new Point(250, 14);
            buttonTickets.Size = new Size(110, 40);
            buttonTickets.Click += (s, e) => abrirTickets();
            buttonGuardadas.Text = "(F6) Guardar / Recuperar";
            buttonGuardadas.Location = new Point(370, 14);
            buttonGuardadas.Size = new Size(110, 40);
            buttonGuardadas.Click += (s, e) => abrirGuardadas();
            this.labelTotal.Text = "TOTAL: $0.00";
            this.labelTotal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelTotal.TextAlign = ContentAlignment.MiddleRight;
            this.labelTotal.Font = new Font(FontFamily.GenericSansSerif, 20F);
            this.labelTotal.Location = new Point(490, 14);
            this.labelTotal.Size = new Size(300, 40);
            panelAbajo.Dock = DockStyle.Bottom;
            panelAbajo.Size = new Size(790, 66);
            panelAbajo.Controls.AddRange(new Control[] { buttonQuitar, buttonCobrar, buttonTickets, buttonGuardadas, this.labelTotal });
            this.ClientSize = new Size(790, 500);
            this.Controls.Add(this.dataGridViewVenta);
            this.Controls.Add(panelArriba);
            this.Controls.Add(panelAbajo);
            this.ForeColor = Color.Black;
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.Caja_KeyDown);
            this.Load += (s, e) => { mostrar(mensajeTurno); textBoxCodigo.Focus(); };
            this.Text = "Caja";
            this.ResumeLayout(false);
        }
    }
}
