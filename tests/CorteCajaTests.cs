/*
 * Exercises the cash-till cut (corte): cash in and out movements, the CorteCaja summary with its
 * printed slip, and closing a corte so that the next one opens. Sales, cancellations, returns and
 * payments are written directly with SQL or database functions. Cash movements and the cut itself
 * go through the real forms. Every fact starts with Entorno.comoAdmin, so corte numbering restarts
 * at 1 in each.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelroRia;
using WelroRia.modelos;
using WelroRia.vistas.modales;
using WelroRia.vistas.modulos;
using Xunit;

namespace Tests
{
    [Collection("bd")]
    public class CorteCajaTests
    {
        /// <summary>
        /// aplicarEntrada is private, so it is invoked by reflection, and success is read from the
        /// DialogResult it leaves set to OK.
        /// </summary>
        static bool entrada(string cantidad)
        {
            EntradaEfectivoForm f = new EntradaEfectivoForm();
            Entorno.campo<TextBox>(f, "textBoxCantidad").Text = cantidad;
            typeof(EntradaEfectivoForm).GetMethod("aplicarEntrada", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
            return f.DialogResult == DialogResult.OK;
        }

        static bool salida(string cantidad)
        {
            SalidaEfectivoForm f = new SalidaEfectivoForm();
            Entorno.campo<TextBox>(f, "textBoxCantidad").Text = cantidad;
            return f.aplicarSalida();
        }

        /// <summary>Sale as the till writes it: ticket, one line of producto P (10.00) and the optional card part.</summary>
        static string venta(int corte, int piezas, int credito, string tarjeta)
        {
            // Credit sales are charged to client 1 and cash sales get no client. The total is
            // pieces times 10, matching the single line priced at 10. A non-null tarjeta adds a
            // card payment of that amount with reference VISA 1234. The returned string is the new
            // ventaid, the only SELECT output.
            return Entorno.mysql("INSERT INTO ventas (corteid,clienteid,total,credito) VALUES (" + corte + "," + (credito == 1 ? "1" : "NULL")
                + "," + piezas * 10 + "," + credito + "); SET @v=LAST_INSERT_ID(); INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio)"
                + " VALUES (@v,'P'," + piezas + ",10);" + (tarjeta == null ? "" : "INSERT INTO ventas_tarjetas (ventaid,cantidad,referencia) VALUES (@v," + tarjeta + ",'VISA 1234');")
                + "SELECT @v;");
        }

        [Fact]
        public void EntradaYSalidaDeEfectivoQuedanEnElCorteAbierto()
        {
            Entorno.comoAdmin();
            Assert.True(entrada("150.50"));
            Assert.True(salida("40"));
            Assert.False(salida("0"));
            Assert.False(salida(""));
            string corte = Entorno.mysql("SELECT corteid FROM cortes WHERE usuario='admin' AND estado=0");
            // In the fresh database admin's open corte is number 1, and both movements are
            // attached to it.
            Assert.Equal("1", corte);
            Assert.Equal("150.50\t1", Entorno.mysql("SELECT cantidad,corteid FROM entradas_caja"));
            Assert.Equal("40.00\t1", Entorno.mysql("SELECT cantidad,corteid FROM salidas_caja"));
        }

        [Fact]
        public void DelMenuLaEntradaCambiaASalidaYLaSalidaSeRegistra()
        {
            Entorno.comoAdmin();
            bool vistaEntrada = false;
            // The menu click does not return while its dialogs are open, so this 200 ms timer
            // works the forms from inside the click. On the entrada dialog it switches to Salida,
            // which brings up a SalidaEfectivoForm that the next tick fills with 25 and applies.
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (EntradaEfectivoForm f in Application.OpenForms.OfType<EntradaEfectivoForm>().ToList())
                {
                    vistaEntrada = true;
                    Entorno.campo<RadioButton>(f, "radioButtonSalida").Checked = true;
                }
                foreach (SalidaEfectivoForm f in Application.OpenForms.OfType<SalidaEfectivoForm>().ToList())
                {
                    Entorno.campo<TextBox>(f, "textBoxCantidad").Text = "25";
                    f.aplicarSalida();
                }
            };
            using (Principal p = new Principal())
            {
                t.Start();
                Entorno.campo<ToolStripMenuItem>(p, "entradaACajaToolStripMenuItem").PerformClick();
                t.Stop();
            }
            Assert.True(vistaEntrada);
            // Switching to Salida records nothing as an entrada; only the 25.00 salida lands in
            // corte 1.
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM entradas_caja"));
            Assert.Equal("25.00", Entorno.mysql("SELECT cantidad FROM salidas_caja WHERE corteid=1"));
        }

        [Fact]
        public void CorteMuestraCadaImporteElSaldoDeCajaYLoImprime()
        {
            Entorno.comoAdmin();
            Assert.True(new Ventas_Modelo().crearCorte("admin"));
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,precio,existencia) VALUES ('P','PRODUCTO',10,100);"
                + "INSERT INTO clientes (clienteid,nombre,limite_credito) VALUES (1,'CLIENTE',1000);");
            // The sales are 100 cash with 30 of it on card, 50 cash that is then cancelled, and
            // 200 on credit.
            string contado = venta(1, 10, 0, "30");
            string cancelada = venta(1, 5, 0, null);
            string credito = venta(1, 20, 1, null);
            Assert.Equal("1", Entorno.mysql("SELECT eliminar_venta(" + cancelada + ",'admin')"));
            // Records a return of 20 against the cash sale, as the Devoluciones figures below
            // show.
            Assert.Equal("1", Entorno.mysql("SELECT devolucion_producto(" + contado + ",'admin','P',10,10,2)"));
            // Writes a 60 payment on the credit sale directly into abonos and abonos_ventas.
            Entorno.mysql("INSERT INTO abonos (total,corteid) VALUES (60,1); INSERT INTO abonos_ventas VALUES (LAST_INSERT_ID()," + credito + ",60);");
            Assert.True(entrada("150"));
            Assert.True(salida("40"));

            Principal principal = new Principal();
            Entorno.campo<ToolStripMenuItem>(principal, "cORTEToolStripMenuItem").PerformClick();
            // The CORTE menu item opens the cut as an MDI child of Principal, and Single also
            // asserts that only one is open.
            CorteCaja corte = principal.MdiChildren.OfType<CorteCaja>().Single();
            Assert.Equal(1, corte.corteid);
            var etiquetas = Entorno.campo<System.Collections.Generic.Dictionary<string, Label>>(corte, "etiquetas");
            Func<string, string> ver = k => etiquetas[k].Text;
            // De contado 150 is 100 + 50 and still includes the cancelled sale, which is
            // subtracted separately: Total ventas 280 = 150 + 200 - 50 - 20.
            Assert.Equal("150.00", ver("De contado"));
            Assert.Equal("200.00", ver("A crédito"));
            Assert.Equal("50.00", ver("Canceladas"));
            Assert.Equal("20.00", ver("Devoluciones"));
            Assert.Equal("280.00", ver("Total ventas"));
            Assert.Equal("50.00", ver("Contado canceladas"));
            Assert.Equal("20.00", ver("Contado devoluciones"));
            Assert.Equal("60.00", ver("Abonos"));
            Assert.Equal("150.00", ver("Entradas de efectivo"));
            Assert.Equal("40.00", ver("Salidas de efectivo"));
            // 150 cash sales - 50 cancelled - 20 returned + 60 payments + 150 in - 40 out; the credit sale brings no cash.
            Assert.Equal("250.00", ver("Saldo en caja"));
            Assert.Equal("110.00", ver("Efectivo"));
            Assert.Equal("30.00", ver("Tarjetas"));
            // Total contado is the cash figure plus the card figure: 110 + 30 = 140.
            Assert.Equal("140.00", ver("Total contado"));
            // Choosing Tarjetas in the combo fills the detail grid with card payments, showing the
            // reference written by venta.
            Entorno.campo<ComboBox>(corte, "comboBoxDetalle").SelectedItem = "Tarjetas";
            DataGridView detalle = Entorno.campo<DataGridView>(corte, "dataGridViewDetalle");
            Assert.Equal("VISA 1234", ((System.Data.DataTable)detalle.DataSource).Rows[0]["referencia"]);

            // The slip is printed to a temp file, read back and deleted before the regex checks.
            Principal.IMPRESORA_TICKET = Path.GetTempFileName();
            Assert.True(corte.imprimir());
            string slip = File.ReadAllText(Principal.IMPRESORA_TICKET);
            File.Delete(Principal.IMPRESORA_TICKET);
            Assert.Contains("No Corte:1", slip);
            Assert.Matches(@"De Contado +150\.00", slip);
            Assert.Matches(@"Devoluciones:? +20\.00", slip);
            // Each total sits after a dashed rule and is followed by the next heading, so the
            // regexes pin totals to their place on the slip.
            Assert.Matches(@"-+\n +280\.00\nDINERO EN CAJA", slip);
            Assert.Matches(@"Entr[a-z]* Efect +150\.00", slip);
            Assert.Matches(@"Sali[a-z]* Efect +40\.00", slip);
            Assert.Matches(@"-+\n +250\.00\nPAGOS DE CONTADO", slip);
            Assert.Matches(@"Tarjetas +30\.00", slip);
            principal.Dispose();
        }

        [Fact]
        public void CerrarCorteLoCierraYLaSiguienteVentaAbreOtro()
        {
            Entorno.comoAdmin();
            // The corte belongs to cajero, while admin stays logged in and becomes the user who
            // closes it.
            new Usuarios_Modelo().guardar("cajero", "cajero", "Cajero", "/tmp/t.txt", 0);
            Ventas_Modelo ventas = new Ventas_Modelo();
            Assert.True(ventas.crearCorte("cajero"));
            CorteCaja corte = new CorteCaja();
            // A new CorteCaja has corteid 0 until something is loaded. cargar returns false for a
            // missing corte and true for corte 1.
            Assert.Equal(0, corte.corteid);
            Assert.False(corte.cargar(99));
            Assert.True(corte.cargar(1));
            Assert.True(corte.cerrarCorte());
            Assert.Contains("CERRADO por admin", Entorno.campo<Label>(corte, "labelDatos").Text);
            Assert.Equal("1\tadmin\t1", Entorno.mysql("SELECT estado,usuario_cerro,YEAR(fecha_cierre)>0 FROM cortes WHERE corteid=1"));
            // A closed corte cannot be closed again.
            Assert.False(corte.cerrarCorte());
            Assert.True(ventas.crearCorte("cajero"));
            Assert.Equal("2\t0", Entorno.mysql("SELECT corteid,estado FROM cortes WHERE usuario='cajero' AND corteid>1"));
            Assert.True(Entorno.entrar("cajero", "cajero"));
            // After logging in as cajero, cargarCorteAbierto picks up corte 2, the one crearCorte
            // just opened.
            Assert.True(corte.cargarCorteAbierto());
            Assert.Equal(2, corte.corteid);
        }
    }
}
