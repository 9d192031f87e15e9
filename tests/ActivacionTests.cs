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
                Assert.False(p.guardarDatos());
                Assert.Equal(0, p.solicitarPrueba());
            }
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
            Assert.Equal("NULL", Entorno.mysql("SELECT registro FROM parametros"));
            Assert.Equal(0, new Parametros_Modelo(Principal.string_conector).comprobarRegistroSistema2());
        }
    }
}
