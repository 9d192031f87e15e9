/*
 * Seeds a small store (a second user, a department, a client and two products) and drives the
 * Reportes form through its report, option and filter controls, checking the DataTable each query
 * returns. Sales, returns, cancellations and payments are written as SQL batches through
 * Entorno.mysql, whose text output is read to pick up the ids those batches generate. abrir picks
 * a report, and correr changes only the filters it is given. Successive correr calls on one form
 * therefore build on the filters left by earlier calls. Each test calls preparar first, since
 * every helper expects the seeded rows.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using WelroRia;
using WelroRia.modelos;
using WelroRia.vistas.modulos;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Ventas, cancelaciones, devoluciones y abonos se siembran con SQL y las funciones del esquema
    /// (los escriben la caja y Clientes); ajustes y mermas con CompensacionesModelo. Luego se corre
    /// cada reporte desde Reportes como lo haria el usuario.
    /// </summary>
    [Collection("bd")]
    public class ReportesTests
    {
        /// <summary>
        /// Seeds user cajero, department ABARROTES, client Juan, product A (price 10, cost 6,
        /// ABARROTES) and product B (price 20, cost 15, OTRO); the per-unit margins of 4 and 5 are
        /// what the profit and shrink tests check against.
        /// </summary>
        static void preparar()
        {
            Entorno.comoAdmin();
            Entorno.mysql("INSERT INTO usuarios (usuario,pass,nombre,estatus) VALUES ('cajero',MD5('cajero'),'Cajero',0);"
                + "INSERT INTO departamentos VALUES ('ABARROTES'); INSERT INTO clientes (nombre) VALUES ('Juan');"
                + "INSERT INTO productos (productoid,descripcion,precio,costo,existencia,departamento) VALUES "
                + "('A','Arroz',10,6,50,'ABARROTES'),('B','Bebida',20,15,50,'OTRO');");
        }

        /// <summary>Venta de una linea en el corte abierto del cajero; devuelve el ticket.</summary>
        static string venta(string usuario, string producto, int cantidad, int precio, int credito = 0)
        {
            // abrir_caja goes INTO @x so it prints nothing, leaving the SELECT @v ticket as the
            // last output line. The sale is attached to the user's open corte (estado=0); a credit
            // sale gets clienteid 1, otherwise NULL, and the total is cantidad*precio, e.g. 2×10 =
            // 20.
            return ultima(Entorno.mysql("SELECT abrir_caja('" + usuario + "') INTO @x;"
                + "INSERT INTO ventas (corteid,clienteid,total,credito) SELECT corteid," + (credito == 1 ? "1" : "NULL") + ","
                + (cantidad * precio) + "," + credito + " FROM cortes WHERE usuario='" + usuario + "' AND estado=0;"
                + "SET @v=LAST_INSERT_ID(); INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio) VALUES (@v,'"
                + producto + "'," + cantidad + "," + precio + "); SELECT @v;"));
        }

        /// <summary>
        /// Returns the last line of the mysql output, trimmed; the helpers end each batch with the
        /// SELECT whose value they need.
        /// </summary>
        static string ultima(string salida)
        {
            string[] l = salida.Split('\n');
            return l[l.Length - 1].Trim();
        }

        /// <summary>
        /// Fails the test unless there is exactly one row, so callers check the count and read the
        /// row in one step.
        /// </summary>
        static DataRow una(DataTable dt)
        {
            Assert.Equal(1, dt.Rows.Count);
            return dt.Rows[0];
        }

        /// <summary>
        /// Highest corteid of the user, which after venta or abrir_caja is the corte holding that
        /// user's new records.
        /// </summary>
        static string corte(string usuario)
        {
            return Entorno.mysql("SELECT MAX(corteid) FROM cortes WHERE usuario='" + usuario + "'");
        }

        /// <summary>
        /// Shown before the report index is set so the form's controls and handlers are live; the
        /// caller disposes it.
        /// </summary>
        static Reportes abrir(int reporte)
        {
            Reportes r = new Reportes();
            r.Show();
            Entorno.campo<ComboBox>(r, "comboBoxReporte").SelectedIndex = reporte;
            return r;
        }

        /// <summary>
        /// A default argument leaves its control untouched, so option, value and filters from the
        /// previous call stay in force. Returns whatever consultar gives, which is null when the
        /// input is rejected.
        /// </summary>
        static DataTable correr(Reportes r, int opcion = -1, string valor = null, string cajero = null, string movimiento = null, string depto = null)
        {
            if (opcion >= 0) Entorno.campo<ComboBox>(r, "comboBoxOpcion").SelectedIndex = opcion;
            if (valor != null) Entorno.campo<TextBox>(r, "textBoxValor").Text = valor;
            if (cajero != null) Entorno.campo<ComboBox>(r, "comboBoxCajero").SelectedItem = cajero;
            if (movimiento != null) Entorno.campo<ComboBox>(r, "comboBoxMovimiento").SelectedItem = movimiento;
            if (depto != null) Entorno.campo<ComboBox>(r, "comboBoxDepartamento").SelectedItem = depto;
            return r.consultar();
        }

        [Fact]
        public void VentasPorFechasCajeroTicketYCorte()
        {
            preparar();
            string v1 = venta("admin", "A", 2, 10);
            string v2 = venta("cajero", "B", 1, 20);
            Entorno.mysql("SELECT eliminar_venta(" + v2 + ",'admin')");
            string v3 = venta("admin", "A", 1, 10);
            // With v3 dated two days back, the date query lists only v1 and the cancelled v2, and
            // the admin filter then leaves just v1 with an empty status.
            Entorno.mysql("UPDATE ventas SET fecha=NOW() - INTERVAL 2 DAY WHERE ventaid=" + v3);
            using (Reportes r = abrir(0))
            {
                DataTable dt = correr(r, 0, cajero: "Todos");
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("CANCELADO / admin", dt.Select("Ticket=" + v2)[0]["Estatus"]);
                // Only the cashier changes; option 0 stays selected from the previous call.
                dt = correr(r, cajero: "admin");
                Assert.Equal(v1, una(dt)["Ticket"].ToString());
                Assert.Equal("", dt.Rows[0]["Estatus"]);
                // Option 1 searches by ticket number and option 2 by corte number; both still find
                // v2 although it is cancelled.
                Assert.Equal("cajero", una(correr(r, 1, v2))["Cajero"]);
                Assert.Equal(v2, una(correr(r, 2, corte("cajero")))["Ticket"].ToString());
            }
        }

        [Fact]
        public void CortesConSaldoPorFechasNumeroYAbiertos()
        {
            preparar();
            string v = venta("admin", "A", 3, 10);
            // devolucion_producto returns 1 on success; one of the three units comes back at 10,
            // so admin's corte balance is 30 - 10 = 20.
            Assert.Equal("1", Entorno.mysql("SELECT devolucion_producto(" + v + ",'admin','A',10,3,1)"));
            venta("cajero", "B", 2, 20);
            // Closing cajero's corte directly makes it report as CERRADO, with its 2×20 = 40 sale
            // as balance.
            Entorno.mysql("UPDATE cortes SET estado=1,fecha_cierre=NOW(),usuario_cerro='cajero' WHERE usuario='cajero'");
            using (Reportes r = abrir(1))
            {
                Assert.Equal(2, correr(r, 0, cajero: "Todos").Rows.Count);
                DataRow admin = una(correr(r, cajero: "admin"));
                Assert.Equal(20m, admin["Saldo"]);
                DataRow cajero = una(correr(r, 1, corte("cajero")));
                Assert.Equal("CERRADO", cajero["Estado"]);
                Assert.Equal(40m, cajero["Saldo"]);
                // Option 2 with no value lists open cortes, and only admin's is still open.
                Assert.Equal("admin", una(correr(r, 2))["usuario"]);
            }
        }

        [Fact]
        public void AbonosPorFechasCajeroAbonoYCorte()
        {
            preparar();
            // Credit sale of 5×10 = 50 to client 1; it opens admin's corte, which corte("admin")
            // then supplies for the first payment.
            string v = venta("admin", "A", 5, 10, 1);
            string a1 = ultima(Entorno.mysql("INSERT INTO abonos (total,corteid) VALUES (20," + corte("admin") + ");"
                + "SET @a=LAST_INSERT_ID(); INSERT INTO abonos_ventas VALUES (@a," + v + ",20); SELECT @a;"));
            // The second payment of 10 goes into cajero's corte, opened here, and is then
            // cancelled by admin, yet the report still lists it with that status.
            string a2 = ultima(Entorno.mysql("SELECT abrir_caja('cajero') INTO @x; INSERT INTO abonos (total,corteid) VALUES (10,"
                + "(SELECT corteid FROM cortes WHERE usuario='cajero' AND estado=0)); SET @a=LAST_INSERT_ID();"
                + "INSERT INTO abonos_ventas VALUES (@a," + v + ",10); SELECT @a;"));
            Assert.Equal("1", Entorno.mysql("SELECT cancelarAbono(" + a2 + ",'admin')"));
            using (Reportes r = abrir(2))
            {
                DataTable dt = correr(r, 0, cajero: "Todos");
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("CANCELADO / admin", dt.Select("Ref_Abono=" + a2)[0]["Estatus"]);
                // The cajero filter keeps only a2, the payment recorded in cajero's corte.
                Assert.Equal(a2, una(correr(r, cajero: "cajero"))["Ref_Abono"].ToString());
                Assert.Equal(20m, una(correr(r, 1, a1))["total"]);
                Assert.Equal(a2, una(correr(r, 2, corte("cajero")))["Ref_Abono"].ToString());
            }
        }

        [Fact]
        public void SinNumeroValidoNoConsultaPorAbono()
        {
            preparar();
            venta("admin", "A", 5, 10, 1);
            Entorno.mysql("INSERT INTO abonos (total,corteid) VALUES (20," + corte("admin") + ")");
            using (Reportes r = abrir(2))
            {
                // Sin numero, abonosReporte caeria en el rango de fechas y mostraria todos los abonos.
                Assert.Null(correr(r, 1, ""));
                // A non-numeric corte value is rejected the same way, returning null instead of a
                // table.
                Assert.Null(correr(r, 2, "x"));
                // Nothing is bound to the grid when the input is rejected.
                Assert.Null(Entorno.campo<DataGridView>(r, "dataGridViewReporte").DataSource);
            }
        }

        [Fact]
        public void ProductosPorGananciaSinCanceladasYPorDepartamento()
        {
            preparar();
            string v = venta("admin", "A", 3, 10);
            Entorno.mysql("SELECT devolucion_producto(" + v + ",'admin','A',10,3,1)");
            venta("admin", "B", 1, 20);
            // After one of the three A units is returned and the 4-unit sale is cancelled, A
            // counts 2 units with profit 2×(10-6) = 8 and B one unit with 20-15 = 5, and A comes
            // first.
            Entorno.mysql("SELECT eliminar_venta(" + venta("admin", "A", 4, 10) + ",'admin')");
            using (Reportes r = abrir(3))
            {
                DataTable dt = correr(r, depto: "Todos");
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("A", dt.Rows[0]["codigo"]);
                Assert.Equal(2m, dt.Rows[0]["cantidad"]);
                Assert.Equal(8m, dt.Rows[0]["ganancia"]);
                Assert.Equal(5m, dt.Rows[1]["ganancia"]);
                // B belongs to OTRO, so the ABARROTES filter keeps only A.
                Assert.Equal("A", una(correr(r, depto: "ABARROTES"))["codigo"]);
            }
        }

        [Fact]
        public void TarjetaDeAlmacenConVentaCancelacionDevolucionYAjuste()
        {
            preparar();
            string v1 = venta("admin", "A", 3, 10);
            // Both the return of one v1 unit and the cancellation of the next A sale are recorded
            // under cajero.
            Assert.Equal("1", Entorno.mysql("SELECT devolucion_producto(" + v1 + ",'cajero','A',10,3,1)"));
            Assert.Equal("1", Entorno.mysql("SELECT eliminar_venta(" + venta("admin", "A", 1, 10) + ",'cajero')"));
            venta("admin", "B", 1, 20);
            // Manual adjustment adding 5 units of A; a positive result means it was stored.
            Assert.True(new CompensacionesModelo().agregarCantidadAjuste("A", 5, "conteo") > 0);
            using (Reportes r = abrir(4))
            {
                DataTable dt = correr(r, valor: "A", cajero: "Todos", movimiento: "Todos");
                Assert.Equal(5, dt.Rows.Count);
                // The sale row still shows the 3 units sold before the return, and its comment
                // ends with the ticket number.
                Assert.Equal(3m, dt.Select("movimiento='Venta' AND comentario LIKE '%" + v1 + "'")[0]["cantidad"]);
                Assert.Equal("Entrada", dt.Select("movimiento='AJUSTE'")[0]["inventario"]);
                DataRow dev = una(correr(r, movimiento: "Devolucion"));
                Assert.Equal(1m, dev["cantidad"]);
                Assert.Equal("cajero", dev["usuario"]);
                // Only the movements recorded under cajero remain.
                Assert.Equal(2, correr(r, cajero: "cajero", movimiento: "Todos").Rows.Count);
                Assert.Equal(6, correr(r, valor: "", cajero: "Todos").Rows.Count);
            }
        }

        [Fact]
        public void TarjetaYCostoDeMerma()
        {
            preparar();
            CompensacionesModelo compensaciones = new CompensacionesModelo();
            // Adjustment of 2 and shrink of 5 units of A, both recorded under admin.
            compensaciones.quitarCantidadAjuste("A", 2, "error");
            compensaciones.quitarCantidadMerma("A", 5, "caducado");
            using (Reportes r = abrir(5))
            {
                // Report 5 returns only the shrink, costed at 5 units × cost 6 = 30.
                DataRow merma = una(correr(r, valor: "A", cajero: "admin"));
                Assert.Equal("Salida", merma["inventario"]);
                Assert.Equal(30m, merma["costo"]);
                Assert.Equal("10.41 %", merma["porcentaje"]);
                Assert.Equal(2, correr(r, movimiento: "Todos").Rows.Count);
                // Changing the report directly keeps the filters already set; report 6 gives a
                // single row with the same cost of 30.
                Entorno.campo<ComboBox>(r, "comboBoxReporte").SelectedIndex = 6;
                Assert.Equal(30m, una(correr(r))["costo"]);
            }
        }

        [Fact]
        public void ExportarEscribeLasFilasDeLaTabla()
        {
            preparar();
            string v = venta("admin", "A", 2, 10);
            string archivo = Path.GetTempFileName();
            using (Reportes r = abrir(0))
            {
                // Exporting before any query has run returns false.
                Assert.False(r.exportar(archivo));
                correr(r, 0, cajero: "Todos");
                Assert.True(r.exportar(archivo));
            }
            string[] lineas = File.ReadAllLines(archivo);
            // The file is deleted right after reading and before the asserts, so a failing assert
            // does not leave it behind.
            File.Delete(archivo);
            Assert.Equal(2, lineas.Length);
            Assert.StartsWith("No_Corte\tTicket\tTipo\tTotal\tCajero\tFecha\tEstatus", lineas[0]);
            // The data row starts with corte, ticket, sale type, the total written with a decimal
            // comma, and the cashier.
            Assert.StartsWith(corte("admin") + "\t" + v + "\tContado\t20,00\tadmin\t", lineas[1]);
        }
    }
}
