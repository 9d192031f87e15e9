/*
 * Tests of the Inventario form: purchases through its dialog, stock adjustments, losses, the
 * to-buy list and the scale monitor. abrir gives each test a fresh admin database with P1 sold by
 * piece (existence 5, minimum 3, LACTEOS) and G1 sold in bulk (existence 4, minimum 1, OTRO), and
 * opens the form. elegir then selects a product by typing its code into the search box. Results
 * are checked both in the tables through Entorno.mysql, whose rows and columns come back separated
 * by newlines and tabs, and in the form's grid through existenciaEnLista.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WelroRia;
using WelroRia.vistas.modulos;
using Xunit;

namespace Tests
{
    [Collection("bd")]
    public class InventarioTests
    {
        /// <summary>Base nueva como admin con P1 (pieza, existencia 5, minimo 3) y G1 (a granel).</summary>
        static Inventario abrir()
        {
            Entorno.comoAdmin();
            // G1 is placed in OTRO, so filtering the to-buy list by LACTEOS leaves it out.
            Entorno.mysql("INSERT INTO departamentos VALUES ('LACTEOS');" +
                "INSERT INTO productos (productoid,descripcion,se_vende_por,precio,costo,stock,existencia,departamento) VALUES " +
                "('P1','LECHE LITRO',0,20,15,3,5,'LACTEOS'),('G1','QUESO A GRANEL',1,120,90,1,4,'OTRO');");
            Inventario inv = new Inventario();
            inv.Show();
            return inv;
        }

        static void elegir(Inventario inv, string codigo)
        {
            Entorno.campo<TextBox>(inv, "textBoxBuscar").Text = codigo;
            // The assertion makes sure the typed code really selected that row, so every later
            // step acts on the intended product.
            Assert.Equal(codigo, inv.codigoSeleccionado());
        }

        static decimal existenciaEnLista(Inventario inv, string codigo)
        {
            // Finds the grid row by its Codigo cell and parses existencia with the invariant
            // culture, so a dot decimal parses the same under any machine culture.
            return decimal.Parse(Entorno.campo<DataGridView>(inv, "dataGridViewInventario").Rows.Cast<DataGridViewRow>()
                .First(r => r.Cells["Codigo"].Value.ToString() == codigo).Cells["existencia"].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void CompraSubeExistenciaYCostoYRegistraMovimiento1()
        {
            using (Inventario inv = abrir())
            {
                elegir(inv, "P1");
                // comprar opens AgregarInventario modally and blocks, so this timer polls every
                // 200 ms from inside that dialog's message loop, stops once the dialog is found,
                // enters 10 units at cost 16.5 and clicks add.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
                t.Tick += (s, e) =>
                {
                    AgregarInventario compra = Application.OpenForms.OfType<AgregarInventario>().FirstOrDefault();
                    if (compra == null) return;
                    t.Stop();
                    Entorno.campo<TextBox>(compra, "textBox_cantidadAgregar").Text = "10";
                    Entorno.campo<TextBox>(compra, "textBox_costoNuevo").Text = "16.5";
                    compra.button_agregar.PerformClick();
                };
                t.Start();
                Assert.True(inv.comprar());
                // Existence goes from 5 to 5 + 10 = 15, and the cost is replaced by the new 16.50.
                Assert.Equal("15.000\t16.50", Entorno.mysql("SELECT existencia,costo FROM productos WHERE productoid='P1'"));
                // The purchase is logged as movement type 1 with se_agrego 1 under the logged-in
                // user.
                Assert.Equal("1\t1\t10.000\t16.50\tadmin", Entorno.mysql("SELECT tipo_movimientoid,se_agrego,cantidad,costo,usuario FROM compensaciones"));
                Assert.Equal(15m, existenciaEnLista(inv, "P1"));
            }
        }

        [Fact]
        public void AjustesYMermaCambianExistenciaYRegistranMovimientos2y4()
        {
            using (Inventario inv = abrir())
            {
                elegir(inv, "P1");
                TextBox cantidad = Entorno.campo<TextBox>(inv, "textBoxCantidad"), comentario = Entorno.campo<TextBox>(inv, "textBoxComentario");
                cantidad.Text = "3"; comentario.Text = "conteo fisico";
                // registrar returns null on success; here it adds 3 units.
                Assert.Null(inv.registrar(false));
                // With radioButtonQuitar checked the same call removes units, and registrar(true)
                // logs the removal as a loss rather than an adjustment.
                Entorno.campo<RadioButton>(inv, "radioButtonQuitar").Checked = true;
                cantidad.Text = "2"; comentario.Text = "error de captura";
                Assert.Null(inv.registrar(false));
                cantidad.Text = "1"; comentario.Text = "caducado";
                Assert.Null(inv.registrar(true));
                // 5 + 3 - 2 - 1 = 5, so existence ends where it began while all three movements
                // stay logged.
                Assert.Equal("5.000", Entorno.mysql("SELECT existencia FROM productos WHERE productoid='P1'"));
                // Adjustments use type 2, with se_agrego 1 for adding and 0 for removing; the loss
                // uses type 4 and counts as a removal.
                Assert.Equal("2\t1\t3.000\tconteo fisico\n2\t0\t2.000\terror de captura\n4\t0\t1.000\tcaducado",
                    Entorno.mysql("SELECT tipo_movimientoid,se_agrego,cantidad,comentario FROM compensaciones ORDER BY compensacionid"));
                Assert.Equal(5m, existenciaEnLista(inv, "P1"));
                // A successful registration empties the quantity box.
                Assert.Equal("", cantidad.Text);
            }
        }

        [Fact]
        public void FraccionSoloParaProductosAGranel()
        {
            using (Inventario inv = abrir())
            {
                elegir(inv, "P1");
                Entorno.campo<TextBox>(inv, "textBoxCantidad").Text = "1.5";
                Entorno.campo<TextBox>(inv, "textBoxComentario").Text = "roto";
                // P1 is sold by piece, so 1.5 is refused with this message and nothing is logged.
                Assert.Equal("El producto se vende por Unidad/Pieza, no se permite fracción", inv.registrar(true));
                Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM compensaciones"));
                elegir(inv, "G1");
                // The refused call left quantity and comment in place, so after selecting G1 the
                // same 1.5 is taken: 4 - 1.5 = 2.5.
                Assert.Null(inv.registrar(true));
                Assert.Equal("2.500", Entorno.mysql("SELECT existencia FROM productos WHERE productoid='G1'"));
            }
        }

        [Fact]
        public void PorComprarListaLoQueEstaEnSuMinimoConLaVentaDelMes()
        {
            using (Inventario inv = abrir())
            {
                // Una venta de hoy con una sola linea de 2 de P1 baja la existencia a 3 = minimo.
                Entorno.mysql("INSERT INTO ventas (ventaid,corteid,total) VALUES (1,1,40);" +
                    "INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio) VALUES (1,'P1',2,20);" +
                    "UPDATE productos SET existencia=3 WHERE productoid='P1';");
                // abriendoSinInstanciar reloads the form's lists, so the to-buy grid sees the
                // inserted sale and the new existence.
                inv.abriendoSinInstanciar();
                Entorno.campo<ComboBox>(inv, "comboBoxDepartamento").SelectedItem = "LACTEOS";
                DataTable dt = (DataTable)Entorno.campo<DataGridView>(inv, "dataGridViewPorComprar").DataSource;
                // P1 at existence 3 equals its minimum of 3 and is listed.
                Assert.Equal("P1", dt.Rows.Cast<DataRow>().Single()["Codigo"]);
                // Venta_Ultimo_Mes adds up the quantity 2 of today's only sale line.
                Assert.Equal(2m, dt.Rows[0]["Venta_Ultimo_Mes"]);
                Entorno.campo<ComboBox>(inv, "comboBoxDepartamento").SelectedItem = "OTRO";
                // consultarPorComprar follows the department chosen in the combo; OTRO holds only
                // G1, at 4 against a minimum of 1.
                Assert.Equal(0, inv.consultarPorComprar().Rows.Count);
            }
        }

        [Fact]
        public void MonitorDevuelveElPesoDeLaBasculaMenosLaTara()
        {
            // This static flag is changed for this test only; the finally block sets it back to 0.
            Principal.PESAJE_AVANZADO = 1;
            // The reading thread runs with a comma-decimal culture and may not touch the box itself.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("es-ES");
            // With the check on, touching a control from a thread other than the one that created
            // it throws, so the test fails unless readings reach the box through the UI thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            int puerto;
            // Opening a UDP socket on port 0 and disposing it yields a free port for the monitor
            // to listen on.
            using (UdpClient libre = new UdpClient(0)) puerto = ((IPEndPoint)libre.Client.LocalEndPoint).Port;
            MonitorPesajeForm monitor = new MonitorPesajeForm(puerto);
            try
            {
                monitor.Show();
                Entorno.campo<TextBox>(monitor, "textBoxTara").Text = "0.1";
                Entorno.campo<TextBox>(monitor, "textBoxPiezas").Text = "2";
                TextBox peso = Entorno.campo<TextBox>(monitor, "textBoxPeso");
                // Before any reading arrives, aceptar refuses.
                Assert.False(monitor.aceptar());
                using (UdpClient bascula = new UdpClient())
                {
                    byte[] dato = Encoding.ASCII.GetBytes("1.250");
                    // The reading is resent every 100 ms, up to 50 times, and DoEvents pumps
                    // messages so updates posted to the UI thread reach the box; the loop stops
                    // once it shows 1.250 - 0.1 × 2 = 1.050.
                    for (int i = 0; i < 50 && peso.Text != "1.050"; i++)
                    {
                        bascula.Send(dato, dato.Length, "127.0.0.1", puerto);
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
                Assert.True(monitor.aceptar());
                // cantidad is the reading less the tare for all pieces, and pesoTara is that total
                // tare, 0.1 × 2 = 0.2.
                Assert.Equal(1.05, monitor.cantidad, 3);
                Assert.Equal(0.2, monitor.pesoTara, 3);
                Assert.Equal(2, monitor.piezas);
            }
            finally
            {
                // Restores the default culture, the cross-thread check and the flag so later tests
                // start from defaults, and closes the form's UDP socket before disposing the form.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null;
                Control.CheckForIllegalCrossThreadCalls = false;
                Principal.PESAJE_AVANZADO = 0;
                monitor.udpServer.Close();
                monitor.Dispose();
            }
        }
    }
}
