using System;
using System.Diagnostics;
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
            proveedor = StubsTests.stub("recargas.py", out puerto);
            url = "http://127.0.0.1:" + puerto;
        }

        public void Dispose()
        {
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
                escribir(f, "textBoxUrl", url + "/");
                Assert.True(f.verificar());
                Assert.Equal("Saldo: $1000.00", Entorno.campo<Label>(f, "labelSaldo").Text);
                Entorno.campo<CheckBox>(f, "checkBoxDisponibles").Checked = true;
            }
            Assert.Equal(url + "\tDISP01\tpass01", Entorno.mysql("SELECT url,codigo_dispositivo,password FROM parametros_recargas"));
            Assert.Equal("1", Entorno.mysql("SELECT recargas_disponibles FROM parametros"));
            Assert.True(Principal.RECARGAS_DISPONIBLES);

            int avisos = 0;
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.GetType().Name == "MessageBoxForm").ToList())
                {
                    avisos++;
                    m.Close();
                }
            };
            t.Start();
            using (RecargasParametrosForm f = new RecargasParametrosForm())
            {
                Assert.Equal("pass01", Entorno.campo<TextBox>(f, "textBoxPassword").Text);
                escribir(f, "textBoxPassword", "otra");
                Assert.False(f.verificar());
            }
            t.Stop();
            Assert.Equal(1, avisos);
            Assert.Equal("pass01", Entorno.mysql("SELECT password FROM parametros_recargas"));
        }

        [Fact]
        public void CompraEnProcesoSeConfirmaConElProveedor()
        {
            configurar();
            using (RecargasForm r = elegir("MOVISTAR", "MOVISTAR $30"))
            {
                Assert.NotNull(Entorno.campo<PictureBox>(r, "pictureBoxLogo").Image);
                escribir(r, "textBoxTelefono", "5512343333");
                Assert.Null(r.comprar());
                Assert.Equal(30, r.importe);
                Assert.Equal("900001", r.datosServicio.Single(d => d[0] == "num_autorizacion")[1]);
            }
        }
    }
}
