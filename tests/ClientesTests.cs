/*
 * Drives the client screens against a freshly rebuilt MySQL database, one xUnit fact per scenario.
 * Helpers create clients through the Clientes form, insert credit sales straight into ventas with
 * SQL, and apply payments through AbonoClienteForm. Each fact then checks form state, read by
 * reflection through Entorno.campo, and rows queried through the mysql client. Entorno.comoAdmin
 * must run first in every fact because it recreates the schema and logs in as admin, and ticket()
 * must run before any payment whose printed slip is read back.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelroRia;
using WelroRia.modelos;
using WelroRia.vistas.modales;
using WelroRia.vistas.modulos;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Sharing the collection name with the other test classes keeps xUnit from running them in
    /// parallel, which matters because every fact drops and recreates the same welroria database.
    /// </summary>
    [Collection("bd")]
    public class ClientesTests
    {
        /// <summary>Da de alta un cliente por la pantalla Clientes y devuelve su numero.</summary>
        static int altaCliente(Clientes f, string nombre)
        {
            // Selecting 0 starts a new client, so the next guardar inserts. The name is then the
            // only lookup key, so two clients with the same name in one fact would make int.Parse
            // fail on two output lines.
            f.seleccionar(0);
            Entorno.campo<TextBox>(f, "textBoxNombre").Text = nombre;
            Entorno.campo<TextBox>(f, "textBoxLimite").Text = "1000";
            Assert.Equal("", f.guardar());
            return int.Parse(Entorno.mysql("SELECT clienteid FROM clientes WHERE nombre='" + nombre + "'"));
        }

        /// <summary>Una venta a credito como la deja la caja (turno abierto del admin y una linea).</summary>
        static int ventaCredito(int clienteid, string total, string cuando)
        {
            // Capturing abrir_caja into @x keeps its result out of the output, so the only line
            // printed is the new ventaid from SELECT @v. The sale hangs off admin's open corte, is
            // flagged credito=1 and has one P1 line worth the whole total. cuando is spliced in as
            // raw SQL such as NOW() - INTERVAL 1 HOUR so that facts can order sales by age.
            return int.Parse(Entorno.mysql("SELECT abrir_caja('admin') INTO @x; INSERT INTO ventas (corteid,clienteid,total,fecha,credito)"
                + " VALUES ((SELECT corteid FROM cortes WHERE usuario='admin' AND estado=0)," + clienteid + "," + total + "," + cuando + ",1);"
                + " SET @v=LAST_INSERT_ID(); INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio) VALUES (@v,'P1',1," + total + "); SELECT @v;"));
        }

        /// <summary>
        /// Fills the payment dialog and applies it. The returned abonoid is 0 when the payment is
        /// refused, and mensaje then holds the reason; a successful payment leaves mensaje empty.
        /// </summary>
        static int abonar(int clienteid, string abono, string efectivo, string tarjeta, out string mensaje)
        {
            using (AbonoClienteForm f = new AbonoClienteForm(clienteid, "CLIENTE"))
            {
                Entorno.campo<TextBox>(f, "textBoxAbono").Text = abono;
                Entorno.campo<TextBox>(f, "textBoxEfectivo").Text = efectivo;
                Entorno.campo<TextBox>(f, "textBoxTarjeta").Text = tarjeta;
                Entorno.campo<TextBox>(f, "textBoxRefTarjeta").Text = "REF1";
                int id = f.aplicar();
                mensaje = f.mensaje;
                return id;
            }
        }

        static string ticket()
        {
            // IMPRESORA_TICKET is static, so each fact that prints points it at its own fresh temp
            // file and reads the slip back from the returned path.
            Principal.IMPRESORA_TICKET = Path.GetTempFileName();
            return Principal.IMPRESORA_TICKET;
        }

        [Fact]
        public void ClienteSeAgregaEditaYElimina()
        {
            Entorno.comoAdmin();
            using (Clientes f = new Clientes())
            {
                f.seleccionar(0);
                Assert.Equal("Escriba el nombre del cliente", f.guardar());
                int id = altaCliente(f, "JUAN PEREZ");
                Assert.Equal("JUAN PEREZ\t1000.00", Entorno.mysql("SELECT nombre,limite_credito FROM clientes WHERE clienteid=" + id));
                Entorno.campo<TextBox>(f, "textBoxTelefono").Text = "5551234";
                Entorno.campo<TextBox>(f, "textBoxRfc").Text = "pepj800101abc";
                // The second guardar updates the same client rather than inserting one, as the
                // single table row below confirms, and the RFC comes back upper-cased.
                Assert.Equal("", f.guardar());
                Assert.Equal("5551234\tPEPJ800101ABC", Entorno.mysql("SELECT telefono,rfc FROM clientes WHERE clienteid=" + id));
                Assert.Equal(1, Entorno.campo<DataTable>(f, "tabla").Rows.Count);
                Assert.Equal("", f.eliminar());
                Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM clientes"));
            }
        }

        [Fact]
        public void TrasGuardarQuedaResaltadoElClienteDeLosCampos()
        {
            Entorno.comoAdmin();
            using (Clientes f = new Clientes())
            {
                altaCliente(f, "ANA");
                int id = altaCliente(f, "BETO");
                DataGridView g = Entorno.campo<DataGridView>(f, "dataGridViewClientes");
                // After the second save, both the grid's current row and the form's clienteid
                // field point to BETO, not to the first client.
                Assert.Equal(id, Convert.ToInt32(g.CurrentRow.Cells["clienteid"].Value));
                Assert.Equal(id, Entorno.campo<int>(f, "clienteid"));
            }
        }

        [Fact]
        public void TrasUnaVentaACreditoSeVeElAdeudo()
        {
            Entorno.comoAdmin();
            using (Clientes f = new Clientes())
            {
                int id = altaCliente(f, "ANA");
                ventaCredito(id, "150.50", "NOW()");
                // The sale was written behind the form's back, so the client list must be reloaded
                // before its saldo column shows 150.50.
                f.consultar_clientes();
                Assert.Equal(150.50m, (decimal)Entorno.campo<DataTable>(f, "tabla").Rows[0]["saldo"]);
                f.seleccionar(id);
                Assert.Equal("Adeudo: 150.50", Entorno.campo<Label>(f, "labelSaldo").Text);
            }
        }

        [Fact]
        public void AbonoPagaElTicketMasViejoYBajaElSaldoDelSiguiente()
        {
            Entorno.comoAdmin();
            string archivo = ticket();
            int id;
            using (Clientes f = new Clientes()) id = altaCliente(f, "LUIS");
            int v1 = ventaCredito(id, "100", "NOW() - INTERVAL 1 HOUR");
            int v2 = ventaCredito(id, "80", "NOW()");
            string mensaje;
            // 130 is paid with 200 in cash and no card. The older 100 sale is paid off and 30 goes
            // to the 80 sale, which leaves 50 owed and 70 in change.
            int abono = abonar(id, "130", "200", "", out mensaje);
            Assert.True(abono > 0, mensaje);
            Assert.Equal("", mensaje);
            // mysql -B returns tab-separated columns and newline-separated rows; ordering by
            // ventaid puts the older sale first.
            Assert.Equal("1\t0.00\n0\t50.00", Entorno.mysql("SELECT pagada,adeudoVenta(ventaid) FROM ventas ORDER BY ventaid"));
            Assert.Equal(v1 + "\t100.00\n" + v2 + "\t30.00", Entorno.mysql("SELECT ventaid,total FROM abonos_ventas WHERE abonoid=" + abono + " ORDER BY ventaid"));
            Assert.Equal("130.00\t70.00\t1", Entorno.mysql("SELECT a.total,a.cambio,c.estado=0 AND c.usuario='admin' FROM abonos a JOIN cortes c USING(corteid)"));
            Assert.Equal(50, new ClientesModelo().consultarSaldo(id));
            string texto = File.ReadAllText(archivo);
            Assert.Contains("Ref:" + abono, texto);
            Assert.Contains("TOTAL ABONO:", texto);
        }

        [Fact]
        public void AbonoMayorQueElAdeudoOSinAdeudoSeRechaza()
        {
            Entorno.comoAdmin();
            ticket();
            int id;
            using (Clientes f = new Clientes()) id = altaCliente(f, "EVA");
            ventaCredito(id, "100", "NOW()");
            string mensaje;
            // One cent over the 100.00 owed is refused and, as the count below shows, leaves no
            // abonos row.
            Assert.Equal(0, abonar(id, "100.01", "", "", out mensaje));
            Assert.Equal("El abono es mayor que el adeudo (100.00)", mensaje);
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM abonos"));
            // An exact payment split into 60 cash and 40 card settles the sale, and the card part
            // is stored with the REF1 reference set in abonar.
            int abono = abonar(id, "100", "60", "40", out mensaje);
            Assert.True(abono > 0, mensaje);
            Assert.Equal("40.00\tREF1", Entorno.mysql("SELECT cantidad,referencia FROM abonos_tarjetas WHERE abonoid=" + abono));
            Assert.Equal("1", Entorno.mysql("SELECT pagada FROM ventas"));
            Assert.Equal(0, abonar(id, "1", "", "", out mensaje));
            Assert.Equal("El cliente no tiene adeudo", mensaje);
        }

        [Fact]
        public void CancelarElAbonoDevuelveElAdeudoYQuedaEnLosCanceladosDelTurno()
        {
            Entorno.comoAdmin();
            string archivo = ticket();
            int id;
            using (Clientes f = new Clientes()) id = altaCliente(f, "RAUL");
            ventaCredito(id, "100", "NOW() - INTERVAL 1 HOUR");
            ventaCredito(id, "80", "NOW()");
            string mensaje;
            int abono = abonar(id, "130", "", "", out mensaje);
            using (AbonosDelDiaForm d = new AbonosDelDiaForm())
            {
                Assert.Equal(abono, Convert.ToInt32(Entorno.campo<DataTable>(d, "tabla").Rows[0]["abonoid"]));
                d.reimprimir(abono);
                Assert.Contains("TICKET REIMPRESO", File.ReadAllText(archivo));
                // The first cancel returns 1 and marks the row CANCELADO, and repeating it returns
                // 0.
                Assert.Equal(1, d.cancelar(abono));
                Assert.Equal("CANCELADO", Entorno.campo<DataTable>(d, "tabla").Rows[0]["Cancelado"]);
                Assert.Equal(0, d.cancelar(abono));
            }
            // Cancelling undoes the allocation: the balance returns to 100 + 80 = 180 and both
            // sales are unpaid again.
            Assert.Equal(180, new ClientesModelo().consultarSaldo(id));
            Assert.Equal("0\n0", Entorno.mysql("SELECT pagada FROM ventas"));
            int corte = int.Parse(Entorno.mysql("SELECT corteid FROM cortes WHERE usuario='admin' AND estado=0"));
            // The cancelled payment is still listed for the open corte it was taken in.
            DataTable cancelados = new Corte_Modelo().abonosCanceladosCorte(corte);
            Assert.Equal(abono, Convert.ToInt32(cancelados.Rows.Cast<DataRow>().Single()["abonoid"]));
        }

        [Fact]
        public void ElEstadoDeCuentaCierraConElAdeudoYLaCarteraLoMuestra()
        {
            Entorno.comoAdmin();
            string archivo = ticket();
            int id, otro;
            using (Clientes f = new Clientes())
            {
                id = altaCliente(f, "SOFIA");
                otro = altaCliente(f, "PEDRO");
            }
            // SOFIA owes 100 from two days ago and 80 from today. PEDRO's 25 counts only toward
            // the whole-portfolio total at the end.
            ventaCredito(id, "100", "NOW() - INTERVAL 2 DAY");
            ventaCredito(id, "80", "NOW()");
            ventaCredito(otro, "25", "NOW()");
            string mensaje;
            abonar(id, "130", "", "", out mensaje);
            using (EstadoCuentaForm e = new EstadoCuentaForm(id, "SOFIA"))
            {
                // Starting the statement today leaves the older 100 sale before the range, so it
                // becomes the opening balance, and 100 + 80 - 130 = 50 closes it.
                Entorno.campo<DateTimePicker>(e, "dateTimePickerInicio").Value = DateTime.Today;
                e.consultar();
                Assert.Equal("100.00", Entorno.campo<Label>(e, "labelSaldoInicial").Text);
                Assert.Equal("50.00", Entorno.campo<Label>(e, "labelSaldoFinal").Text);
                DataTable movimientos = Entorno.campo<DataTable>(e, "movimientos");
                Assert.Equal(3, movimientos.Rows.Count);
                Assert.Equal(50m, Convert.ToDecimal(movimientos.Rows[2]["Saldo"]));
                e.imprimir();
                Assert.Contains("Saldo Final: 50.00", File.ReadAllText(archivo));
            }
            Assert.Equal(50, new ClientesModelo().consultarSaldo(id));
            using (CarteraForm c = new CarteraForm(id)) Assert.Equal(50m, c.consultar());
            // A CarteraForm for client 0 totals every client: SOFIA's 50 plus PEDRO's 25 gives 75.
            using (CarteraForm c = new CarteraForm(0)) Assert.Equal(75m, c.consultar());
        }
    }
}
