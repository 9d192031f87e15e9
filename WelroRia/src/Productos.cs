/*
 * Creates and edits products. Leaving the barcode box runs a lookup. A code already on file loads
 * the stored product into the fields and enables modify; an unknown code enables save, sets the
 * default margin and shows a tax grid with nothing ticked. Cost, margin and sale price are linked:
 * typing cost or margin recomputes the sale price, and typing the sale price recomputes the
 * margin. Saving and modifying each build one text of SQL statements between begin; and commit;.
 * It covers the product row, a stock movement row, wholesale prices and tax links, and runs
 * through a single sql.alterar2 call. The flag boolListarImpuestos and the rule that the code must
 * be filled first are shared by several handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using WelroRia.modelos;
using FuncGen;
using WelroRia.lib;
using WelroRia.vistas.modales;

namespace WelroRia
{
    public partial class Productos : Form
    {
        /// <summary>
        /// Query helper built on the program's connection string; catalog reads go through consulta
        /// and consulta2, and the save and modify batches go through alterar2.
        /// </summary>
        ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
        /// <summary>
        /// Key filters and numeric checks for the text boxes and the wholesale grid are delegated
        /// to this helper.
        /// </summary>
        Extras clase_extra = new Extras();

        /// <summary>
        /// Models for permission checks by number, product lookup and reactivation, and the
        /// parameters row that holds the default profit margin.
        /// </summary>
        Usuarios_Modelo MUsuarios = new Usuarios_Modelo();
        ProductosModelo modeloProductos = new ProductosModelo();
        ParametrosModelo modeloParametros = new ParametrosModelo();

        private DataTable dt;
        /// <summary>
        /// Active taxes come from this catalog model; taxes already linked to a product come from
        /// productoImpuestoModelo.
        /// </summary>
        private CatImpuestoModelo catImpuestoModelo = new CatImpuestoModelo();
        private ProductosImpuestosModelo productoImpuestoModelo = new ProductosImpuestosModelo();

        /// <summary>
        /// Set to true while either listarImpuestos overload rebuilds the tax grid, so that
        /// dataGridView_Impuesto_CellContentClick returns without clearing ticks during the refill.
        /// </summary>
        private bool boolListarImpuestos;
        private WebServicesCatTipoProd webServicesCatTipoProd = new WebServicesCatTipoProd();
        private WebServicesCatUnidades webServicesCatUnidades = new WebServicesCatUnidades();

        /**
         * void Productos()
         * Constructor
         * Parametros: ninguno
         * return: ninguno
         */
        public Productos()
        {
            // The controls must exist before the fill calls below write data sources into the
            // combos and the tax grid.
            InitializeComponent();
            // Departments, the tax grid with nothing ticked, and both SAT-style catalogs are
            // loaded once at construction; later saves reload only the product type and unit
            // catalogs.
            llenar_departamentos();
            listarImpuestos();
            llenar_cat_producto();
            llenar_cat_unidades();

            // Only the visibility of the product type and unit controls depends on this flag. Both
            // combos are still filled either way, and comprobar_campos_llenos still requires a
            // product type selection even when the combo is hidden.
            if (Principal.FACTURACION)
            {
                this.label9.Visible = true;
                this.comboBox_tipo_producto.Visible = true;
                this.button_agregar_producto.Visible = true;

                this.label10.Visible = true;
                this.comboBox_unidades.Visible = true;
                this.button_agregar_unidad.Visible = true;
            }
            else
            {
                this.label9.Visible = false;
                this.comboBox_tipo_producto.Visible = false;
                this.button_agregar_producto.Visible = false;

                this.label10.Visible = false;
                this.comboBox_unidades.Visible = false;
                this.button_agregar_unidad.Visible = false;
            }

            
        }

        /**
         * void llenar_departamentos()
         * Consulta los departamentos y llena el combo box correspondiente
         * Parametros: ninguno
         * return: ninguno
         */
        void llenar_departamentos()
        {
            // Value and display member are the same column, so SelectedValue is the department
            // name itself. That name is what guardarProducto writes and what consultar_codigo sets
            // back when loading a product.
            DataTable dt_consulta = sql.consulta("SELECT departamento FROM departamentos ORDER BY departamento");
            comboBox_departamento.DataSource = dt_consulta;
            comboBox_departamento.DisplayMember = "departamento";
            comboBox_departamento.ValueMember = "departamento";   
        }

        void llenar_cat_producto()
        {
            // This variant sets the value and display members before the data source. The
            // llenar_cat_producto2 variant sets them after; both end with the full catalog bound.
            DataTable dt_consulta = sql.consulta("SELECT c_ClaveProdServ,descripcion FROM cat_tipo_producto");
            this.comboBox_tipo_producto.ValueMember = "c_ClaveProdServ";
            this.comboBox_tipo_producto.DisplayMember = "descripcion";
            this.comboBox_tipo_producto.DataSource = dt_consulta;
            // Completing from the list items lets the user type part of a description and pick a
            // match from the loaded catalog.
            this.comboBox_tipo_producto.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBox_tipo_producto.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        void llenar_cat_producto2()
        {
            // Called after a successful save or modify. llenar_tipo_producto may have narrowed the
            // combo to a single row, and this puts the whole catalog back.
            DataTable dt_consulta = sql.consulta("SELECT c_ClaveProdServ,descripcion FROM cat_tipo_producto");
            this.comboBox_tipo_producto.DataSource = dt_consulta;
            this.comboBox_tipo_producto.ValueMember = "c_ClaveProdServ";
            this.comboBox_tipo_producto.DisplayMember = "descripcion";
            this.comboBox_tipo_producto.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBox_tipo_producto.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        void llenar_cat_unidades()
        {
            // Units are keyed by c_ClaveUnidad and shown by Nombre; consultar_codigo matches a
            // product's tipo_unidad against this value member.
            DataTable dt_consulta = sql.consulta("SELECT c_ClaveUnidad, Nombre FROM cat_unidades");
            this.comboBox_unidades.ValueMember = "c_ClaveUnidad";
            this.comboBox_unidades.DisplayMember = "Nombre";
            this.comboBox_unidades.DataSource = dt_consulta;
            this.comboBox_unidades.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBox_unidades.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        void llenar_cat_unidades2()
        {
            // Reload used after a save or modify, since llenar_tipo_unidad may have replaced the
            // list with a one-row table.
            DataTable dt_consulta = sql.consulta("SELECT c_ClaveUnidad, Nombre FROM cat_unidades");
            this.comboBox_unidades.DataSource = dt_consulta;
            this.comboBox_unidades.ValueMember = "c_ClaveUnidad";
            this.comboBox_unidades.DisplayMember = "Nombre";
            this.comboBox_unidades.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.comboBox_unidades.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }

        /**
         * void listarImpuestos()
         * Consulta los impuestos disponibles y habilita la opción para llenar los impuestos correspondientes
         * Parametros: ninguno
         * return: ninguno
         */

        public void listarImpuestos()
        {
            // Raised before the grid is rebound so that click handling stays off until the new
            // source is in place; it is lowered at the end.
            boolListarImpuestos = true;
            DataTable dtImpuestos = new DataTable();
            DataTable datos = new DataTable();

            // The grid columns are fixed by this table, and other methods address cells by index:
            // 0 is the hidden tax id, 1 the Aplica checkbox, 2 the tax name and 3 the percentage.
            // Only Aplica stays editable.
            datos.Columns.Add("id", typeof(Int32));
            datos.Columns.Add("Aplica", typeof(Boolean)).ReadOnly = false;
            datos.Columns.Add("Impuesto", typeof(String)).ReadOnly = true;
            datos.Columns.Add("Porcentaje", typeof(String)).ReadOnly = true;

            // Only active taxes are listed, so a tax linked to a product but no longer active does
            // not appear.
            dtImpuestos = catImpuestoModelo.listarActivos();

            if (dtImpuestos.Rows.Count > 0)
            {
                // Generated columns are cleared only when there are active taxes to show. With
                // none, the grid is still rebound below to an empty table with the four columns.
                dataGridView_Impuesto.Columns.Clear();
                foreach (DataRow iterador in dtImpuestos.Rows)
                {
                    Boolean aplica = false;
                    string clave = iterador["clave"].ToString();
                    string impuesto = iterador["descripcion"].ToString();
                    // The percentage is rounded to a whole number before it is shown. For example,
                    // 16.0 becomes "16", and 10.5 becomes "10" because Math.Round rounds halves to
                    // even. getPorcentajeImpuestos later reads this text with Convert.ToInt32.
                    string porcentaje = Math.Round(Convert.ToDouble(iterador["porcentaje"]),0).ToString();
                    // Int32.Parse requires the catalog clave to be an integer; any other text
                    // throws here.
                    datos.Rows.Add(Int32.Parse(clave), aplica, impuesto, porcentaje);
                }
            }
            dataGridView_Impuesto.DataSource = datos;
            dataGridView_Impuesto.MultiSelect = false;
            // Hides the id column; its value is still read when tax links are written.
            dataGridView_Impuesto.Columns[0].Visible = false;
            boolListarImpuestos = false;
        }

        /// <summary>
        /// Same grid as the parameterless overload, but each active tax is ticked when the
        /// product's linked taxes contain the same clave. For example, if the product links clave 2
        /// only, then among active taxes 1, 2 and 3 just row 2 starts ticked.
        /// </summary>
        private void listarImpuestos(String codigo)
        {
            // The product's links are read before the flag is raised; only the rebinding needs the
            // flag.
            DataTable productoImpuestos = productoImpuestoModelo.listarPorProducto(codigo);
            boolListarImpuestos = true;
            DataTable dtImpuestos = new DataTable();
            DataTable datos = new DataTable();

            datos.Columns.Add("id", typeof(Int32));
            datos.Columns.Add("Aplica", typeof(Boolean)).ReadOnly = false;
            datos.Columns.Add("Impuesto", typeof(String)).ReadOnly = true;
            datos.Columns.Add("Porcentaje", typeof(String)).ReadOnly = true;

            dtImpuestos = catImpuestoModelo.listarActivos();

            if (dtImpuestos.Rows.Count > 0)
            {
                foreach (DataRow iterador in dtImpuestos.Rows)
                {
                    Boolean aplica = false;
                    string clave = iterador["clave"].ToString();
                    string impuesto = iterador["descripcion"].ToString();
                    string porcentaje = Math.Round(Convert.ToDouble(iterador["porcentaje"]), 0).ToString();

                    foreach (DataRow ip in productoImpuestos.Rows)
                    {
                        // Both sides are compared as integers, so a clave stored as text and one
                        // stored as a number still match.
                        if (Convert.ToInt32(ip["clave"]) == Convert.ToInt32(iterador["clave"]))
                        {
                            aplica = true;
                        }
                    }
                    datos.Rows.Add(Int32.Parse(clave), aplica, impuesto, porcentaje);
                }
            }
            dataGridView_Impuesto.DataSource = datos;
            dataGridView_Impuesto.Columns[0].Visible = false;
            boolListarImpuestos = false;
        }

        /**
         * comprobar_codigo()
         * Consulta el codigo escrito en la caja de texto
         * Parametros: ninguno
         * return: ninguno
         */
        void consultar_codigo()
        {
            // An empty code does nothing, so tabbing out of a blank code box leaves the form as it
            // is.
            if (textBox_codigo.Text != "")
            {
                // The code reserved for top-ups cannot be a product. The box is cleared, which
                // through TextChanged also clears the other fields, and focus returns to it.
                if (textBox_codigo.Text == Principal.CODIGO_RECARGAS)
                {
                    MessageBox.Show("Código reservado para las recargas");
                    textBox_codigo.Text = "";
                    textBox_codigo.Focus();
                }
                else
                {
                    DataTable dtConsulta = modeloProductos.buscarCodigo(textBox_codigo.Text);
                    Console.WriteLine("Resultado de filtro: " + dtConsulta);

                    // Found: load the stored product. Not found: switch the form to new-product
                    // mode.
                    if (dtConsulta.Rows.Count > 0)
                    {
                        // Clears every field except the code, including the wholesale grid and the
                        // picture, so the rows added below are not appended to a previous
                        // product's rows.
                        limpiar_campos(0);

                        //Si el estatus es 0 significa que el codigo ha sido borrado pero existe en la base de datos
                        if (Convert.ToInt32(dtConsulta.Rows[0]["estatus"]) != 1)
                        {
                            DialogResult alerta = MessageBox.Show("El código ha sido borrado, ¿Desea activar el código?"
                                                                                  , "Código borrado", MessageBoxButtons.YesNo);
                            if (alerta == System.Windows.Forms.DialogResult.Yes)
                            {
                                ProductosModelo modelo = new ProductosModelo();
                                // A stored product with a status other than 1 is reactivated only
                                // on Yes. A result below 1 aborts after the message and leaves the
                                // fields cleared.
                                int cambio = modelo.modificarEstatus(textBox_codigo.Text, 1);
                                if (cambio < 1)
                                {
                                    MessageBox.Show("No se pudo activar el código, intente nuevamente", "Error 754644584");
                                    return;
                                }
                            }
                            else
                            {
                                // Declining clears the code. Through textBox_codigo_TextChanged
                                // this clears the fields again, and nothing is loaded.
                                textBox_codigo.Text = "";
                                textBox_codigo.Focus();
                                return;
                            }
                        }
                        // The picture is stored as Base64 text and is decoded back into an image.
                        // An empty value leaves the picture box empty, as limpiar_campos left it.
                        string stringImagen = dtConsulta.Rows[0]["imagen"].ToString();
                        if (stringImagen != "" && stringImagen != null)
                        {
                            Image imagen = Imagen.byteArrayToImage(Convert.FromBase64String(stringImagen));
                            pictureBox1.Image = imagen;
                        }

                        // These assignments do not trigger recalculation: the price, cost and
                        // margin handlers act only while their own box has focus, and the
                        // description and stock handlers act only when the code is empty.
                        textBox_descripcion.Text = dtConsulta.Rows[0]["descripcion"].ToString();

                        textBox_stock.Text = dtConsulta.Rows[0]["stock"].ToString();
                        textBox_precio.Text = dtConsulta.Rows[0]["precio"].ToString();
                        textBox_precioCompra.Text = dtConsulta.Rows[0]["costo"].ToString();
                        textBox_existencia.Text = dtConsulta.Rows[0]["existencia"].ToString();

                        // "1" in se_vende_por means sold in bulk and anything else means by piece.
                        // This matches the 1/0 that guardarProducto and modificarProducto write.
                        if (dtConsulta.Rows[0]["se_vende_por"].ToString().Equals("1"))
                        {
                            radioButton_a_granel.Checked = true;
                        }
                        else
                        {
                            radioButton_unidad_pieza.Checked = true;
                        }
                        // Same 1/0 convention for whether the product uses inventory.
                        if (dtConsulta.Rows[0]["utiliza_inventario"].ToString().Equals("1"))
                        {
                            radioButton_si_inventario.Checked = true;
                        }
                        else
                        {
                            radioButton_no_inventario.Checked = true;
                        }
                        // The stored values are matched against each combo's value member:
                        // department name, c_ClaveProdServ, and c_ClaveUnidad.
                        comboBox_departamento.SelectedValue = dtConsulta.Rows[0]["departamento"];
                        this.comboBox_tipo_producto.SelectedValue = dtConsulta.Rows[0]["c_ClaveProdServ"];
                        this.comboBox_unidades.SelectedValue = dtConsulta.Rows[0]["tipo_unidad"];

                        //Proceso para obtener los precios de mayoreo
                        List<String[]> parametros = new List<string[]>();
                        // The wholesale query is parameterised on @codigo. Each returned pair of
                        // threshold and price becomes one grid row, in the order the query returns
                        // them.
                        parametros.Add(new String[] { "@codigo", textBox_codigo.Text });
                        DataTable dt_mayoreo = sql.consulta2("SELECT mas_de,precio FROM precio_mayoreo WHERE productoid=@codigo", parametros);
                        if (dt_mayoreo.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt_mayoreo.Rows)
                            {
                                this.dataGridView_mayoreo.Rows.Add(row["mas_de"], row["precio"]);
                            }
                        }

                        // Permission 13 decides whether an existing product's sale price and
                        // wholesale table can be edited. New products are always editable, as set
                        // in the not-found branch.
                        if (MUsuarios.comprobarPermiso(13, Principal.usuario))
                        {
                            this.textBox_precio.ReadOnly = false;
                            this.dataGridView_mayoreo.ReadOnly = false;
                        }
                        else
                        {
                            this.textBox_precio.ReadOnly = true;
                            this.dataGridView_mayoreo.ReadOnly = true;
                        }

                        // An existing product can only be modified, not inserted again.
                        bloquear_botones(false);
                        textBox_descripcion.Focus();

                        // Ticks the taxes already linked to this product, replacing the blank
                        // grid.
                        this.listarImpuestos(textBox_codigo.Text);
                        double precioVenta = double.Parse(textBox_precio.Text);
                        // Shows the margin implied by the stored cost and price, for example cost
                        // 80 and price 100 give "25.0".
                        calcularPorcentajeGanancia();


                    }
                    else
                    {
                        // New product: save is enabled and modify is disabled, and price editing
                        // is opened regardless of permission 13.
                        bloquear_botones(true);
                        textBox_precio.Enabled = true;
                        textBox_precio.ReadOnly = false;
                        dataGridView_mayoreo.ReadOnly = false;
                        // The default margin comes from porcentaje_utilidad in the first
                        // parameters row. It is only placed in the box; the price is not computed
                        // until cost or margin is typed.
                        DataTable consulta = modeloParametros.listarTodos();
                        textBoxGanancia.Text = consulta.Rows[0]["porcentaje_utilidad"].ToString();
                        // A new product starts with no tax ticked, and comprobar_campos_llenos
                        // requires at least one before saving.
                        listarImpuestos();
                    }
                }
            }
        }


        /// <summary>
        /// Adds up the porcentaje column of the given table, parsing each value as a double. For
        /// example, rows of 16 and 8 give 24, and an empty table gives 0.
        /// </summary>
        public double sumarImpuestosPorcentaje(DataTable dtImpuestos)
        {
            double porcentajeImpuestos = 0;
            if (dtImpuestos.Rows != null)
                foreach (DataRow iterador in dtImpuestos.Rows)
                {
                    string porcentaje = iterador["porcentaje"].ToString();
                    porcentajeImpuestos += double.Parse(porcentaje);
                }

            return porcentajeImpuestos;
        }

        /// <summary>
        /// Margin over cost as a percentage: (venta - compra) * 100 / compra. Both boxes must hold
        /// something other than empty or a lone ".", otherwise the margin box is set to "0".
        /// </summary>
        private void calcularPorcentajeGanancia()
        {
            if (textBox_precioCompra.Text != "" && textBox_precioCompra.Text != "." && textBox_precio.Text != "" && textBox_precio.Text != ".")
            {
                double precioCompra = Convert.ToDouble(textBox_precioCompra.Text);
                double precioVenta = Convert.ToDouble(textBox_precio.Text);
                double porcentajeGanancia = 0;
                // A zero cost or zero price leaves the margin at 0, which also avoids dividing by
                // a zero cost.
                if (precioCompra != 0 && precioVenta != 0)
                {
                    porcentajeGanancia = (precioVenta - precioCompra) * 100 / precioCompra;
                }

                // For example, cost 80 and price 100 give 20 * 100 / 80 = 25, written as "25.0".
                // The invariant culture always puts a point as the decimal separator.
                textBoxGanancia.Text = porcentajeGanancia.ToString("0.0", CultureInfo.InvariantCulture);
                
            }
            else
            {
                textBoxGanancia.Text = "0";
            }
            
        }

        /// <summary>
        /// Sums the percentage column of ticked rows. EditedFormattedValue is used, so a tick still
        /// being edited counts. For example, ticked taxes of 16 and 8 give 24.
        /// </summary>
        private int getPorcentajeImpuestos()
        {
            int porcentaje = 0;
            foreach (DataGridViewRow row in dataGridView_Impuesto.Rows)
            {
                if (Convert.ToBoolean(((DataGridViewCheckBoxCell)row.Cells[1]).EditedFormattedValue))
                {
                    porcentaje += Convert.ToInt32(row.Cells[3].Value);
                }
                Console.WriteLine("aca");
            }
            return porcentaje;
        }

        /// <summary>
        /// Returns "lleno" when any Aplica box shows as ticked, otherwise an empty string.
        /// comprobar_campos_llenos treats the empty string as "no tax chosen".
        /// </summary>
        private string getImpuestos() {
            string cadena = "";
            foreach (DataGridViewRow row in dataGridView_Impuesto.Rows)
            {
                if ((Boolean)row.Cells[1].FormattedValue == true)
                {
                    cadena = "lleno";
                }
            }
            return cadena;
        }

        /// <summary>
        /// Sale price from cost plus margin: cost + cost / 100 * margin. For example, cost 80 with
        /// margin 25 gives 80 + 0.8 * 25 = 100, written as "100.00". Either input empty or "." sets
        /// the price to "0".
        /// </summary>
        private void calcularPrecioVenta()
        {
            if (textBox_precioCompra.Text != "" && textBox_precioCompra.Text != "." && this.textBoxGanancia.Text != "" && this.textBoxGanancia.Text != ".")
            {
                double precioCompra = Convert.ToDouble(textBox_precioCompra.Text);
                double porcentajeGanancia = Convert.ToDouble(this.textBoxGanancia.Text);

                // A zero or negative margin is not applied, so the price equals the cost. For
                // example, cost 80 with margin -10 gives "80.00".
                if (porcentajeGanancia > 0)
                {
                    precioCompra += (precioCompra / 100) * porcentajeGanancia;
                }


                textBox_precio.Text = precioCompra.ToString("0.00", CultureInfo.InvariantCulture);

            }
            else
                textBox_precio.Text = "0";
        }
        /**
         * comprobar_codigo()
         * Realiza el proceso de validación cuando se ha ingresado el codigo
         * Parametros: ninguno
         * return: ninguno
         */
        private void textBox_codigo_Validated(object sender, EventArgs e)
        {
            // Runs once focus has left the code box and validation passed, so the lookup happens
            // on leaving the box rather than on every keystroke.
            consultar_codigo();
        }


        /**
         * bloquear_botones(bool guardar)
         * Habilita el botón de guardar o el de modificar
         * Parametros: bool guardar
         * return:ninguno
         */
        void bloquear_botones(bool guardar)
        {
            // Exactly one of save and modify is enabled at a time, and the images are swapped to
            // match. The F11 and F12 shortcuts check the same Enabled flags.
            button_guardar.Enabled = guardar;
            button_modificar.Enabled = !guardar;
            if (guardar)
            {
                button_guardar.BackgroundImage = Properties.Resources.guardar1;
                button_modificar.BackgroundImage = Properties.Resources.disabled_modificar;
            }
            else
            {
                button_guardar.BackgroundImage = Properties.Resources.disable_guardar;
                button_modificar.BackgroundImage = Properties.Resources._2modificar;
            }
        }

        /**
        * textBox_codigo_KeyDown()
        * Realiza el proceso cuando se presione la tecla enter en esta caja de texto
        * Parametros:
        *   object sender
        *   KeyEventArgs e
        * return: ninguno
        */
        private void textBox_codigo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus away from the code box; that focus change is what validates the
            // box and runs consultar_codigo.
            if (e.KeyCode == Keys.Return && textBox_codigo.Text != "")
            {
                textBox_descripcion.Focus();
            }
        }

        /**
         * textBox_codigo_TextChanged()
         * Cuando se realice cambio en la caja de texto, oculta el label avisando que capture dicho codigo
         * Parametros:
         *   object sender
         *   EventArgs e
         * return: ninguno
         */

        private void textBox_codigo_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the code clears the other fields but keeps the code, so data from one
            // product never sits beside a different code.
            label_capture_primero.Visible = false;
            limpiar_campos(0);
        }

        /**
         * textBox_descripcion_TextChanged()
         * Se comprueba que ya se a capturado el codigo para todas las cajas de texto, de lo contrario se limpia
         * Parametros:
         *   object sender
         *   EventArgs e
         *  return: ninguno
         */
        private void textBox_descripcion_TextChanged(object sender, EventArgs e)
        {
            // Typing a description before a code is undone: the text is cleared, focus goes back
            // to the code box and the "Capture primero" label shows.
            if (textBox_codigo.Text == "")
            {
                   textBox_descripcion.Text = "";
                   textBox_codigo.Focus();
                   label_capture_primero.Visible = true;
            }
        }

        /// <summary>
        /// Also undoes text set from code while the code is empty. For example, limpiar_campos(1)
        /// first empties the code, then writes "0.00" here, and this handler turns it back into "",
        /// so a fully cleared form shows an empty stock box.
        /// </summary>
        private void textBox_stock_TextChanged(object sender, EventArgs e)
        {
            if (textBox_codigo.Text == "")
            {
                textBox_stock.Text = "";
                textBox_codigo.Focus();
                label_capture_primero.Visible = true;
            }
        }
        /**
        * textBox_precio_TextChanged()
        * Se comprueba que ya se a capturado el codigo para todas las cajas de texto, de lo contrario se limpia
        * Parametros:
        *   object sender
        *   EventArgs e
        *  return: ninguno
        */
        private void textBox_precio_TextChanged(object sender, EventArgs e)
        {
            // Only typing in the price box counts. calcularPrecioVenta writes this box while the
            // cost or margin box has focus, and this guard keeps that write from recomputing the
            // margin in turn.
            if (textBox_precio.Focused)
            {
                if (textBox_codigo.Text == "")
                {
                    textBox_precio.Text = "";
                    textBox_codigo.Focus();
                    label_capture_primero.Visible = true;
                }
                else
                {
                    calcularPorcentajeGanancia();
                }
            }
        }
              
        /**
         * textBox_stock_KeyPress()
         * Comprueba que el campo stock solo contenga numeros
         * Parametros: 
         *      object sender,
         *      KeyPressEventArgs e
         * return:ninguno
         */
        private void textBox_stock_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The filter gets the box's current text, so the rules live in the shared helper.
            clase_extra.solo_numeros(sender, e, textBox_stock.Text);
        }
        /**
         * textBox_precio_KeyPress()
         * Comprueba que el campo precio solo contenga numeros
         * Parametros: 
         *      object sender,
         *      KeyPressEventArgs e
         * return:ninguno
         */
        private void textBox_precio_KeyPress(object sender, KeyPressEventArgs e)
        {
            clase_extra.solo_numeros(sender, e, textBox_precio.Text);
        }

        /**
         * dataGridView_mayoreo_EditingControlShowing()
         * Cuando se comienza a editar se manda llamar el metodo para comprobar que el texto es un número
         * Parametros: 
         *      object sender,
         *      DataGridViewEditingControlShowingEventArgs e
         * return: ninguno
         */
        private void dataGridView_mayoreo_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Numeric filtering attaches to the cell's editing control each time editing starts; the
            // grid reuses that control, so the handler is taken off first and runs once per key.
            e.Control.KeyPress -= new KeyPressEventHandler(comprobar_columna);
            e.Control.KeyPress += new KeyPressEventHandler(comprobar_columna);
        }
        /**
         * comprobar_columna()
         * Envia llamar la función de clase_extra para comprobar que el caracter es un numero flotante
         * Parametros: 
         *      object sender,
         *      EventArgs e
         * return: ninguno
         */
        void comprobar_columna(Object sender, EventArgs e)
        {
            // Attached as a KeyPressEventHandler although it takes EventArgs; C# delegate
            // contravariance allows this. The handler passes the key event on to the helper's
            // decimal-number filter.
            clase_extra.numeros_flotantes_datagridview(sender, e);
        }
        /**
         * dataGridView_mayoreo_CellValidating()
         * Comprueba que el texto es un numero
         * Parametros: 
         *      object sender,
         *      DataGridViewCellValidatingEventArgs e
         * return: ninguno
         */
        private void dataGridView_mayoreo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // An empty cell is allowed. Non-numeric text marks the row with an error and cancels,
            // which keeps the user in the cell until the value is corrected or cleared.
            if (!String.IsNullOrEmpty(e.FormattedValue.ToString()))
            {
                if (!clase_extra.EsNumero(e.FormattedValue.ToString()))
                {
                    dataGridView_mayoreo.Rows[e.RowIndex].ErrorText = "Solo Números";
                    e.Cancel = true;
                    return;
                }
            }
            // Under Mono, a cell edit ended with Tab or Enter removes the focused editing control, and
            // the form then focuses its first control, the code box, so leaving it runs consultar_codigo.
            // The grid takes the focus first.
            if (dataGridView_mayoreo.EditingControl != null && dataGridView_mayoreo.EditingControl.Focused)
            {
                dataGridView_mayoreo.Focus();
            }
        }



        /**
         * button_departamentos_Click()
         * Abrir la ventana de Departamentos, cuando se cierra hay que actualizar la lista de comboboxDepartamentos
         * Parametros: 
         *      object sender,
         *      EventArgs e
         * return: ninguno
         */
        private void button_departamentos_Click(object sender, EventArgs e)
        {
            // The department dialog is modal. The combo is refilled after it closes so any
            // department added there can be chosen at once.
            Departamentos form_departamento = new Departamentos();
            form_departamento.ShowDialog();
            llenar_departamentos();
            form_departamento.Dispose();
            this.textBox_codigo.Focus();
        }

        /** 
         * comprobar_campos_llenos();
         * Comprueba que los campos estén llenos
         * Parametros: ninguno
         * return: booleano
         */
        private bool comprobar_campos_llenos()
        {
            // Checks run in form order and the first failure returns false: code, description,
            // price, stock on hand, cost, whole-number stock for pieces, product type, at least
            // one tax. An empty code fails without focusing anything or showing a message.
            if (textBox_codigo.Text == "")
            {
                return false;
            }
            if (textBox_descripcion.Text == "")
            {
                textBox_descripcion.Focus();
                return false;
            }
            if (textBox_precio.Text == "")
            {
                textBox_precio.Focus();
                return false;
            }
            if (textBox_existencia.Text == "" || textBox_existencia.Text == ".")
            {
                textBox_existencia.Focus();
                return false;
            }
            // An empty cost is accepted and written back as "0", but a lone "." is rejected.
            if (textBox_precioCompra.Text == "")
            {
                textBox_precioCompra.Text = "0";
            }
            else if (textBox_precioCompra.Text == ".")
            {
                textBox_precioCompra.Focus();
                return false;
            }

            // Only products sold by piece need a whole-number minimum stock; products sold in bulk
            // skip this check.
            if (radioButton_unidad_pieza.Checked && !clase_extra.EsNumeroEntero(this.textBox_stock.Text))
            {
                MessageBox.Show("El STOCK DEBE SER UNA CANTIDAD ENTERA");
                return false;
            }

            // Index -1 means nothing is selected, which happens for example when the catalog is
            // empty.
            if (this.comboBox_tipo_producto.SelectedIndex == -1) {
                MessageBox.Show("SELECCIONE EL TIPO DE PRODUCTO");
                return false;
            }

            // A tax ticked just before saving is still an uncommitted edit; commit it so the check
            // and the rows written both see it.
            dataGridView_Impuesto.EndEdit();
            // An empty result means no Aplica box is ticked.
            if (this.getImpuestos() == "")
            {
                MessageBox.Show("SELECCIONE UN IMPUESTO AL PRODUCTO", "MENSAJE");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The image is resized and stored as Base64 text. Only the resized copy is disposed; the
        /// image shown in pictureBox1 stays usable. No picture gives an empty string.
        /// </summary>
        private string getImagenEnString()
        {
            if (this.pictureBox1.Image != null)
            {
                Image imagenOptimizada = Imagen.RedimensionarImagen(this.pictureBox1.Image);
                string imagenEnString = Convert.ToBase64String(Imagen.imageToByteArray(imagenOptimizada));
                if (imagenOptimizada != this.pictureBox1.Image) imagenOptimizada.Dispose();
                return imagenEnString;
            }
            else
            {
                return "";
            }

        }

        private void guardarProducto()
        {
            // Permission 11 is required to insert a product; without it only the shared error
            // message is shown.
            if (MUsuarios.comprobarPermiso(11, Principal.usuario))
            {
                if (comprobar_campos_llenos())
                {
                    // se_vende_por and utiliza_inventario are bytes set here, so they are written
                    // into the SQL text directly rather than as parameters.
                    byte se_vende_por = 0;
                    if (radioButton_a_granel.Checked)
                    {
                        se_vende_por = 1;
                    }
                    byte utiliza_inventario = 0;
                    if (radioButton_si_inventario.Checked)
                    {
                        utiliza_inventario = 1;
                    }
                    // Chooses the opening-stock movement. 3 means none: stock 0 writes no
                    // compensaciones row. Stock 5 gives se_agrego 1 with cantidad 5. Stock -3
                    // gives se_agrego 0 with cantidad -3, since the typed value is written as it
                    // is.
                    int seAgrega = 3;
                    double existenciaTextBox = Convert.ToDouble(this.textBox_existencia.Text);

                    if (existenciaTextBox > 0)
                        seAgrega = 1;
                    else if (existenciaTextBox < 0)
                        seAgrega = 0;

                    // Values typed by the user travel as named parameters, each a pair of name and
                    // value, rather than inside the SQL text.
                    List<String[]> parametrosProducto = new List<string[]>();
                    parametrosProducto.Add(new String[] { "@descripcion", this.textBox_descripcion.Text });
                    parametrosProducto.Add(new String[] { "@precio", this.textBox_precio.Text });
                    parametrosProducto.Add(new String[] { "@stock", this.textBox_stock.Text });
                    parametrosProducto.Add(new String[] { "@departamento", Convert.ToString(this.comboBox_departamento.SelectedValue) });
                    parametrosProducto.Add(new String[] { "@costo", this.textBox_precioCompra.Text });
                    parametrosProducto.Add(new String[] { "@existencia", this.textBox_existencia.Text });
                    parametrosProducto.Add(new String[] { "@tipo_producto", Convert.ToString(this.comboBox_tipo_producto.SelectedValue) });
                    parametrosProducto.Add(new String[] { "@tipo_unidad", Convert.ToString(this.comboBox_unidades.SelectedValue) });
                    parametrosProducto.Add(new String[] { "@usuario", Convert.ToString(Principal.usuario) });

                    // Every statement for this product is appended to one string between begin;
                    // and commit; and is sent in a single alterar2 call.
                    string consulta = "begin;"; //INICIO TRANSACCION
                    // fecha_alta takes the server's CURDATE(). @codigo and @imagen are used here
                    // although their values are added only at the end.
                    consulta += "INSERT INTO productos " +
                        "(productoid,descripcion,se_vende_por,precio,utiliza_inventario,stock," +
                        "   departamento,fecha_alta,costo,existencia,imagen,tipo_producto,tipo_unidad) " +
                        "VALUES (@codigo,@descripcion,'" + se_vende_por +
                        "'   ,@precio," + utiliza_inventario + ",@stock" +
                        ",@departamento,CURDATE(),@costo" +
                        "   ,@existencia,@imagen,@tipo_producto,@tipo_unidad);";
                    
                    // These catalog upserts run right away through their own calls and are not
                    // part of the batch. They take effect even if a later check returns or the
                    // product insert fails.
                    this.insertarProducto(Convert.ToString(this.comboBox_tipo_producto.SelectedValue));
                    this.insertarUnidad(Convert.ToString(this.comboBox_unidades.SelectedValue));

                    // Movement type 3 with the text 'Alta de producto' records the opening stock,
                    // using the product's cost.
                    if (seAgrega != 3)
                    {
                        consulta += "INSERT INTO compensaciones " +
                            "(tipo_movimientoid,productoid,se_agrego,cantidad,costo,"+
                            "   fecha,comentario,usuario) " +
                            "VALUES (3,@codigo," + seAgrega + "," + existenciaTextBox + ",@costo" +
                            ",   NOW(),'Alta de producto',@usuario);";
                    }
                    /////////Mayoreo/////////
                    foreach (DataGridViewRow row in this.dataGridView_mayoreo.Rows)
                    {
                        // A wholesale row with both cells filled is inserted. A row with only one
                        // cell filled stops the whole save with a message. Fully empty rows,
                        // including the grid's new-row line, are skipped.
                        if (Convert.ToString(row.Cells["dg_a_partir_de"].Value) != "" && Convert.ToString(row.Cells["dg_precio"].Value) != "")
                        {
                            // Products sold by piece need whole-number thresholds, for example 12
                            // rather than 2.5.
                            if (radioButton_unidad_pieza.Checked && !clase_extra.EsNumeroEntero(row.Cells["dg_a_partir_de"].Value.ToString()))
                            {
                                MessageBox.Show("La cantidad debe ser un Entero","ERROR EN MAYOREO");
                                return;
                            }
                            consulta += "INSERT INTO precio_mayoreo (productoid,mas_de,precio) VALUES";
                            // Parameter names get the row index appended, for example @mas_de0 and
                            // @mayoreo_precio0, so each row has its own names within one batch.
                            consulta += " (@codigo,@mas_de" + row.Index + ",@mayoreo_precio" + row.Index + ");";
                            parametrosProducto.Add(new String[] { "@mas_de" + row.Index, Convert.ToString(row.Cells["dg_a_partir_de"].Value) });
                            parametrosProducto.Add(new String[] { "@mayoreo_precio" + row.Index, Convert.ToString(row.Cells["dg_precio"].Value) });
                        }
                        else if (Convert.ToString(row.Cells["dg_a_partir_de"].Value) != "" || Convert.ToString(row.Cells["dg_precio"].Value) != "")//Cuando no estan vacios los datos que pase por la primera validación
                        {
                            //Hay un error al capturar la información de mayoreo, revise la información
                            MessageBox.Show("Revise la tabla Mayoreo","ERROR, DATOS INCOMPLETOS");
                            return;
                        }
                    }

                    // Committed checkbox values are read here. comprobar_campos_llenos has already
                    // called EndEdit, so a last-moment tick is included. The hidden id in column 0
                    // is the value linked.
                    foreach (DataGridViewRow row in dataGridView_Impuesto.Rows)
                    {
                        if (Convert.ToBoolean(((DataGridViewCheckBoxCell)row.Cells[1]).Value))
                        {
                            consulta += "INSERT INTO productos_impuestos (productoid, fk_impuesto) VALUES";
                            consulta = consulta + "(@codigo,@impuesto" + row.Index + ");";
                            parametrosProducto.Add(new String[] { "@impuesto" + row.Index, row.Cells[0].Value.ToString() });
                        }
                    }

                    consulta += "commit;";// FIN TRANSACCION

                    // @codigo and @imagen are added only after the statements are built.
                    parametrosProducto.Add(new String[] { "@codigo", this.textBox_codigo.Text });
                    // The picture is resized and encoded only now, after every check has passed.
                    parametrosProducto.Add(new String[] { "@imagen", this.getImagenEnString() });

                    // A result above zero counts as success. The catalogs are then reloaded,
                    // undoing any one-row list left by the search dialogs, and the whole form is
                    // cleared, code included.
                    if (sql.alterar2(consulta, parametrosProducto) > 0)
                    {
                        llenar_cat_producto2();
                        llenar_cat_unidades2();
                        limpiar_campos(1);
                    }
                    else
                    {
                        // Any failure of the batch shows this message, which names a duplicate
                        // code or description as the cause to check.
                        MessageBox.Show("REVISE QUE EL CODIGO O LA DESCRIPCION\nNO SE ENCUENTRE YA ALMACENADA", "ERROR AL GUARDAR");
                    }
                }
            }
            else
            {
                // Missing permission 11 ends here without touching the form.
                Principal.mensajeError();
            }
        }

        private void button_guardar_Click(object sender, EventArgs e)
        {

            // Save by button; F11 reaches the same method when the button is enabled.
            this.guardarProducto();
        }

        /**
         * limpiar_campos(byte todo);
         * Limpia los campos en 2 modos, uno limpia todos los campos, otro limpia todos menos el codigo.
         * Parametros: entero
         * return: ninguno
         */
        private void limpiar_campos(byte todo)
        {
            // Mode 1 also clears the code. That assignment fires textBox_codigo_TextChanged, which
            // runs limpiar_campos(0) before the rest of this method continues.
            if (todo == 1)
            {
                textBox_codigo.Text = "";
            }
            this.textBox_descripcion.Text = "";

            // Resets to piece and uses inventory; a change in the checked radio also updates the
            // price caption through the CheckedChanged handlers.
            this.radioButton_unidad_pieza.Checked = true;
            this.radioButton_si_inventario.Checked = true;

            this.textBox_stock.Text = "0.00";
            this.textBox_precio.Text = "";
            //Limpiar tabla
            this.dataGridView_mayoreo.Rows.Clear();
            this.textBox_precioCompra.Text = "";
            this.textBoxGanancia.Text = "";
            // Stock on hand has no TextChanged handler, so this "0" stays even when the code is
            // empty.
            this.textBox_existencia.Text = "0";

            // The image is disposed before it is dropped; an image loaded from disk keeps its file
            // open until it is disposed.
            if (pictureBox1.Image != null)
            {
                PictureBox picture = this.pictureBox1;
                picture.Image.Dispose();
                picture.Image = null;
            }
        }


        /**
         * textBox_stock_Validating()
         * Comprueba que el campo no venga vacio después de ser llenado por el usuario, si es así lo rellena de 0
         * Parametros: 
         *      object sender,
         *      CancelEventArgs e
         * return: 
         */
        private void textBox_stock_Validating(object sender, CancelEventArgs e)
        {
            // Never cancels; an empty box or a lone "." becomes "0.00" when focus leaves the stock
            // box.
            if (textBox_stock.Text == "." || textBox_stock.Text == "") {
                textBox_stock.Text = "0.00";
            }
        }

        /**
         * textBox_precio_Validating()
         * Comprueba que el campo no contenga solo un punto después de ser llenado por el usuario, si es así lo vacía
         * Parametros: 
         *      object sender,
         *      CancelEventArgs e
         * return: 
         */
        private void textBox_precio_Validating(object sender, CancelEventArgs e)
        {
            // A lone "." becomes empty, so the price checks and calculations treat it as missing.
            if (textBox_precio.Text == "." || textBox_precio.Text == "")
            {
                textBox_precio.Text = "";
            }
        }

        private void modificarProducto()
        {
            // Permission 12 is required to modify a product.
            if (MUsuarios.comprobarPermiso(12, Principal.usuario))
            {
                if (comprobar_campos_llenos())
                {
                    // The stock stored in the database is read again here and compared with the
                    // box to work out the movement written below.
                    double existenciaActual = Convert.ToDouble(modeloProductos.buscar(this.textBox_codigo.Text).Rows[0]["existencia"]);
                    double existenciaTextBox = Convert.ToDouble(this.textBox_existencia.Text);
                    byte se_vende_por = 0;
                    List<String[]> parametros = new List<string[]>();
                    parametros.Add(new String[] { "@codigo", this.textBox_codigo.Text });
                    // Unlike guardarProducto, @codigo and @imagen are added at the start;
                    // statements may use a parameter wherever it sits in the list.
                    parametros.Add(new String[] { "@imagen", this.getImagenEnString() });

                    if (radioButton_a_granel.Checked)
                    {
                        se_vende_por = 1;
                    }
                    // Turning inventory off requires the stock box to read 0. For example, stock 4
                    // with NO ticked shows the error and nothing is saved.
                    byte utiliza_inventario = 1;
                    if (radioButton_no_inventario.Checked)
                    {
                        utiliza_inventario = 0;
                        if (existenciaTextBox != 0)
                        {
                            MessageBox.Show("Para dejar de utilizar el inventario es\nnecesario que el producto no tenga\nexistencia", "ERROR");
                            return;
                        }
                    }

                    parametros.Add(new String[] { "@descripcion", this.textBox_descripcion.Text });
                    parametros.Add(new String[] { "@precio", this.textBox_precio.Text });
                    parametros.Add(new String[] { "@stock", this.textBox_stock.Text });
                    parametros.Add(new String[] { "@departamento", Convert.ToString(this.comboBox_departamento.SelectedValue) });
                    parametros.Add(new String[] { "@existencia", this.textBox_existencia.Text });
                    parametros.Add(new String[] { "@costo", this.textBox_precioCompra.Text });
                    parametros.Add(new String[] { "@tipo_producto", Convert.ToString(this.comboBox_tipo_producto.SelectedValue) });
                    parametros.Add(new String[] { "@tipo_unidad", Convert.ToString(this.comboBox_unidades.SelectedValue) });
                    parametros.Add(new String[] { "@usuario", Convert.ToString(Principal.usuario) });

                    string consulta = "begin;"; //INICIO TRANSACCION
                    // Every column is overwritten from the form, including the image, so an
                    // emptied picture box stores an empty image.
                    consulta += "UPDATE productos SET descripcion=@descripcion" +
                        "   ,se_vende_por=" + se_vende_por + ",precio=@precio," +
                        "   stock=@stock   ,departamento=@departamento" +
                        "   ,utiliza_inventario=" + utiliza_inventario + "   ,existencia=@existencia" +
                        "   ,costo=@costo   ,imagen=@imagen" +
                        "   ,tipo_producto=@tipo_producto"+
                        "   ,tipo_unidad=@tipo_unidad WHERE productoid=@codigo;";
                    
                    // Same immediate catalog upserts as when saving; they run outside this batch.
                    this.insertarProducto(Convert.ToString(this.comboBox_tipo_producto.SelectedValue));
                    this.insertarUnidad(Convert.ToString(this.comboBox_unidades.SelectedValue));

                    // A changed stock writes a movement of type 2 for the difference. For example,
                    // stored 10 and typed 7 give se_agrega 0 and cantidad 3, while stored 10 and
                    // typed 12 give se_agrega 1 and cantidad 2.
                    if (existenciaActual != existenciaTextBox)
                    {
                        int se_agrega;
                        double cantidad;
                        if (existenciaTextBox > existenciaActual)
                        {
                            se_agrega = 1;
                            cantidad = existenciaTextBox - existenciaActual;
                        }
                        else
                        {
                            se_agrega = 0;
                            cantidad = existenciaActual - existenciaTextBox;
                        }
                        consulta += "INSERT INTO compensaciones " +
                        "(tipo_movimientoid,productoid,se_agrego,cantidad,costo," +
                        "   fecha,comentario,usuario) " +
                        "VALUES (2,@codigo," + se_agrega + "," + cantidad + "" +
                        ",@costo,   NOW(),'Se altera existencia desde el modulo de Alta de Productos',@usuario);";
                    }
                    
                    // Wholesale prices are replaced, not merged: all stored rows are deleted, then
                    // the grid rows are inserted. An empty grid removes every wholesale price.
                    consulta += "DELETE FROM precio_mayoreo WHERE productoid=@codigo;";
                    /////////Mayoreo/////////
                    foreach (DataGridViewRow row in this.dataGridView_mayoreo.Rows)
                    {
                        if (Convert.ToString(row.Cells["dg_a_partir_de"].Value) != "" && Convert.ToString(row.Cells["dg_precio"].Value) != "")
                        {
                            if (radioButton_unidad_pieza.Checked && !clase_extra.EsNumeroEntero(row.Cells["dg_a_partir_de"].Value.ToString()))
                            {
                                MessageBox.Show("La cantidad debe ser un Entero", "ERROR EN MAYOREO");
                                return;
                            }
                            consulta += "INSERT INTO precio_mayoreo (productoid,mas_de,precio) VALUES";
                            consulta += " (@codigo,@mas_de" + row.Index + ",@mayoreo_precio" + row.Index + ");";
                            parametros.Add(new String[] { "@mas_de" + row.Index, Convert.ToString(row.Cells["dg_a_partir_de"].Value) });
                            parametros.Add(new String[] { "@mayoreo_precio" + row.Index, Convert.ToString(row.Cells["dg_precio"].Value) });
                        }
                        else if (Convert.ToString(row.Cells["dg_a_partir_de"].Value) != "" || Convert.ToString(row.Cells["dg_precio"].Value) != "")//Cuando no estan vacios los datos que pase por la primera validación
                        {
                            //Hay un error al capturar la información de mayoreo, revise la información
                            MessageBox.Show("Revise la tabla Mayoreo", "ERROR, DATOS INCOMPLETOS");
                            return;
                        }
                    }

                    // Tax links are replaced the same way, so only the boxes ticked at save time
                    // remain linked.
                    consulta += "DELETE FROM productos_impuestos WHERE productoid =@codigo;";
                    foreach (DataGridViewRow row in dataGridView_Impuesto.Rows)
                    {
                        if (Convert.ToBoolean(((DataGridViewCheckBoxCell)row.Cells[1]).Value))
                        {
                            consulta += "INSERT INTO productos_impuestos (productoid, fk_impuesto) VALUES";
                            consulta = consulta + "(@codigo,@impuesto" + row.Index + ");";
                            parametros.Add(new String[] { "@impuesto" + row.Index, row.Cells[0].Value.ToString() });
                        }
                    }
                    consulta += "commit;";// FIN TRANSACCION

                    // On success the form resets exactly as after a save; on failure the entered
                    // data stays for correction.
                    if (sql.alterar2(consulta, parametros) > 0)
                    {
                        llenar_cat_producto2();
                        llenar_cat_unidades2();
                        limpiar_campos(1);
                    }
                    else
                    {
                        MessageBox.Show("No se Actualizo, Revise la información capturada\n y vuelva a intentar", "ERROR");
                    }

                }
            }
            else
            {
                Principal.mensajeError();
            }
        }

        private void button_modificar_Click(object sender, EventArgs e)
        {
            this.modificarProducto();
        }

        private void radioButton_a_granel_CheckedChanged(object sender, EventArgs e)
        {
            // label4 is the caption beside the sale price box.
            label4.Text = "PRECIO DE VENTA POR KILO";
        }

        private void radioButton_unidad_pieza_CheckedChanged(object sender, EventArgs e)
        {
            label4.Text = "PRECIO DE VENTA POR PIEZA";
        }

        /// <summary>
        /// KeyPreview is on, so the form sees keys before the focused control. F1 opens search, F3
        /// clears, and F11 and F12 act only while their buttons are enabled. Ctrl with numpad 1 to
        /// 8 jumps to the fields numbered (1) to (8) on the labels, and Ctrl with P, G, S or N
        /// picks the radio buttons.
        /// </summary>
        private void Productos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                abrirConsultaProductos();
            }
            else if (e.KeyCode == Keys.F3)
            {
                limpiar_campos(1);
            }
            else if (e.KeyCode == Keys.F11 && this.button_guardar.Enabled)
            {
                this.guardarProducto();
            }
            else if (e.KeyCode == Keys.F12 && this.button_modificar.Enabled)
            {
                this.modificarProducto();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad1)
            {
                this.textBox_codigo.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad2)
            {
                this.textBox_descripcion.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad3)
            {
                this.comboBox_departamento.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad4)
            {
                this.textBox_precioCompra.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad5)
            {
                this.textBoxGanancia.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad6)
            {
                this.textBox_precio.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad7)
            {
                this.textBox_stock.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.NumPad8)
            {
                this.textBox_existencia.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.P)
            {
                this.radioButton_unidad_pieza.Checked = true;
            }
            else if (e.Control && e.KeyCode == Keys.G)
            {
                this.radioButton_a_granel.Checked = true;
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                this.radioButton_si_inventario.Checked = true;
            }
            else if (e.Control && e.KeyCode == Keys.N)
            {
                this.radioButton_no_inventario.Checked = true;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Clears the whole form, code included.
            limpiar_campos(1);
        }


        //Abrir la ventana para buscar productos
        private void button_productos_Click(object sender, EventArgs e)
        {
            abrirConsultaProductos();
        }

        /**
         * abrirConsultaProductos()
         * Abrir la ventana para consultar los productos
         * Guarda la búsqueda en el textBox del codigo
         * Limpia los campos 
         * */
        private void abrirConsultaProductos()
        {
            // Principal.BUSQUEDA_CON_IMAGENES picks the search dialog. The image search is given
            // the code box and consultar_codigo, so it fills the code and runs the lookup itself.
            if (Principal.BUSQUEDA_CON_IMAGENES)
            {
                FindImgProdForm form = new FindImgProdForm(textBox_codigo, consultar_codigo, this.Width, this.Height, true);
                form.ShowDialog();
                form.Dispose();
                // If the flag differs after the dialog closes, the search reopens with the other
                // kind of dialog.
                if (!Principal.BUSQUEDA_CON_IMAGENES)
                {
                    abrirConsultaProductos();
                }
            }
            else
            {
                // The list search returns the chosen code. Setting it clears the fields through
                // TextChanged, and consultar_codigo is then called directly because focus never
                // left the code box.
                CajaProductos form = new CajaProductos(1);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    this.textBox_codigo.Text = form.Codigo;
                    consultar_codigo();
                }
                form.Dispose();
                if (Principal.BUSQUEDA_CON_IMAGENES)
                {
                    abrirConsultaProductos();
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {

            Console.WriteLine("excel");
        }

        private void button_excelVentas_Click(object sender, EventArgs e)
        {
            // The import dialog is modal, and departments are refilled after it closes.
            WelroRia.vistas.ImportarProductos form_productos = new WelroRia.vistas.ImportarProductos();
            form_productos.ShowDialog();
            llenar_departamentos();
            form_productos.Dispose();
        }

        /**
         * VALIDACION DE TIPOS DE DATOS
         */
        private void textBoxGanancia_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same key filter as the other numeric boxes, given the margin box's current text.
            clase_extra.solo_numeros(sender, e, this.textBoxGanancia.Text);
        }

        private void textBox_precioCompra_KeyPress(object sender, KeyPressEventArgs e)
        {
            clase_extra.solo_numeros(sender, e, this.textBox_precioCompra.Text);
        }

        private void textBox_existencia_KeyPress(object sender, KeyPressEventArgs e)
        {
            clase_extra.solo_numeros(sender, e, textBox_existencia.Text);
        }

        private void textBox_precioCompra_TextChanged(object sender, EventArgs e)
        {
            // Only typing in the cost box recomputes the sale price; values set from code, such as
            // when a product loads, leave the price alone.
            if (this.textBox_precioCompra.Focused)
            {
                this.calcularPrecioVenta();
            }
        }

        private void textBoxGanancia_TextChanged(object sender, EventArgs e)
        {
            // calcularPorcentajeGanancia writes this box while the price box has focus; this guard
            // keeps that write from recomputing the price in turn.
            if (this.textBoxGanancia.Focused)
            {
                this.calcularPrecioVenta();
            }
        }

        private void buttonLimpiarImagen_Click(object sender, EventArgs e)
        {
            // Dispose before dropping the reference, as in limpiar_campos; the next save or modify
            // then stores an empty image.
            if (pictureBox1.Image != null)
            {
                PictureBox picture = this.pictureBox1;
                picture.Image.Dispose();
                picture.Image = null;
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Choosing a file replaces the picture, and the previous image is disposed first.
            // Cancelling the dialog leaves the current picture.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Create a new Bitmap object from the picture file on disk,
                // and assign that to the PictureBox.Image property
                if (pictureBox1.Image != null)
                {
                    PictureBox picture = this.pictureBox1;
                    picture.Image.Dispose();
                    picture.Image = null;
                }

                string nombreArchivo = openFileDialog1.FileName;

                // Image.FromFile keeps the chosen file open for as long as the image lives, until
                // it is disposed.
                pictureBox1.Image = Image.FromFile(nombreArchivo);
            }
        }

        private void textBox_codigo_Click(object sender, EventArgs e)
        {
            // Shows the on-screen text keyboard for the clicked box; the designer wires this to
            // the code and description boxes.
            Teclado.mostrarAlfa((TextBox)sender);
        }

        private void textBox_precioCompra_Click(object sender, EventArgs e)
        {
            // Shows the on-screen numeric keyboard for the clicked box; the designer wires this to
            // cost, margin, price, stock and stock on hand.
            Teclado.mostrarNumerico((TextBox)sender);
        }

        private void buttonDetalleImpuestos_Click(object sender, EventArgs e)
        {
            // Tax details need a sale price; an empty box or a lone "." only moves focus to it.
            if (this.textBox_precio.Text == "" || textBox_precio.Text == ".")
            {
                this.textBox_precio.Focus();
            }
            else
            {
                DataTable dtImpuestos = new DataTable();

                dtImpuestos.Columns.Add("descripcion", typeof(string));
                dtImpuestos.Columns.Add("total", typeof(double));
                
                // The ticked total decides whether details are shown; with nothing ticked only the
                // "Sin impuestos" message appears.
                if (getPorcentajeImpuestos() > 0)
                {
                    double precio = Convert.ToDouble(this.textBox_precio.Text);
                    foreach (DataGridViewRow row in dataGridView_Impuesto.Rows)
                    {
                        if (Convert.ToBoolean(((DataGridViewCheckBoxCell)row.Cells[1]).Value))
                        {
                            // Each tax is treated as included in the price and worked out on its
                            // own from the full price: precio - round(precio / (1 + pct/100), 4).
                            // For example, 116 at 16% gives 116 - 100 = 16, and 116 at 8% gives
                            // 116 - 107.4074 = 8.5926.
                            double impuesto = precio - Math.Round((precio / (((Convert.ToDouble(row.Cells[3].Value)) * 0.01 + 1))),4);
                            dtImpuestos.Rows.Add(row.Cells[2].Value, impuesto);
                        }
                    }

                    // The detail form gets one row of name and amount for each ticked tax.
                    ImpuestosDetalleProductoFrm form = new ImpuestosDetalleProductoFrm(dtImpuestos);
                    form.ShowDialog();
                    form.Dispose();
                }
                else
                {
                    MessageBox.Show("Sin impuestos");
                }
            }
        }

        private void dataGridView_Impuesto_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignored while a listarImpuestos overload is rebinding the grid.
            if (boolListarImpuestos == true)
                return;
            else
            {
                // A click in the Aplica column sets to false every box whose stored Value is true,
                // so ticks committed earlier are dropped when another box is clicked. The margin
                // is then recomputed.
                if (e.ColumnIndex == 1)
                {
                    foreach (DataGridViewRow row in dataGridView_Impuesto.Rows)
                    {
                        if (Convert.ToBoolean(row.Cells[1].Value))
                        {
                            row.Cells[1].Value = false;
                        }
                    }
                    calcularPorcentajeGanancia();
                }
            }
        }

        private void button_agregar_producto_Click(object sender, EventArgs e)
        {
            // Adding a product type is only possible with invoicing on, the same flag that shows
            // the button.
            if (Principal.FACTURACION)
            {
                abrirConsultaTipoProductos();
            }
        }

        private void abrirConsultaTipoProductos()
        {
            
            // The search dialog returns a description and a code, and the code is converted to an
            // integer for the combo row.
            BuscarProductos form = new BuscarProductos(1);
            if (form.ShowDialog() == DialogResult.OK)
            {
                llenar_tipo_producto(form.descripcion, Convert.ToInt32(form.Codigo));
            }
            form.Dispose();
        }

        /// <summary>
        /// Replaces the combo's whole list with a single row built from the dialog's choice. That
        /// row stays the only entry until llenar_cat_producto2 reloads the catalog after a save or
        /// modify.
        /// </summary>
        private void llenar_tipo_producto(string descripcion, int codigo)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Descripcion", typeof(string));
            dt.Columns.Add("Codigo", typeof(int));

            dt.Rows.Add(descripcion, codigo);

            this.comboBox_tipo_producto.DataSource = dt;
            this.comboBox_tipo_producto.DisplayMember = "Descripcion";
            this.comboBox_tipo_producto.ValueMember = "Codigo";

        }

        /// <summary>
        /// Upserts the selected type into cat_tipo_producto, keyed by c_ClaveProdServ with the
        /// combo's shown text as its description. ON DUPLICATE KEY UPDATE replaces the description
        /// of a key that already exists.
        /// </summary>
        private void insertarProducto(String c_ClaveProdServ)
        {
            string consulta = "begin;";//INICIO TRANSACCION
            consulta += "INSERT INTO cat_tipo_producto (c_ClaveProdServ,descripcion)";
            consulta = consulta + " VALUES (@codigo,@descripcion) ";
            consulta += "ON DUPLICATE KEY UPDATE ";
            consulta += "c_ClaveProdServ = VALUES(c_ClaveProdServ), ";
            consulta += "descripcion = VALUES(descripcion);";
            consulta += "commit;";// FIN TRANSACCION

            Console.WriteLine("consulta opt: " + consulta);

            List<String[]> parametrosProducto = new List<string[]>();
            parametrosProducto.Add(new String[] { "@codigo", c_ClaveProdServ });
            parametrosProducto.Add(new String[] { "@descripcion", this.comboBox_tipo_producto.Text });

            // Sent through consulta2 as its own call, separate from the product batch.
            sql.consulta2(consulta, parametrosProducto);
        
            
        }

        /// <summary>
        /// Same upsert for units: keyed by c_ClaveUnidad, with the combo's shown text stored as
        /// Nombre.
        /// </summary>
        private void insertarUnidad(String c_ClaveUnidad)
        {
            string consulta = "begin;";//INICIO TRANSACCION
            consulta += "INSERT INTO cat_unidades (c_ClaveUnidad,Nombre)";
            consulta = consulta + " VALUES (@codigo,@nombre) ";
            consulta += "ON DUPLICATE KEY UPDATE ";
            consulta += "c_ClaveUnidad = VALUES(c_ClaveUnidad), ";
            consulta += "Nombre = VALUES(Nombre);";
            consulta += "commit;";// FIN TRANSACCION

            Console.WriteLine("consulta opt: " + consulta);

            List<String[]> parametrosProducto = new List<string[]>();
            parametrosProducto.Add(new String[] { "@codigo", c_ClaveUnidad });
            parametrosProducto.Add(new String[] { "@nombre", this.comboBox_unidades.Text });

            sql.consulta2(consulta, parametrosProducto);


        }

        private void button_agregar_unidad_Click(object sender, EventArgs e)
        {
            // Adding a unit is only possible with invoicing on.
            if (Principal.FACTURACION)
            {
                abrirConsultaUnidades();
            }
        }

        private void abrirConsultaUnidades()
        {

            // The unit search returns its code as text and it is kept as text, unlike the product
            // type code.
            BuscarUnidades form = new BuscarUnidades(1);
            if (form.ShowDialog() == DialogResult.OK)
            {
                llenar_tipo_unidad(form.descripcion, form.Codigo);
            }
            form.Dispose();
        }

        /// <summary>
        /// Narrows the unit combo to the chosen unit alone until llenar_cat_unidades2 reloads the
        /// catalog.
        /// </summary>
        private void llenar_tipo_unidad(string descripcion, string codigo)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Descripcion", typeof(string));
            dt.Columns.Add("Codigo", typeof(string));

            dt.Rows.Add(descripcion, codigo);

            this.comboBox_unidades.DataSource = dt;
            this.comboBox_unidades.DisplayMember = "Descripcion";
            this.comboBox_unidades.ValueMember = "Codigo";

        }

        private void button2_Click_1(object sender, EventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Permission 28 opens the tax catalog. Afterwards the grid is rebuilt with nothing
            // ticked, so ticks already set for a loaded product are cleared.
            if (MUsuarios.comprobarPermiso(28, Principal.usuario))
            {
                CapturaImpuestos form = new CapturaImpuestos();
                form.ShowDialog();
                this.listarImpuestos();
                form.Dispose();
            }
            else
            {
                MessageBox.Show("Acceso Denegado", "INFO");
            }
            
        }
    }

}
