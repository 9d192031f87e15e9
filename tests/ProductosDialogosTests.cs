/*
 * Tests of the product catalogue dialogs: departments, taxes, the tax detail view, unit lookup
 * against a web portal, image search tiles, the on-screen keyboards, and the Productos form saving
 * with F11 and F12. Most tests start from a fresh admin database and drive the forms through their
 * private controls and methods, using Entorno.campo, Entorno.llamar or reflection. Modal dialogs
 * and message boxes block the calling code, so a WinForms timer or Entorno.cerrarAvisos handles
 * them from inside their message loop. tabla reads a bound combo or grid back as a DataTable.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using WelroRia;
using WelroRia.lib;
using WelroRia.modelos;
using WelroRia.vistas.modales;
using Xunit;

namespace Tests
{
    [Collection("bd")]
    public class ProductosDialogosTests
    {
        /// <summary>
        /// Accepts only a ComboBox or a DataGridView; any other control reaches the DataGridView
        /// cast and throws.
        /// </summary>
        static DataTable tabla(Control c)
        {
            object fuente = c is ComboBox ? ((ComboBox)c).DataSource : ((DataGridView)c).DataSource;
            // The binding may be a DataTable or a DataView over one; a DataView is unwrapped to
            // its Table, so rows hidden by its filter are still returned.
            return fuente as DataTable ?? ((DataView)fuente).Table;
        }

        [Fact]
        public void DepartamentoAgregadoApareceEnProductosYSoloSeEliminaSinProductos()
        {
            Entorno.comoAdmin();
            using (Departamentos d = new Departamentos())
            {
                Entorno.campo<TextBox>(d, "textBoxDepartamento").Text = "lacteos";
                // Null means the department was added; it is stored in capitals, as the Productos
                // combo below shows, so the same name typed in capitals is then refused as
                // existing.
                Assert.Null(d.agregar());
                Entorno.campo<TextBox>(d, "textBoxDepartamento").Text = "LACTEOS";
                Assert.Equal("El departamento ya existe", d.agregar());
                // A Productos form opened afterwards loads its department list again and already
                // offers the new one.
                using (Productos p = new Productos())
                    Assert.Contains("LACTEOS", tabla(Entorno.campo<ComboBox>(p, "comboBox_departamento")).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                ListBox lista = Entorno.campo<ListBox>(d, "listBoxDepartamentos");
                lista.SelectedItem = "OTRO";
                // OTRO is refused with a message, while LACTEOS, which no product uses, is
                // deleted.
                Assert.NotNull(d.eliminar());
                lista.SelectedItem = "LACTEOS";
                Assert.Null(d.eliminar());
            }
            // After the dialog closes, OTRO is the only row left in the table.
            Assert.Equal("OTRO", Entorno.mysql("SELECT departamento FROM departamentos"));
        }

        [Fact]
        public void ImpuestoAgregadoSeOfreceAProductosYDesactivadoYaNo()
        {
            Entorno.comoAdmin();
            using (CapturaImpuestos c = new CapturaImpuestos())
            {
                c.Show();
                Entorno.campo<TextBox>(c, "textBoxDescripcion").Text = "IEPS";
                // 150 percent is refused with a message, and 8 is accepted.
                Entorno.campo<TextBox>(c, "textBoxPorcentaje").Text = "150";
                Assert.NotNull(c.guardar());
                Entorno.campo<TextBox>(c, "textBoxPorcentaje").Text = "8";
                Assert.Null(c.guardar());
                using (Productos p = new Productos())
                    Assert.Contains("IEPS", tabla(Entorno.campo<DataGridView>(p, "dataGridView_Impuesto")).Rows.Cast<DataRow>().Select(r => r["Impuesto"].ToString()));
                // Row 1 is IEPS because row 0 is the IVA the fresh database holds; selecting it
                // loads it into the boxes, so the next save updates it instead of adding a row.
                c.seleccionar(1);
                Assert.Equal("IEPS", Entorno.campo<TextBox>(c, "textBoxDescripcion").Text);
                Entorno.campo<CheckBox>(c, "checkBoxActivo").Checked = false;
                Assert.Null(c.guardar());
            }
            // IVA stays active at 16, and IEPS is stored at 8 and inactive.
            Assert.Equal("IVA\t16.00\t1\nIEPS\t8.00\t0", Entorno.mysql("SELECT descripcion,porcentaje,estatus FROM cat_impuestos ORDER BY PK_impuesto"));
            using (Productos p = new Productos())
                Assert.Single(tabla(Entorno.campo<DataGridView>(p, "dataGridView_Impuesto")).Rows);
        }

        [Fact]
        public void DetalleDeImpuestosMuestraElIvaDelPrecio()
        {
            Entorno.comoAdmin();
            using (Productos p = new Productos())
            {
                p.Show();
                Entorno.campo<TextBox>(p, "textBox_precio").Text = "116";
                // Checks the first tax row, IVA, for a price of 116 before asking for the detail.
                Entorno.campo<DataGridView>(p, "dataGridView_Impuesto").Rows[0].Cells[1].Value = true;
                string visto = null;
                Timer t = new Timer { Interval = 300 };
                t.Tick += (s, e) =>
                {
                    foreach (ImpuestosDetalleProductoFrm f in Application.OpenForms.OfType<ImpuestosDetalleProductoFrm>().ToList())
                    {
                        DataGridViewRow fila = Entorno.campo<DataGridView>(f, "dataGridViewImpuestos").Rows[0];
                        visto = fila.Cells[0].Value + " " + fila.Cells[1].Value;
                        f.Close();
                    }
                };
                t.Start();
                // The click handler is private and opens the detail form modally, so it is called
                // by reflection while the timer reads the first row and closes the form.
                typeof(Productos).GetMethod("buttonDetalleImpuestos_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p, new object[] { null, EventArgs.Empty });
                t.Stop();
                // The expected amount is formatted with N2 in the current culture, so the
                // comparison holds whatever decimal separator the machine uses.
                Assert.Equal("IVA " + 16.0.ToString("N2"), visto);
            }
        }

        [Fact]
        public void BuscarUnidadesDevuelveLaUnidadElegidaDelPortal()
        {
            Entorno.comoAdmin();
            // A free loopback port is found by binding to port 0; the HTTP prefix built from it
            // ends with a slash, as HttpListener requires.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)libre.LocalEndpoint).Port + "/";
            libre.Stop();
            HttpListener portal = new HttpListener();
            portal.Prefixes.Add(url);
            portal.Start();
            // Only one request is answered: the unit catalogue for the path /cat-unidades/, and an
            // empty list for any other path.
            portal.BeginGetContext(r =>
            {
                HttpListenerContext c = portal.EndGetContext(r);
                byte[] b = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath == "/cat-unidades/"
                    ? "[{\"pkUnidad\":\"H87\",\"nombre\":\"Pieza\"},{\"pkUnidad\":\"KGM\",\"nombre\":\"Kilogramo\"}]" : "[]");
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }, null);
            // Points the shop's web service address at this local portal, so BuscarUnidades
            // queries it.
            Entorno.mysql("UPDATE parametros_comercio SET urlWS='" + url + "'");
            try
            {
                using (BuscarUnidades b = new BuscarUnidades(1))
                {
                    b.Show();
                    Entorno.campo<TextBox>(b, "TextBox_codigo").Text = "kilo";
                    // The text kilo picks the Kilogramo entry, not Pieza, and sets its code, its
                    // name and an OK result.
                    Assert.True(b.regresar_codigo());
                    Assert.Equal("KGM", b.Codigo);
                    Assert.Equal("Kilogramo", b.descripcion);
                    Assert.Equal(DialogResult.OK, b.DialogResult);
                }
            }
            finally
            {
                // Closing the listener releases the prefix even if an assertion failed.
                portal.Close();
            }
        }

        [Fact]
        public void BusquedaConImagenesEscribeElCodigoYVuelveAlModoTexto()
        {
            Entorno.comoAdmin();
            // A blank 40 by 30 bitmap is stored as Base64 text in the product's imagen column.
            string imagen = Convert.ToBase64String(Imagen.imageToByteArray(new System.Drawing.Bitmap(40, 30)));
            Entorno.mysql("INSERT INTO departamentos VALUES ('BEBIDAS'); INSERT INTO productos (productoid,descripcion,departamento,precio,imagen)"
                + " VALUES ('7501','REFRESCO','BEBIDAS',15,'" + imagen + "')");
            TextBox codigo = new TextBox();
            int consultas = 0;
            using (FindImgProdForm f = new FindImgProdForm(codigo, () => consultas++, 800, 600, true))
            {
                f.Show();
                FlowLayoutPanel mosaicos = Entorno.campo<FlowLayoutPanel>(f, "flowLayoutPanelMosaicos");
                // The first screen shows department tiles; pressing BEBIDAS replaces them with
                // that department's only product.
                mosaicos.Controls.Cast<Button>().Single(b => b.Text == "BEBIDAS").PerformClick();
                Button producto = mosaicos.Controls.Cast<Button>().Single();
                // The product tile shows the stored image decoded back from Base64.
                Assert.NotNull(producto.Image);
                producto.PerformClick();
                // Choosing the product writes its code into the target box, calls the callback
                // once and closes the form with OK.
                Assert.Equal("7501", codigo.Text);
                Assert.Equal(1, consultas);
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            ConfigJsonModelo config = new ConfigJsonModelo();
            // The config file and the static flag both start in image mode, so cambiarVista has to
            // turn off both.
            config.jsonObject.config.busquedaModoTouch = Principal.BUSQUEDA_CON_IMAGENES = true;
            config.update(config.jsonObject);
            using (FindImgProdForm f = new FindImgProdForm(codigo, null, 800, 600, true))
                f.cambiarVista();
            // After switching, the flag is false both in memory and in a freshly read config.
            Assert.False(Principal.BUSQUEDA_CON_IMAGENES);
            Assert.False(new ConfigJsonModelo().getConfig().busquedaModoTouch);
        }

        [Fact]
        public void TecladosEscribenEnSuDestino()
        {
            // With the touch flag on, Teclado opens a keyboard form bound to the given box.
            Principal.USAR_TECLADO_TOUCH = true;
            using (Form ventana = new Form())
            {
                TextBox precio = new TextBox(), codigo = new TextBox();
                ventana.Controls.AddRange(new Control[] { precio, codigo });
                ventana.Show();
                Teclado.mostrarNumerico(precio);
                TecladoNumForm num = Application.OpenForms.OfType<TecladoNumForm>().Single();
                // Traced: 1, then a dot, a second dot that is ignored, 5 giving 1.5, the back
                // arrow leaving 1., and 2 giving 1.2.
                foreach (string tecla in new[] { "1", ".", ".", "5", "←", "2" }) num.pulsar(tecla);
                Assert.Equal("1.2", precio.Text);
                Teclado.mostrarAlfa(codigo);
                // Opening the letter keyboard closes the numeric one that was open.
                Assert.Empty(Application.OpenForms.OfType<TecladoNumForm>());
                TecladoAlfaForm alfa = Application.OpenForms.OfType<TecladoAlfaForm>().Single();
                // Espacio types a space and the back arrow removes the Ñ just typed: A, space, 7,
                // Ñ, then back gives A 7.
                foreach (string tecla in new[] { "A", "Espacio", "7", "Ñ", "←" }) alfa.pulsar(tecla);
                Assert.Equal("A 7", codigo.Text);
                alfa.Close();
            }
            DataGridView grid = new DataGridView();
            grid.Columns.Add("cantidad", "Cantidad");
            grid.Rows.Add("");
            // Bound to a grid cell instead of a box, the keyboard stores the typed text as the
            // cell's string Value.
            using (TecladoNumForm celda = new TecladoNumForm(grid.Rows[0].Cells[0]))
            {
                celda.pulsar("3");
                celda.pulsar(".");
                celda.pulsar("5");
            }
            Assert.Equal("3.5", grid.Rows[0].Cells[0].Value);
        }

        [Fact]
        public void ProductoPorPiezaCargadoCambiaPrecioYSeGuardaConF12()
        {
            Entorno.comoAdmin();
            // P1 is sold by piece at 20, with minimum 5, existence 8, tax 1 and a wholesale price
            // of 18 above 12 units.
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,se_vende_por,precio,costo,stock,existencia,departamento) VALUES ('P1','LECHE',0,20,15,5,8,'OTRO');"
                + "INSERT INTO productos_impuestos (productoid,fk_impuesto) VALUES ('P1',1); INSERT INTO precio_mayoreo (productoid,mas_de,precio) VALUES ('P1',12,18);");
            int avisos = 0;
            // cerrarAvisos returns a running timer that closes message boxes and counts each one
            // in avisos.
            Timer t = Entorno.cerrarAvisos(() => avisos++);
            using (Productos p = new Productos())
            {
                p.Show();
                Entorno.campo<TextBox>(p, "textBox_codigo").Text = "P1";
                Entorno.llamar(p, "consultar_codigo");
                // Loading the code fills the boxes, with the stock shown to three decimals.
                Assert.Equal("5.000", Entorno.campo<TextBox>(p, "textBox_stock").Text);
                // Sin inventario y con existencia no se modifica; la imagen sigue en pantalla.
                PictureBox imagen = Entorno.campo<PictureBox>(p, "pictureBox1");
                imagen.Image = new System.Drawing.Bitmap(40, 30);
                // Turning inventory off for a product that still has 8 units makes F12 show one
                // notice and save nothing, while the loaded image stays on screen.
                Entorno.campo<RadioButton>(p, "radioButton_no_inventario").Checked = true;
                Entorno.llamar(p, "Productos_KeyDown", p, new KeyEventArgs(Keys.F12));
                Assert.Equal(1, avisos);
                Assert.Equal(40, imagen.Image.Width);
                // Back with inventory on, F12 saves the new price without another notice.
                Entorno.campo<RadioButton>(p, "radioButton_si_inventario").Checked = true;
                Entorno.campo<TextBox>(p, "textBox_precio").Text = "22";
                Entorno.llamar(p, "Productos_KeyDown", p, new KeyEventArgs(Keys.F12));
            }
            t.Stop();
            Assert.Equal(1, avisos);
            // The price of 22 is saved, the stock of 5 is kept and the wholesale threshold of 12
            // survives the save.
            Assert.Equal("22.00\t5.000\t12.000", Entorno.mysql("SELECT p.precio,p.stock,m.mas_de FROM productos p JOIN precio_mayoreo m ON m.productoid=p.productoid"));
            // Sin el permiso 13 el precio de P1 no se cambia, pero el de un codigo nuevo si.
            new Usuarios_Modelo().guardar("cajero", "cajero", "Cajero", "/tmp/t.txt", 0);
            // The cashier is logged in, so the next form opens under that user's permissions.
            Assert.True(Entorno.entrar("cajero", "cajero"));
            using (Productos p = new Productos())
            {
                p.Show();
                TextBox codigo = Entorno.campo<TextBox>(p, "textBox_codigo"), precio = Entorno.campo<TextBox>(p, "textBox_precio");
                codigo.Text = "P1";
                Entorno.llamar(p, "consultar_codigo");
                // For this user the price of an existing product is read-only.
                Assert.True(precio.ReadOnly);
                codigo.Text = "P2";
                Entorno.llamar(p, "consultar_codigo");
                // For an unknown code, both the price box and the wholesale grid stay editable.
                Assert.False(precio.ReadOnly || Entorno.campo<DataGridView>(p, "dataGridView_mayoreo").ReadOnly);
            }
        }

        static void clicEnImpuesto(DataGridView impuestos, int fila)
        {
            // Column 1 holds the tax checkbox; the click point is the centre of that cell in the
            // given row.
            System.Drawing.Rectangle r = impuestos.GetCellDisplayRectangle(1, fila, false);
            MouseEventArgs m = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            // Down, up and click are raised in that order through the grid's protected handlers,
            // as a real click would raise them, so the grid's own edit path runs instead of the
            // cell value being assigned directly.
            foreach (string evento in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                Entorno.llamar(impuestos, evento, m);
        }

        [Fact]
        public void ImpuestoMarcadoJustoAntesDeF11oF12SeGuarda()
        {
            Entorno.comoAdmin();
            // Adds IEPS as tax 2, active, next to the IVA with id 1.
            Entorno.mysql("INSERT INTO cat_impuestos VALUES (2,'IEPS',8,1)");
            Timer t = Entorno.cerrarAvisos();
            using (Productos p = new Productos())
            {
                p.Show();
                string[] campos = { "textBox_codigo", "P300", "textBox_descripcion", "CLAVO", "textBox_precioCompra", "5" };
                for (int i = 0; i < campos.Length; i += 2)
                {
                    // Each box gets focus before its text is set, as it would while typing, so
                    // focus-change handlers run between the fields.
                    Entorno.campo<TextBox>(p, campos[i]).Focus();
                    Entorno.campo<TextBox>(p, campos[i]).Text = campos[i + 1];
                }
                DataGridView impuestos = Entorno.campo<DataGridView>(p, "dataGridView_Impuesto");
                impuestos.Focus();
                // The IVA checkbox is clicked and F11 is pressed straight after, with no focus
                // change to commit the cell edit first.
                clicEnImpuesto(impuestos, 0);
                Entorno.llamar(p, "Productos_KeyDown", p, new KeyEventArgs(Keys.F11));
            }
            // The product is saved with tax 1.
            Assert.Equal("CLAVO\t1", Entorno.mysql("SELECT p.descripcion,i.fk_impuesto FROM productos p JOIN productos_impuestos i ON i.productoid=p.productoid"));
            using (Productos p = new Productos())
            {
                p.Show();
                Entorno.campo<TextBox>(p, "textBox_codigo").Text = "P300";
                Entorno.llamar(p, "consultar_codigo");
                // After P300 is reloaded, clicking the IEPS row and pressing F12 leaves tax 2 as
                // the only tax stored.
                clicEnImpuesto(Entorno.campo<DataGridView>(p, "dataGridView_Impuesto"), 1);
                Entorno.llamar(p, "Productos_KeyDown", p, new KeyEventArgs(Keys.F12));
            }
            t.Stop();
            Assert.Equal("2", Entorno.mysql("SELECT GROUP_CONCAT(fk_impuesto) FROM productos_impuestos"));
        }

        [Fact]
        public void TabEnMayoreoNoVuelveAConsultarElCodigo()
        {
            Entorno.comoAdmin();
            using (Productos p = new Productos())
            {
                p.Show();
                TextBox codigo = Entorno.campo<TextBox>(p, "textBox_codigo");
                DataGridView impuestos = Entorno.campo<DataGridView>(p, "dataGridView_Impuesto"), mayoreo = Entorno.campo<DataGridView>(p, "dataGridView_mayoreo");
                codigo.Focus();
                codigo.Text = "N1";
                impuestos.Focus();
                Application.DoEvents();
                // Leaving the code box after typing the new code N1 fills the gain with 30.00.
                Assert.Equal("30.00", Entorno.campo<TextBox>(p, "textBoxGanancia").Text);
                impuestos.Rows[0].Cells[1].Value = true;
                // The tax check and a gain of 25 are set by hand, so any reload of the code would
                // show up as lost values.
                Entorno.campo<TextBox>(p, "textBoxGanancia").Text = "25";
                mayoreo.Focus();
                mayoreo.CurrentCell = mayoreo.Rows[0].Cells[0];
                mayoreo.BeginEdit(true);
                Application.DoEvents();
                mayoreo.EditingControl.Text = "7";
                // ProcessTabKey is protected, so it is called directly with Tab to leave the
                // wholesale cell the way the keyboard would.
                Entorno.llamar(mayoreo, "ProcessTabKey", Keys.Tab);
                Application.DoEvents();
                Assert.Equal("7", mayoreo.Rows[0].Cells[0].Value);
                Assert.Equal(true, impuestos.Rows[0].Cells[1].Value);
                // The 7 is committed, and the tax check and the typed gain are untouched, so the
                // code was not queried again.
                Assert.Equal("25", Entorno.campo<TextBox>(p, "textBoxGanancia").Text);
            }
        }
    }
}
