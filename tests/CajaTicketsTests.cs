/*
 * Covers the screen for finished tickets and the saved, pending sales of the cart. This includes
 * listing and searching the day's tickets, reprinting, cancelling, partial returns, cancelling a
 * credit sale that has a payment, phone top-ups, and saving and recovering pending sales. Sales
 * are made through CajaTests.abrir, escanear and pago, so every test starts from the same seeded
 * database, and a TicketsCajaForm or VentasGuardadasForm is built on top of it. Results are
 * checked in the returned messages, the form's detail label and the database.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WelroRia;
using WelroRia.modelos;
using WelroRia.vistas.modales;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the bd collection, so it never runs in parallel with the other database tests.
    /// </summary>
    [Collection("bd")]
    public class CajaTicketsTests
    {
        /// <summary>Caja nueva con una venta en efectivo de cantidad piezas de A1 (precio 20, existencia 10).</summary>
        static Caja vender(int cantidad, out TicketsCajaForm tickets)
        {
            Caja caja = CajaTests.abrir();
            for (int i = 0; i < cantidad; i++) CajaTests.escanear(caja, "A1");
            // The payment is exactly 20 per piece, so there is no change.
            Assert.Null(caja.cobrar(CajaTests.pago(caja, "textBoxEfectivo", (20 * cantidad).ToString())));
            // The ticket form is built after the sale, so its list includes that sale.
            tickets = new TicketsCajaForm();
            return caja;
        }

        [Fact]
        public void ListaDelDiaYBusquedaPorNumeroMuestranElTicketQueSeReimprime()
        {
            TicketsCajaForm t;
            Caja caja = vender(2, out t);
            // The day has one sale: 2 articles, 2 × 20 = 40.
            DataTable dia = t.listar();
            Assert.Single(dia.Rows);
            Assert.Equal(caja.ultimaVenta, Convert.ToInt32(dia.Rows[0]["ventaid"]));
            Assert.Equal(2, Convert.ToDouble(dia.Rows[0]["Art"]));
            Assert.Equal(40, Convert.ToDouble(dia.Rows[0]["total"]));
            // Searching by number also makes that sale the current one (ventaActual) and fills the
            // detail label.
            Entorno.campo<TextBox>(t, "textBoxNoTicket").Text = caja.ultimaVenta.ToString();
            Assert.Single(t.buscar().Rows);
            Assert.Equal(caja.ultimaVenta.ToString(), t.ventaActual);
            string detalle = Entorno.campo<Label>(t, "labelDetalle").Text;
            Assert.Contains("Cajero: Administrador", detalle);
            Assert.Contains("Cliente: Mostrador   CONTADO", detalle);
            Assert.Contains("Efectivo: 40.00", detalle);
            Assert.Contains("ACTIVO   Facturado: No", detalle);
            // Empties the ticket file so the assertion sees only the reprint.
            File.WriteAllText(Principal.IMPRESORA_TICKET, "");
            Assert.Null(t.reimprimir());
            Assert.Contains("-- TICKET REIMPRESO --", File.ReadAllText(Principal.IMPRESORA_TICKET));
        }

        [Fact]
        public void BuscarUnNumeroQueNoExisteLoDiceYNoDejaTicketQueCancelar()
        {
            TicketsCajaForm t;
            Caja caja = vender(1, out t);
            t.mostrar(caja.ultimaVenta.ToString());
            // Searching for a missing number after a real ticket was shown clears the current
            // ticket, so cancelar has nothing to act on and the sale keeps estatus 0.
            Entorno.campo<TextBox>(t, "textBoxNoTicket").Text = "99";
            Assert.Empty(t.buscar().Rows);
            Assert.Equal("No existe el ticket 99", Entorno.campo<Label>(t, "labelDetalle").Text);
            Assert.Equal("Elija un ticket", t.cancelar());
            Assert.Equal("0", Entorno.mysql("SELECT estatus FROM ventas"));
        }

        [Fact]
        public void CancelarDevuelveLaExistenciaQuedaEnElCorteYNoSeRepite()
        {
            TicketsCajaForm t;
            Caja caja = vender(2, out t);
            // Existence is 10 − 2 = 8 after the sale.
            Assert.Equal("8.000", Entorno.mysql("SELECT existencia FROM productos WHERE productoid='A1'"));
            t.mostrar(caja.ultimaVenta.ToString());
            Assert.Null(t.cancelar());
            // Cancelling returns both pieces: 8 + 2 = 10.
            Assert.Equal("10.000", Entorno.mysql("SELECT existencia FROM productos WHERE productoid='A1'"));
            Ventas_Modelo ventas = new Ventas_Modelo();
            // The cancelled sale is listed for admin's open corte.
            DataTable canceladas = ventas.ventasCanceladasCorte(Convert.ToInt32(ventas.ObtenerCorteAbierto("admin").Rows[0]["corteid"]));
            Assert.Single(canceladas.Rows);
            Assert.Equal(caja.ultimaVenta, Convert.ToInt32(canceladas.Rows[0]["No_Venta"]));
            Assert.Contains("CANCELADO", Entorno.campo<Label>(t, "labelDetalle").Text);
            // A second cancel is refused, and the existence stays at 10, so the stock is not
            // returned twice.
            Assert.Equal("El ticket " + caja.ultimaVenta + " ya estaba cancelado", t.cancelar());
            Assert.Equal("10.000", Entorno.mysql("SELECT existencia FROM productos WHERE productoid='A1'"));
        }

        /// <summary>Corre la accion como en una maquina cuya cultura escribe los decimales con coma.</summary>
        static string conComaDecimal(Func<string> accion)
        {
            System.Globalization.CultureInfo antes = System.Threading.Thread.CurrentThread.CurrentCulture;
            // es-ES writes decimals with a comma.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
            // finally restores the original culture even if the action throws.
            try { return accion(); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = antes; }
        }

        [Fact]
        public void DevolverUnCuartoDeKiloConComaDecimalDevuelveEsaCantidad()
        {
            Caja caja = CajaTests.abrir();
            // 0.75 kg of Q1 at 100 is 75, paid exactly.
            Assert.Null(caja.agregarPesado("Q1", 0.75, 0, 0));
            Assert.Null(caja.cobrar(CajaTests.pago(caja, "textBoxEfectivo", "75")));
            TicketsCajaForm t = new TicketsCajaForm();
            t.mostrar(caja.ultimaVenta.ToString());
            // Returns 0.25 while the culture uses commas; the line drops to 0.75 − 0.25 = 0.500
            // and the return row records 0.250.
            Assert.Null(conComaDecimal(() => t.devolver(0, 0.25)));
            Assert.Equal("0.500\t0.250", Entorno.mysql("SELECT vp.cantidad,vd.cantidad FROM ventas_productos vp JOIN ventas_devoluciones vd USING(ventaid)"));
        }

        [Fact]
        public void DevolverUnoDeTresBajaLineaYTotalYRegresaExistencia()
        {
            TicketsCajaForm t;
            Caja caja = vender(3, out t);
            string v = caja.ultimaVenta.ToString();
            t.mostrar(v);
            // Returning 1 of 3 moves the line from 3 to 2, the total from 60 to 40, and the
            // existence to 10 − 3 + 1 = 8.
            Assert.Null(t.devolver(0, 1));
            Assert.Equal("2.000\t40.00\t8.000", Entorno.mysql("SELECT vp.cantidad,v.total,(SELECT existencia FROM productos WHERE productoid='A1') "
                + "FROM ventas v JOIN ventas_productos vp USING(ventaid) WHERE v.ventaid=" + v));
            // The last column compares the return's corte with admin's corte in estado 0, and 1
            // means they match.
            Assert.Equal("A1\t1.000\t20.00\tadmin\t1", Entorno.mysql("SELECT productoid,cantidad,precio,usuario,corteid=(SELECT corteid FROM cortes "
                + "WHERE usuario='admin' AND estado=0) FROM ventas_devoluciones WHERE ventaid=" + v));
            // Only the remaining 2 can be returned, and the refused request leaves the line at 2.
            Assert.Equal("Solo se pueden devolver hasta 2 de A1", t.devolver(0, 3));
            Assert.Equal("2.000", Entorno.mysql("SELECT cantidad FROM ventas_productos WHERE ventaid=" + v));
        }

        [Fact]
        public void CancelarUnTicketACreditoDevuelveSuAbono()
        {
            Caja caja = CajaTests.abrir();
            CajaTests.escanear(caja, "A1");
            CobroForm cobro = new CobroForm(caja.total());
            Entorno.campo<CheckBox>(cobro, "checkBoxCredito").Checked = true;
            Entorno.campo<ComboBox>(cobro, "comboBoxCliente").SelectedIndex = 0;
            Assert.Null(caja.cobrar(cobro));
            string v = caja.ultimaVenta.ToString();
            // Adds a 15.50 payment in admin's corte and links it to the sale. LAST_INSERT_ID
            // relies on both statements running in this one call, so it gives the abonos id just
            // inserted.
            Entorno.mysql("INSERT INTO abonos (total,fecha,corteid) SELECT 15.50,NOW(),corteid FROM cortes WHERE usuario='admin' AND estado=0;"
                + "INSERT INTO abonos_ventas VALUES (LAST_INSERT_ID()," + v + ",15.50);");
            TicketsCajaForm t = new TicketsCajaForm();
            t.mostrar(v);
            // The credit sale is cancelled while decimals are written with a comma.
            Assert.Null(conComaDecimal(() => t.cancelar()));
            // The 15.50 that was paid is recorded as given back for this sale, by admin.
            Assert.Equal("15.50\t" + v + "\tadmin", Entorno.mysql("SELECT total,ventaid,usuario FROM abonos_devoluciones"));
            // The payment and its link to the sale are set to zero, and the sale's estatus becomes
            // 1.
            Assert.Equal("0.00\t0.00\t1", Entorno.mysql("SELECT a.total,av.total,(SELECT estatus FROM ventas WHERE ventaid=" + v + ") "
                + "FROM abonos a JOIN abonos_ventas av USING(abonoid)"));
        }

        [Fact]
        public void RecargaNoCambiaConElTecladoNiSeGuardaEnUnaVentaGuardada()
        {
            Caja caja = CajaTests.abrir();
            int puerto;
            // Starts the recargas.py process and gets its port; the finally block kills it even if
            // a step fails.
            Process proveedor = StubsTests.stub("recargas.py", out puerto);
            try
            {
                using (RecargasParametrosForm f = new RecargasParametrosForm())
                {
                    Entorno.campo<TextBox>(f, "textBoxUrl").Text = "http://127.0.0.1:" + puerto;
                    // verificar accepts the local URL before any purchase is made.
                    Assert.True(f.verificar());
                }
                using (RecargasForm r = new RecargasForm())
                {
                    Entorno.campo<ComboBox>(r, "comboBoxServicio").SelectedItem = "TELCEL";
                    Entorno.campo<ComboBox>(r, "comboBoxProducto").SelectedItem = "TELCEL $50";
                    Entorno.campo<TextBox>(r, "textBoxTelefono").Text = "5512345678";
                    Assert.Null(r.comprar());
                    Assert.Null(caja.agregarRecarga(r));
                }
            }
            finally { proveedor.Kill(); }
            // Pressing 2 on the keypad for the top-up line leaves the total at 50, so that line's
            // quantity does not change.
            using (TecladoNumForm teclado = new TecladoNumForm(CajaTests.cantidad(caja, 0))) teclado.pulsar("2");
            Application.DoEvents();
            Assert.Equal(50, caja.total());
            // A cart holding a top-up cannot be saved as pending, and ventas_pendientes stays
            // empty.
            Assert.StartsWith("Una venta con recarga", caja.guardarPendiente("MESA 1"));
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM ventas_pendientes"));
        }

        [Fact]
        public void EnterGuardaUnaReferenciaNuevaYSiNoEntranTodasLasLineasLaVentaSigueGuardada()
        {
            Caja caja = CajaTests.abrir();
            CajaTests.escanear(caja, "M1");
            CajaTests.escanear(caja, "A1");
            caja.cambiarCantidad(1, 5);
            VentasGuardadasForm guardadas = new VentasGuardadasForm(caja);
            Entorno.campo<TextBox>(guardadas, "textBoxReferencia").Text = "MESA 2";
            // Enter with a new reference saves the cart as MESA 2.
            Assert.Null(guardadas.intro());
            CajaTests.escanear(caja, "A1");
            caja.cambiarCantidad(0, 6);
            Assert.Null(caja.cobrar(CajaTests.pago(caja, "textBoxEfectivo", "120")));
            CajaTests.escanear(caja, "M1");
            // Enter again tries to bring MESA 2 back; the missing stock stops it, the message says
            // the sale stays saved, and the cart keeps only the M1 line, worth 10.
            Assert.StartsWith("No se recuperó la venta MESA 2; sigue guardada:\nNo hay existencia suficiente de A1", guardadas.intro());
            Assert.Equal(1, caja.lineas().Rows.Count);
            Assert.Equal(10, caja.total());
            Assert.Single(guardadas.listar().Rows);
        }

        [Fact]
        public void VentaGuardadaSeRecuperaConSusLineasYSaleDeLasGuardadas()
        {
            Caja caja = CajaTests.abrir();
            CajaTests.escanear(caja, "A1");
            CajaTests.escanear(caja, "M1");
            // A1 × 1 + M1 × 3 = 20 + 30 = 50; 3 pieces is below the 6 of the first wholesale row,
            // so M1 keeps its price of 10.
            caja.cambiarCantidad(1, 3);
            // Saving the cart as pending empties it.
            Assert.Null(caja.guardarPendiente("MESA 4"));
            Assert.Equal(0, caja.total());
            VentasGuardadasForm guardadas = new VentasGuardadasForm(caja);
            DataTable lista = guardadas.listar();
            Assert.Single(lista.Rows);
            Assert.Equal("MESA 4\t50.00", lista.Rows[0]["referencia"] + "\t" + lista.Rows[0]["importe"]);
            CajaTests.escanear(caja, "A1");
            // A second pending sale with the same reference is refused.
            Assert.Equal("Ya hay una venta guardada con la referencia MESA 4", caja.guardarPendiente("MESA 4"));
            // Empties the cart again before the recovery.
            caja.quitarLinea(0);
            Assert.Null(caja.recuperarPendiente("MESA 4"));
            DataTable lineas = caja.lineas();
            Assert.Equal("A1 1 20|M1 3 10", string.Join("|", new string[] { lineas.Rows[0]["productoid"] + " " + lineas.Rows[0]["cantidad"] + " " + lineas.Rows[0]["precio"],
                lineas.Rows[1]["productoid"] + " " + lineas.Rows[1]["cantidad"] + " " + lineas.Rows[1]["precio"] }));
            // A recovered sale leaves the saved list, so a second recovery of it reports that it
            // is missing.
            Assert.Empty(guardadas.listar().Rows);
            Assert.Equal("No hay una venta guardada con la referencia MESA 4", caja.recuperarPendiente("MESA 4"));
        }
    }
}
