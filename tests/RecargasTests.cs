/*
 * Tests of phone top-ups and service payments against a provider HTTP process started by
 * StubsTests.stub. xUnit builds a new instance for each test, so every test gets a fresh admin
 * database and its own provider process, which Dispose kills afterwards. configurar stores the
 * provider address through the parameters form and switches the feature on; elegir opens
 * RecargasForm with a service and a product picked in its two combos. Sales then pass through
 * Caja: comprar asks the provider, agregarRecarga adds the line, and cobrar pays, prints the
 * ticket and stores the sale.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelroRia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Recargas y pagos de servicios contra el sustituto del proveedor (stubs/recargas.py).
    /// </summary>
    [Collection("bd")]
    public class RecargasTests : IDisposable
    {
        Process proveedor;
        string url;

        public RecargasTests()
        {
            Entorno.comoAdmin();
            int puerto;
            // stub starts the provider script and hands back the process and the port it listens
            // on.
            proveedor = StubsTests.stub("recargas.py", out puerto);
            url = "http://127.0.0.1:" + puerto;
        }

        public void Dispose()
        {
            // Killing the process here ends it after every test, whether the test passed or not.
            proveedor.Kill();
        }

        static void escribir(Form f, string campo, string texto)
        {
            Entorno.campo<TextBox>(f, campo).Text = texto;
        }

        /// <summary>Guarda la url del sustituto por el formulario de AJUSTES y activa las recargas.</summary>
        void configurar()
        {
            using (RecargasParametrosForm f = new RecargasParametrosForm())
            {
                escribir(f, "textBoxUrl", url);
                // verificar must succeed with the provider's address before the availability box
                // is checked.
                Assert.True(f.verificar());
                Entorno.campo<CheckBox>(f, "checkBoxDisponibles").Checked = true;
            }
        }

        static RecargasForm elegir(string servicio, string producto)
        {
            RecargasForm r = new RecargasForm();
            Entorno.campo<ComboBox>(r, "comboBoxServicio").SelectedItem = servicio;
            Entorno.campo<ComboBox>(r, "comboBoxProducto").SelectedItem = producto;
            return r;
        }

        [Fact]
        public void VerificarGuardaLosParametrosBuenosMuestraElSaldoYRechazaLosMalos()
        {
            using (RecargasParametrosForm f = new RecargasParametrosForm())
            {
                // The address is typed with a trailing slash and stored without it, as the table
                // check below shows.
                escribir(f, "textBoxUrl", url + "/");
                Assert.True(f.verificar());
                // A successful check shows the provider balance in the label.
                Assert.Equal("Saldo: $1000.00", Entorno.campo<Label>(f, "labelSaldo").Text);
                Entorno.campo<CheckBox>(f, "checkBoxDisponibles").Checked = true;
            }
            // The stored device code and password are the values the form already held; the test
            // typed only the address.
            Assert.Equal(url + "\tDISP01\tpass01", Entorno.mysql("SELECT url,codigo_dispositivo,password FROM parametros_recargas"));
            // Checking the box also sets the flag in parametros and the static Principal flag.
            Assert.Equal("1", Entorno.mysql("SELECT recargas_disponibles FROM parametros"));
            Assert.True(Principal.RECARGAS_DISPONIBLES);

            int avisos = 0;
            Timer t = Entorno.cerrarAvisos(() => avisos++);
            using (RecargasParametrosForm f = new RecargasParametrosForm())
            {
                // A new form loads the stored password.
                Assert.Equal("pass01", Entorno.campo<TextBox>(f, "textBoxPassword").Text);
                escribir(f, "textBoxPassword", "otra");
                // A wrong password fails with one notice, which the timer closes, and leaves the
                // stored password unchanged.
                Assert.False(f.verificar());
            }
            t.Stop();
            Assert.Equal(1, avisos);
            Assert.Equal("pass01", Entorno.mysql("SELECT password FROM parametros_recargas"));
        }

        [Fact]
        public void VentaDeRecargaGuardaSuServicioYElTicketImprimeAutorizacionYTelefono()
        {
            configurar();
            // The ticket is written to a temporary file so its text can be read back after the
            // sale.
            Principal.IMPRESORA_TICKET = Path.GetTempFileName();
            using (Caja caja = new Caja())
            {
                using (RecargasForm r = elegir("TELCEL", "TELCEL $50"))
                {
                    escribir(r, "textBoxTelefono", "5512345678");
                    Assert.Null(r.comprar());
                    // comprar returns null when the provider accepts, and the line is added to the
                    // sale only after that.
                    Assert.Null(caja.agregarRecarga(r));
                }
                // A top-up of 50 carries no commission, so the total is 50 and exactly 50 in cash
                // pays it.
                Assert.Equal(50, caja.total());
                Assert.Null(caja.cobrar(CajaTests.pago(caja, "textBoxEfectivo", "50")));
                // The sale line uses code REC, quantity 1 and price 50, and its service row holds
                // the phone, the transaction and the authorization returned by the provider, an
                // empty reference and a zero commission.
                Assert.Equal("REC\t1.000\t50.00\tTELCEL\t5512345678\t1\t900001\t0.00\t\t50.00\tTELCEL $50", Entorno.mysql("SELECT vp.productoid,vp.cantidad,"
                    + "vp.precio,s.servicio,s.telefono,s.id_tx,s.num_autorizacion,s.comision,s.referencia,s.monto,s.nombre_producto FROM ventas_productos vp "
                    + "JOIN ventas_productos_servicios s ON s.id=vp.venta_productoid WHERE vp.ventaid=" + caja.ultimaVenta));
            }
            string t = File.ReadAllText(Principal.IMPRESORA_TICKET);
            // The ticket shows the product with its service in brackets, the authorization number
            // and the phone.
            Assert.Contains("TELCEL $50(TELCEL)", t);
            Assert.Contains("No Aut:900001", t);
            Assert.Contains("# Tel: 5512345678", t);
        }

        [Fact]
        public void PagoDeServicioImprimeReferenciaMontoYComision()
        {
            configurar();
            Principal.IMPRESORA_TICKET = Path.GetTempFileName();
            using (Caja caja = new Caja())
            {
                using (RecargasForm r = elegir("CFE", "PAGO DE LUZ CFE"))
                {
                    escribir(r, "textBoxReferencia", "0123456789012");
                    escribir(r, "textBoxMonto", "250.50");
                    Assert.Null(r.comprar());
                    Assert.Null(caja.agregarRecarga(r));
                }
                // 250.50 paid plus a 7.00 commission makes 257.50, and 260 in cash covers it.
                Assert.Equal(257.50, caja.total());
                Assert.Null(caja.cobrar(CajaTests.pago(caja, "textBoxEfectivo", "260")));
            }
            string t = File.ReadAllText(Principal.IMPRESORA_TICKET);
            // For a payment the ticket shows the reference, the amount and the commission.
            Assert.Contains("Ref:   0123456789012", t);
            Assert.Contains("Monto: $250.50", t);
            Assert.Contains("Comis: $7.00", t);
        }

        [Fact]
        public void CompraRechazadaMuestraElTextoDelProveedorYNoAgregaLinea()
        {
            configurar();
            using (Caja caja = new Caja())
            {
                using (RecargasForm r = elegir("TELCEL", "TELCEL $20"))
                {
                    escribir(r, "textBoxTelefono", "5512340000");
                    // The provider's rejection text is returned and also shown in the form's
                    // label.
                    Assert.Equal("NUMERO O REFERENCIA NO VALIDOS", r.comprar());
                    Assert.Equal("NUMERO O REFERENCIA NO VALIDOS", Entorno.campo<Label>(r, "labelMensaje").Text);
                    // A rejected purchase cannot be added, so the sale keeps no lines.
                    Assert.NotNull(caja.agregarRecarga(r));
                }
                Assert.Equal(0, caja.lineas().Rows.Count);
            }
        }

        [Fact]
        public void CompraEnProcesoSeConfirmaConElProveedor()
        {
            configurar();
            using (RecargasForm r = elegir("MOVISTAR", "MOVISTAR $30"))
            {
                // Picking the service loads its logo.
                Assert.NotNull(Entorno.campo<PictureBox>(r, "pictureBoxLogo").Image);
                escribir(r, "textBoxTelefono", "5512343333");
                // For this number comprar still ends in success, with an amount of 30 and the
                // authorization number stored in datosServicio as a name and value pair.
                Assert.Null(r.comprar());
                Assert.Equal(30, r.importe);
                Assert.Equal("900001", r.datosServicio.Single(d => d[0] == "num_autorizacion")[1]);
            }
        }
    }
}
