/*
 * Checks ticket details, the inventory card, corte balances, tax totals, 32-column slip lines,
 * purchase suggestions and JSON settings by calling the model classes directly on rows seeded over
 * SQL. producto inserts an item priced 116 with cost 50. venta records a cash sale for admin with
 * one line and that line's tax row. The asserted values are worked out from those inputs.
 */
using System;
using System.Data;
using FuncGen;
using WelroRia;
using WelroRia.lib;
using WelroRia.modelos;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sharing the bd collection makes xUnit run these tests one after another instead of in
    /// parallel against the same database.
    /// </summary>
    [Collection("bd")]
    public class SlipsTests
    {
        /// <summary>Venta de contado de admin en su corte abierto; devuelve su numero.</summary>
        static string venta(string producto, double cantidad, double precio)
        {
            return Entorno.mysql("SELECT abrir_caja('admin'); INSERT INTO ventas (corteid,total) SELECT corteid," + cantidad * precio
                + " FROM cortes WHERE usuario='admin' AND estado=0; SET @v=LAST_INSERT_ID(); INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio) VALUES (@v,'"
                + producto + "'," + cantidad + "," + precio + "); INSERT INTO ventas_producto_impuesto (venta_productoid,fk_impuesto,impuesto) VALUES (LAST_INSERT_ID(),1,"
                + precio / 116 * 16 + "); SELECT @v;").Split('\n')[1];
        }

        static void producto(string codigo, double existencia, double stock)
        {
            // Price 116 and cost 50 are fixed; only code, existencia and stock vary.
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,precio,costo,existencia,stock,departamento,tipo_producto,tipo_unidad) VALUES ('"
                + codigo + "','PRODUCTO " + codigo + "',116,50," + existencia + "," + stock + ",'OTRO',1010101,'H87')");
        }

        [Fact]
        public void DetalleDeTicketSumaTarjetasYValesUnaVez()
        {
            Entorno.comoAdmin();
            producto("P1", 10, 0);
            string v = venta("P1", 2, 100);
            // Two cards (100+50) and two vouchers (20+30); pairing every card with every voucher
            // would double the sums to 300 and 100, so 150 and 50 show each is added once.
            Entorno.mysql("INSERT INTO ventas_tarjetas (ventaid,cantidad) VALUES (" + v + ",100),(" + v + ",50); INSERT INTO ventas_vales (ventaid,cantidad) VALUES (" + v + ",20),(" + v + ",30)");
            DataRow r = new ClaseVentas().mostrarTicket(v).Rows[0];
            Assert.Equal(150, Convert.ToDouble(r["cantidad_tarjeta"]));
            Assert.Equal(50, Convert.ToDouble(r["cantidad_vales"]));
        }

        [Fact]
        public void ArticulosIgualesEnListaYBusquedaPorNumero()
        {
            Entorno.comoAdmin();
            producto("P1", 10, 0);
            string v = venta("P1", 3, 116);
            ClaseVentas cv = new ClaseVentas();
            string hoy = Entorno.mysql("SELECT CURDATE()");
            // Only the integer part is compared, so the quantity's decimal format is irrelevant;
            // the list by date and the search by number must both report 3.
            Assert.Equal("3", cv.consultarTickets("admin", hoy).Rows[0]["Art"].ToString().Split('.')[0]);
            Assert.Equal("3", cv.consultarTicket(v).Rows[0]["Art"].ToString().Split('.')[0]);
        }

        [Fact]
        public void TarjetaDeAlmacenConservaVentaYDevolucionIguales()
        {
            Entorno.comoAdmin();
            producto("P1", 10, 0);
            string v = venta("P1", 4, 116);
            // Returns 2 of the 4 units, yet the card's Venta row must still show 4.
            Assert.Equal(1, new ClaseVentas().devolverProducto(v, "admin", "P1", 116, 4, 2));
            string hoy = Entorno.mysql("SELECT CURDATE()");
            DataTable t = new Ventas_Modelo().TarjetaAlmacen("P1", hoy, hoy, "Todos", "Venta");
            Assert.Equal(4, Convert.ToDouble(t.Rows[0]["cantidad"]));
            string c = venta("P1", 1, 116);
            // A second line of the same product gives the cancelled sale two lines, and the card
            // lists one Venta Cancelada row per line.
            Entorno.mysql("INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio) VALUES (" + c + ",'P1',1,116)");
            Assert.Equal(1, new ClaseVentas().eliminarVenta(c, "admin"));
            Assert.Equal(2, new Ventas_Modelo().TarjetaAlmacen("P1", hoy, hoy, "Todos", "Venta Cancelada").Rows.Count);
        }

        [Fact]
        public void DevolucionesEnDosCortesCuentanCadaUnaEnSuCorte()
        {
            Entorno.comoAdmin();
            producto("P1", 10, 0);
            string v = venta("P1", 3, 100);
            ClaseVentas cv = new ClaseVentas();
            Ventas_Modelo vm = new Ventas_Modelo();
            // First return of 1 of 3 units at 100, in the first corte: 300 - 100 = 200.
            Assert.Equal(1, cv.devolverProducto(v, "admin", "P1", 100, 3, 1));
            string corte1 = Entorno.mysql("SELECT corteid FROM cortes WHERE estado=0");
            Entorno.mysql("UPDATE cortes SET estado=1, fecha_cierre=NOW() WHERE corteid=" + corte1);
            // After the first corte is closed, the line holds 2 units and this return lands in a
            // newly opened corte, whose balance is just the -100 refund.
            Assert.Equal(1, cv.devolverProducto(v, "admin", "P1", 100, 2, 1));
            string corte2 = Entorno.mysql("SELECT corteid FROM cortes WHERE estado=0");
            Assert.Equal(200, Convert.ToDouble(vm.ConsultarCortes(2, "", "", "Todos", corte1).Rows[0]["Saldo"]));
            Assert.Equal(-100, Convert.ToDouble(vm.ConsultarCortes(2, "", "", "Todos", corte2).Rows[0]["Saldo"]));
        }

        [Fact]
        public void ImpuestoDelTicketMultiplicaPorCantidad()
        {
            Entorno.comoAdmin();
            producto("P1", 10, 0);
            string v = venta("P1", 3, 116);
            DataTable t = new VentasProductoImpuestoModelo().getImpuestosPorVenta(Convert.ToInt32(v));
            // A tax row of 16 per unit times 3 units gives 48.
            Assert.Equal(48, Math.Round(Convert.ToDouble(t.Rows[0]["total"]), 2));
        }

        [Fact]
        public void LineaDe32ColumnasNoPierdeUnCentavo()
        {
            // The static decimal format is set first so the printed amounts are predictable.
            Principal.FORMATO_STRING_DECIMALES = "0.00";
            // As doubles, 2*4.35 and 1.15 are both stored slightly below 8.70 and 1.15, and the
            // line must still end in 8.70 and 1.15 rather than a cent less.
            Assert.EndsWith(" 8.70\n", new Impresora2().imprimirCantidadArticulo32(2, 4.35, 2 * 4.35));
            Assert.EndsWith(" 1.15\n", new Impresora2().imprimirCantidadArticulo32(1, 1.15, 1.15));
        }

        [Fact]
        public void PorComprarSumaElMesEnUnRenglon()
        {
            Entorno.comoAdmin();
            producto("P1", 1, 5);
            venta("P1", 2, 116);
            venta("P1", 5, 116);
            // Sales of 2 and 5 units in the same month must collapse into one row totalling 7.
            DataTable t = new ProductosModelo().PorComprar("Todos");
            Assert.Single(t.Rows);
            Assert.Equal(7, Convert.ToDouble(t.Rows[0]["Venta_Ultimo_Mes"]));
        }

        [Fact]
        public void ConfigJsonGuardaLoQueRecibe()
        {
            Entorno.baseNueva();
            // A new ConfigJsonModelo is used for reading, updating and reading back, so the final
            // value comes from storage rather than from the writing instance.
            Json otro = new ConfigJsonModelo().jsonObject;
            otro.config.etiqueta = "ETIQUETA-2";
            new ConfigJsonModelo().update(otro);
            Assert.Equal("ETIQUETA-2", new ConfigJsonModelo().getConfig().etiqueta);
        }
    }
}
