/*
 * Drives the point-of-sale form Caja through complete sales: scanning codes, changing quantities,
 * weighed lines, wholesale prices, and cash, card and credit payments. It also covers the
 * rejections for unknown or deleted codes, short payments and missing stock. abrir seeds a new
 * database with four products and one client and sends the ticket to a temporary file;
 * CajaTicketsTests reuses abrir, escanear and pago. Caja methods return null on success and an
 * error message otherwise, and the asserts compare these messages literally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelroRia;
using WelroRia.vistas.modales;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the bd collection, so it never runs in parallel with the other database tests.
    /// </summary>
    [Collection("bd")]
    public class CajaTests
    {
        /// <summary>Admin en una base nueva con productos, impuestos, mayoreo y un cliente; ticket a un archivo.</summary>
        public static Caja abrir()
        {
            Entorno.comoAdmin();
            // Each call gets a new ticket file, so ticket() reads only the current test's output.
            Principal.IMPRESORA_TICKET = Path.GetTempFileName();
            // A1 (price 20, existence 10) and B2 (price 11.60, stock 4, existence 5) carry tax 1;
            // Q1 (price 100, existence 10) has se_vende_por 1; M1 (price 10) has two wholesale
            // rows, (6, 9) and (12, 8).
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,se_vende_por,precio,utiliza_inventario,stock,existencia,tipo_unidad) VALUES "
                + "('A1','REFRESCO',0,20,1,0,10,'H87'),('B2','GALLETAS',0,11.60,1,4,5,'H87'),('Q1','QUESO',1,100,1,0,10,'KGM'),('M1','JABON',0,10,1,0,100,'H87');"
                + "INSERT INTO productos_impuestos (productoid,fk_impuesto) VALUES ('A1',1),('B2',1);"
                + "INSERT INTO precio_mayoreo VALUES ('M1',6,9),('M1',12,8);INSERT INTO clientes (nombre) VALUES ('JUAN PEREZ');");
            return new Caja();
        }

        public static string escanear(Caja caja, string codigo)
        {
            Entorno.campo<TextBox>(caja, "textBoxCodigo").Text = codigo;
            return caja.agregarCodigo();
        }

        public static CobroForm pago(Caja caja, string campo, string valor)
        {
            // The payment form keeps the cart total as it is at this moment; if the cart changes
            // afterwards, cobrar refuses the form, as the keypad test shows.
            CobroForm pago = new CobroForm(caja.total());
            Entorno.campo<TextBox>(pago, campo).Text = valor;
            return pago;
        }

        static string ticket()
        {
            return File.ReadAllText(Principal.IMPRESORA_TICKET);
        }

        [Fact]
        public void VentaEnEfectivoGuardaLineasImpuestosPagoExistenciaEImprime()
        {
            Caja caja = abrir();
            Assert.Null(escanear(caja, "A1"));
            Assert.Null(escanear(caja, "B2"));
            // 20 + 11.60 = 31.60.
            Assert.Equal(31.60, caja.total());
            Assert.Null(caja.cobrar(pago(caja, "textBoxEfectivo", "50")));
            string v = caja.ultimaVenta.ToString();
            // Change is 50 − 31.60 = 18.40, credito is 0, and the sale belongs to admin's corte
            // with estado 0.
            Assert.Equal("31.60\t18.40\t0\tadmin\t0", Entorno.mysql("SELECT v.total,v.cambio,v.credito,c.usuario,c.estado FROM ventas v JOIN cortes c USING(corteid) WHERE ventaid=" + v));
            Assert.Equal("A1\t1.000\t20.00\t0.00\tH87\nB2\t1.000\t11.60\t0.00\tH87",
                Entorno.mysql("SELECT productoid,cantidad,precio,descuento,tipo_unidad FROM ventas_productos WHERE ventaid=" + v + " ORDER BY productoid"));
            // Each taxed line stores its tax amount with four decimals.
            Assert.Equal("A1\t1\t2.7586\nB2\t1\t1.6000", Entorno.mysql("SELECT vp.productoid,vpi.fk_impuesto,vpi.impuesto FROM ventas_producto_impuesto vpi "
                + "JOIN ventas_productos vp USING(venta_productoid) WHERE vp.ventaid=" + v + " ORDER BY vp.productoid"));
            Assert.Equal("50.00", Entorno.mysql("SELECT cantidad FROM ventas_efectivo WHERE ventaid=" + v));
            // Each product's existence drops by one: A1 from 10 to 9 and B2 from 5 to 4.
            Assert.Equal("9.000\n4.000", Entorno.mysql("SELECT existencia FROM productos WHERE productoid IN ('A1','B2') ORDER BY productoid"));
            string t = ticket();
            Assert.Contains("Ticket:" + v, t);
            Assert.Matches(@"TOTAL VENTA:\s+31\.60", t);
            Assert.Contains("IVA Incl", t);
            Assert.Matches(@"Su Pago:\s+50\.00", t);
            Assert.Matches(@"Su Cambio:\s+18\.40", t);
            // After cobrar the cart is empty, so the total is back to 0.
            Assert.Equal(0, caja.total());
        }

        [Fact]
        public void CantidadDeMayoreoTomaSuPrecioYDescuento()
        {
            Caja caja = abrir();
            Assert.Null(escanear(caja, "M1"));
            Assert.Equal(10, caja.total());
            // 7 pieces reaches the wholesale row for 6 but not the one for 12, so the price is 9:
            // 7 × 9 = 63, and the line stores a discount of 10 − 9 = 1 per piece.
            Assert.Null(caja.cambiarCantidad(0, 7));
            Assert.Equal(63, caja.total());
            Assert.Null(caja.cobrar(pago(caja, "textBoxEfectivo", "63")));
            Assert.Equal("7.000\t9.00\t1.00", Entorno.mysql("SELECT cantidad,precio,descuento FROM ventas_productos WHERE ventaid=" + caja.ultimaVenta));
            // The printed savings are 7 × 1.00 = 7.00.
            Assert.Matches(@"Usted AHORRO:\s+7\.00", ticket());
        }

        [Fact]
        public void VentaConTarjetaGuardaSuReferenciaYSoloDaCambioSiSePermite()
        {
            Caja caja = abrir();
            escanear(caja, "A1");
            // Paying 25 by card against 20 would need 5 of change, which is refused while
            // CAMBIO_EN_TARJETA is off.
            Assert.Equal("No se da cambio de la tarjeta ni de los vales", caja.cobrar(pago(caja, "textBoxTarjeta", "25")));
            CobroForm cobro = pago(caja, "textBoxTarjeta", "20");
            Entorno.campo<TextBox>(cobro, "textBoxRefTarjeta").Text = "AUT-4471";
            Assert.Null(caja.cobrar(cobro));
            string v = caja.ultimaVenta.ToString();
            Assert.Equal("20.00\tAUT-4471", Entorno.mysql("SELECT cantidad,referencia FROM ventas_tarjetas WHERE ventaid=" + v));
            // A card sale writes no cash row, and its change stays 0.00.
            Assert.Equal("0\t0.00", Entorno.mysql("SELECT COUNT(ve.ventaid),v.cambio FROM ventas v LEFT JOIN ventas_efectivo ve USING(ventaid) WHERE v.ventaid=" + v));
            // With this static setting on, the same 25 leaves 5.00 of change. The previous sale
            // emptied the cart, so A1 is scanned again.
            Principal.CAMBIO_EN_TARJETA = true;
            escanear(caja, "A1");
            Assert.Null(caja.cobrar(pago(caja, "textBoxTarjeta", "25")));
            Assert.Equal("5.00", Entorno.mysql("SELECT cambio FROM ventas WHERE ventaid=" + caja.ultimaVenta));
        }

        [Fact]
        public void VentaACreditoEsDeUnClienteSinPago()
        {
            Caja caja = abrir();
            escanear(caja, "A1");
            CobroForm cobro = new CobroForm(caja.total());
            Entorno.campo<CheckBox>(cobro, "checkBoxCredito").Checked = true;
            // A credit sale without a chosen client is refused.
            Assert.Equal("Elija el cliente de la venta a crédito", caja.cobrar(cobro));
            // Index 0 is the only client seeded, JUAN PEREZ, who is stored with id 1.
            Entorno.campo<ComboBox>(cobro, "comboBoxCliente").SelectedIndex = 0;
            Assert.Null(caja.cobrar(cobro));
            string v = caja.ultimaVenta.ToString();
            // The last column counts every cash and card row in the database, and it is 0 because
            // the credit sale writes no payment.
            Assert.Equal("1\t1\t20.00\t0", Entorno.mysql("SELECT credito,clienteid,total,(SELECT COUNT(*) FROM ventas_efectivo)+(SELECT COUNT(*) FROM ventas_tarjetas) FROM ventas WHERE ventaid=" + v));
            Assert.Contains("Cliente:1 JUAN PEREZ", ticket());
            Assert.Matches(@"ADEUDO:\s+20\.00", ticket());
        }

        [Fact]
        public void NoSeVendeMasQueLaExistenciaSalvoVenderSinInventario()
        {
            Caja caja = abrir();
            Assert.False(Principal.VENDER_SIN_INVENTARIO);
            escanear(caja, "A1");
            // 11 is more than A1's existence of 10, so the line keeps quantity 1 and the total
            // stays 20.
            Assert.StartsWith("No hay existencia suficiente de A1", caja.cambiarCantidad(0, 11));
            Assert.Equal(20, caja.total());
            Principal.VENDER_SIN_INVENTARIO = true;
            // With the setting on, 11 × 20 = 220.
            Assert.Null(caja.cambiarCantidad(0, 11));
            Assert.Equal(220, caja.total());
        }

        [Fact]
        public void CodigosDesconocidosOBorradosYFraccionesDePiezaSeRechazan()
        {
            Caja caja = abrir();
            // Setting estatus to 0 makes B2 a deleted product, as the message for B2 shows.
            Entorno.mysql("UPDATE productos SET estatus=0 WHERE productoid='B2'");
            Assert.Equal("No existe el producto ZZ9", escanear(caja, "ZZ9"));
            Assert.Equal("El producto B2 está borrado", escanear(caja, "B2"));
            escanear(caja, "A1");
            // A1 has se_vende_por 0 and is sold by the piece, so 1.5 is refused and the total
            // stays 20.
            Assert.Equal("El producto se vende por pieza, no se permite fracción", caja.cambiarCantidad(0, 1.5));
            Assert.Equal(20, caja.total());
        }

        [Fact]
        public void PagoCortoSeRechazaYNoGuardaNada()
        {
            Caja caja = abrir();
            escanear(caja, "A1");
            // The payment is 20 − 15 = 5.00 short, so nothing is written and the cart keeps its
            // line.
            Assert.Equal("El pago no cubre el total; faltan $5.00", caja.cobrar(pago(caja, "textBoxEfectivo", "15")));
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM ventas"));
            Assert.Equal(20, caja.total());
        }

        [Fact]
        public void LineaPesadaGuardaPesoTaraYPiezas()
        {
            Caja caja = abrir();
            Principal.PESAJE_AVANZADO = 1;
            // 0.75 kg at 100 gives 75; the 0.05 tare and the 2 pieces are kept on the line but do
            // not change the amount.
            Assert.Null(caja.agregarPesado("Q1", 0.75, 0.05, 2));
            Assert.Equal(75, caja.total());
            Assert.Null(caja.cobrar(pago(caja, "textBoxEfectivo", "100")));
            Assert.Equal("0.750\t100.00\t2.000\t0.050\tKGM", Entorno.mysql("SELECT cantidad,precio,pz,peso_tara,tipo_unidad FROM ventas_productos WHERE ventaid=" + caja.ultimaVenta));
            // Existence drops from 10 to 10 − 0.75 = 9.250.
            Assert.Equal("9.250", Entorno.mysql("SELECT existencia FROM productos WHERE productoid='Q1'"));
            Assert.Matches(@"PESO NETO\.+ =\s+0\.75", ticket());
        }

        [Fact]
        public void VentaQueDejaUnProductoBajoSuMinimoAvisa()
        {
            Caja caja = abrir();
            escanear(caja, "B2");
            escanear(caja, "B2");
            // Two scans of B2 make 2 × 11.60 = 23.20.
            Assert.Equal(23.20, caja.total());
            Assert.Null(caja.cobrar(pago(caja, "textBoxEfectivo", "23.20")));
            // Existence drops from 5 to 3, below B2's stock of 4, and the sale writes one
            // notification of tipo 1 that names the product and the new existence.
            Assert.Equal("1", Entorno.mysql("SELECT COUNT(*) FROM notificaciones WHERE tipo=1 AND mensaje LIKE '%B2%GALLETAS%Existencia: 3%'"));
            Assert.Empty(new WelroRia.modelos.ProductosModelo().bajosEnInventario(new System.Collections.Generic.List<string> { Principal.CODIGO_RECARGAS }).Rows);
        }

        [Fact]
        public void BusquedaDeProductosTomaLosComodinesComoTexto()
        {
            abrir();
            // AGUA 1000 ML contains 100, so a % used as a wildcard would match it as well; the
            // single-row asserts show the % is taken as plain text.
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,precio,existencia) VALUES ('J1','JUGO 100% NATURAL',25,10),('J2','AGUA 1000 ML',9,10)");
            using (CajaProductos f = new CajaProductos(1))
            {
                f.Show();
                TextBox texto = Entorno.campo<TextBox>(f, "TextBox_codigo");
                DataGridView grid = Entorno.campo<DataGridView>(f, "dataGridView_productos");
                texto.Text = "100% NAT";
                Assert.Equal("J1", grid.Rows.Cast<DataGridViewRow>().Single().Cells["Codigo"].Value);
                // With checkBox_busqueda checked, 100% still finds only J1.
                Entorno.campo<CheckBox>(f, "checkBox_busqueda").Checked = true;
                texto.Text = "100%";
                Assert.Equal("J1", grid.Rows.Cast<DataGridViewRow>().Single().Cells["Codigo"].Value);
                // Pressing Enter in the search box takes the one remaining row, and its code is
                // then available through Codigo.
                Entorno.llamar(f, "TextBox_codigo_KeyDown", texto, new KeyEventArgs(Keys.Return));
                Assert.Equal("J1", f.Codigo);
            }
        }

        /// <summary>Celda de la cantidad de una linea, donde escribe el teclado en pantalla.</summary>
        public static DataGridViewCell cantidad(Caja caja, int fila)
        {
            // Reading Handle forces the Caja window handle to be created before the grid cell is
            // used.
            IntPtr h = caja.Handle;
            return Entorno.campo<DataGridView>(caja, "dataGridViewVenta").Rows[fila].Cells["cantidad"];
        }

        [Fact]
        public void TecladoBorraYEscribeLaCantidadYElCobroConElTotalAnteriorSeRechaza()
        {
            Caja caja = abrir();
            escanear(caja, "A1");
            // This payment form is built while the total is still 20.
            CobroForm anterior = pago(caja, "textBoxEfectivo", "20");
            using (TecladoNumForm teclado = new TecladoNumForm(cantidad(caja, 0)))
            {
                // Backspace alone leaves the total at 20; the digit 3 then sets the quantity to 3,
                // which gives 3 × 20 = 60. DoEvents lets each change take effect.
                teclado.pulsar("←");
                Application.DoEvents();
                Assert.Equal(20, caja.total());
                teclado.pulsar("3");
                Application.DoEvents();
            }
            Assert.Equal(60, caja.total());
            // The payment form built for the old total of 20 is refused, and no sale is written.
            Assert.Equal("El total cambió, cobre de nuevo", caja.cobrar(anterior));
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM ventas"));
        }

        [Fact]
        public void FechaMovidaBloqueaLaCaja()
        {
            Entorno.comoAdmin();
            // A login date five days back blocks the cart before any product lookup, so this test
            // seeds no products.
            Principal.FECHA_LOGUEO = DateTime.Today.AddDays(-5);
            Caja caja = new Caja();
            Assert.StartsWith("La fecha del sistema cambió", escanear(caja, "REC"));
        }
    }
}
