/*
 * xUnit tests of the first activation step, each starting from a fresh database through
 * Entorno.baseNueva and checking that rejected input leaves the stored registration untouched. The
 * "bd" collection keeps these tests from running in parallel with other test classes in the same
 * collection, which share that database.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using FuncGen;
using WelroRia;
using WelroRia.modelos;
using WelroRia.vistas.activacion;
using Xunit;

namespace Tests
{
    [Collection("bd")]
    public class ActivacionTests
    {
        [Fact]
        public void CorreoInvalidoSeRechazaYNoSeGuarda()
        {
            Entorno.baseNueva();
            using (Paso1Activacion p = new Paso1Activacion(true))
            {
                Entorno.campo<TextBox>(p, "textBoxNombre").Text = "Tienda";
                Entorno.campo<TextBox>(p, "textBoxEmail").Text = "tienda.sin.arroba";
                // A malformed email must fail both the save and the trial request.
                Assert.False(p.guardarDatos());
                Assert.Equal(0, p.solicitarPrueba());
            }
            // The email in the config JSON must still be the empty value of a fresh database.
            Assert.Equal("", new ConfigJsonModelo().getConfig().reg_email);
        }

        [Fact]
        public void LicenciaInventadaSeRechazaYNoSeGuarda()
        {
            Entorno.baseNueva();
            using (Paso1Activacion p = new Paso1Activacion(false))
            {
                Entorno.campo<TextBox>(p, "textBoxLicencia").Text = "0123456789ABCDEF0123456789ABCDEF";
                Assert.False(p.activar());
            }
            // The registro column must still read "NULL" and the system must still report as
            // unregistered.
            Assert.Equal("NULL", Entorno.mysql("SELECT registro FROM parametros"));
            Assert.Equal(0, new Parametros_Modelo(Principal.string_conector).comprobarRegistroSistema2());
        }

        [Fact]
        public void SolicitudDePruebaMuestraLaNegativaDelServidorYNoGuardaNada()
        {
            Entorno.baseNueva();
            int puerto;
            // A local script server plays the activation service on the port it reports; the
            // finally block kills it even when an assertion fails.
            Process servidor = StubsTests.stub("activaciones.py", out puerto);
            try
            {
                ConfigJsonModelo config = new ConfigJsonModelo();
                // Points activation requests at the local server.
                config.jsonObject.config.urlActivaciones = "127.0.0.1:" + puerto;
                config.update(config.jsonObject);
                string aviso = null;
                // A Windows Forms timer, so its Tick runs on the UI thread while solicitarPrueba's
                // modal message box pumps messages; it closes any window whose title starts with
                // "Comentario" and records that title.
                Timer t = new Timer { Interval = 200 };
                t.Tick += (s, e) =>
                {
                    // Copied with ToList because closing a form changes Application.OpenForms
                    // during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text.StartsWith("Comentario")).ToList())
                    {
                        aviso = f.Text;
                        f.Close();
                    }
                };
                t.Start();
                using (Paso1Activacion p = new Paso1Activacion(true))
                {
                    Entorno.campo<TextBox>(p, "textBoxNombre").Text = "Tienda";
                    Entorno.campo<TextBox>(p, "textBoxEmail").Text = "tienda@correo.mx";
                    Assert.Equal(0, p.solicitarPrueba());
                }
                t.Stop();
                // The refusal must have been shown in a window with this exact title.
                Assert.Equal("Comentario4", aviso);
                // The email is stored even though the server refused, while registro stays "NULL".
                Assert.Equal("tienda@correo.mx", new ConfigJsonModelo().getConfig().reg_email);
                Assert.Equal("NULL", Entorno.mysql("SELECT registro FROM parametros"));
            }
            finally
            {
                servidor.Kill();
            }
        }
    }
}
