/*
 * Tests the invoicing screen Facturar against a local HTTP portal started by StubsTests.stub, and
 * also its tax breakdown. Sales are inserted as taxed lines of product P1 in admin's open corte.
 * The portal's URL is written into parametros_comercio so that the form talks to it. Each fact
 * that starts the portal kills it in finally, so a failed assertion does not leave the process
 * running.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using WelroRia;
using Xunit;

namespace Tests
{
    [Collection("bd")]
    public class FacturarTests
    {
        static string venta(double cantidad)
        {
            // abrir_caja's result is printed as well, so the output has two lines, and
            // Split('\n')[1] takes the second one, the new ventaid. Each unit is priced 116 with a
            // tax row of 16 on the line, so cantidad 2 gives a total of 232.
            return Entorno.mysql("SELECT abrir_caja('admin'); INSERT INTO ventas (corteid,total) SELECT corteid," + cantidad * 116
                + " FROM cortes WHERE usuario='admin' AND estado=0; SET @v=LAST_INSERT_ID(); INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio,tipo_unidad) VALUES (@v,'P1',"
                + cantidad + ",116,'H87'); INSERT INTO ventas_producto_impuesto (venta_productoid,fk_impuesto,impuesto) VALUES (LAST_INSERT_ID(),1,16); SELECT @v;").Split('\n')[1];
        }

        static Process portal()
        {
            int puerto;
            // stub returns the process and its port, and the UPDATE points the commerce parameters
            // at that port.
            Process p = StubsTests.stub("portal_facturacion.py", out puerto);
            Entorno.mysql("UPDATE parametros_comercio SET urlWS='http://127.0.0.1:" + puerto + "' WHERE PK_comercio=1");
            return p;
        }

        [Fact]
        public void ProbarAccesoAlPortalSiConDatosCorrectosNoConIncorrectos()
        {
            Entorno.comoAdmin();
            Process p = portal();
            try
            {
                using (Facturar f = new Facturar())
                {
                    Assert.Equal(1, f.probar().resultado);
                    Entorno.campo<TextBox>(f, "textBoxPassword").Text = "otra";
                    // A different password in the field makes the portal deny access with
                    // resultado 0.
                    Assert.Equal(0, f.probar().resultado);
                    Assert.StartsWith("Acceso denegado", Entorno.campo<Label>(f, "labelMensaje").Text);
                }
                // The typed password is stored in parametros_comercio even though the portal
                // rejected it.
                Assert.Equal("otra", Entorno.mysql("SELECT password FROM parametros_comercio WHERE PK_comercio=1"));
            }
            finally { p.Kill(); }
        }

        [Fact]
        public void EnviarMarcaLosTicketsDelDiaYElPortalLosGuarda()
        {
            Entorno.comoAdmin();
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,tipo_producto,tipo_unidad,departamento) VALUES ('P1','PAN',1010101,'H87','OTRO')");
            venta(1);
            venta(2);
            Process p = portal();
            try
            {
                using (Facturar f = new Facturar())
                {
                    f.enviar();
                    // Both tickets from today are sent and then flagged factura=1.
                    Assert.Equal("Tickets enviados: 2 de 2", Entorno.campo<Label>(f, "labelMensaje").Text);
                }
                Assert.Equal("2", Entorno.mysql("SELECT COUNT(*) FROM ventas WHERE factura=1"));
                WebClient w = new WebClient();
                // Posts straight to the portal with basic auth and an empty product list, and
                // checks that the reply's resultado is 3.
                w.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("usuario:password"));
                w.Headers[HttpRequestHeader.ContentType] = "application/json";
                string r = w.UploadString(Entorno.mysql("SELECT urlWS FROM parametros_comercio") + "/api/ventas/",
                    "{\"catEmisor\":{\"pkEmisor\":1},\"ventaidEmisor\":99,\"ventasProductoses\":[]}");
                Assert.Contains("\"resultado\": 3", r);
            }
            finally { p.Kill(); }
        }

        [Fact]
        public void DesgloseDeDosTicketsSumaLosImpuestosDeSusLineas()
        {
            Entorno.comoAdmin();
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,tipo_producto,tipo_unidad,departamento) VALUES ('P1','PAN',1010101,'H87','OTRO')");
            string v1 = venta(1), v2 = venta(3);
            venta(5);
            using (Facturar f = new Facturar())
            {
                Entorno.campo<TextBox>(f, "textBoxTickets").Text = v1 + ", " + v2;
                f.desglosar();
                DataTable impuestos = (DataTable)Entorno.campo<DataGridView>(f, "dataGridViewImpuestos").DataSource;
                // Only tickets v1 and v2 are broken down: 16 per unit over 1 + 3 units gives 64,
                // and the 5-unit third sale stays out. The concepts grid has one row per ticket
                // line.
                Assert.Equal(64, Convert.ToDouble(impuestos.Rows[0]["total"]));
                Assert.Equal(2, ((DataTable)Entorno.campo<DataGridView>(f, "dataGridViewConceptos").DataSource).Rows.Count);
            }
        }
    }
}
