/*
 * Tests of startup and session behaviour: SQL through ConsultasSQL with parameters and in batches,
 * login saving the user to the config, the TCP date server outliving a dropped client, menu and
 * keyboard settings in the main form, and the licence check opening the activation window. Tests
 * that use the database start from Entorno.baseNueva or Entorno.comoAdmin. The "bd" collection
 * keeps these classes from running in parallel over the shared database and the static Principal
 * fields.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Windows.Forms;
using FuncGen;
using WelroRia;
using WelroRia.modelos;
using Xunit;

namespace Tests
{
    [Collection("bd")]
    public class InicioTests
    {
        [Fact]
        public void ConsultasSQLUsaParametrosYCorreLotes()
        {
            Entorno.baseNueva();
            ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
            // The value contains single quotes; bound through @d it is stored and matched as one
            // literal string, so exactly one row is inserted and then counted.
            List<string[]> p = new List<string[]> { new string[] { "@d", "LACTEOS' OR '1'='1" } };
            Assert.Equal(1, sql.alterar2("INSERT INTO departamentos (departamento) VALUES (@d)", p));
            Assert.Equal(1, sql.consulta_int2("SELECT COUNT(*) FROM departamentos WHERE departamento=@d", p));
            // With null parameters a whole begin/commit batch runs in one call, and the result of
            // 2 counts the rows inserted by both statements together.
            int filas = sql.alterar2("begin; INSERT INTO departamentos (departamento) VALUES ('A'); INSERT INTO departamentos (departamento) VALUES ('B'); commit;", null);
            Assert.Equal(2, filas);
            // One row from the parameter insert plus A and B make three, so the fourth is a row
            // the fresh database already holds.
            Assert.Equal(4, sql.consulta("SELECT * FROM departamentos").Rows.Count);
        }

        [Fact]
        public void LoginAceptaSoloLaContrasenaCorrecta()
        {
            Entorno.baseNueva();
            // The wrong password is tried first, so the session values checked below can only come
            // from the later successful login.
            Assert.False(Entorno.entrar("admin", "otra"));
            Assert.True(Entorno.entrar("admin", "admin"));
            Assert.Equal("admin", Principal.usuario);
            Assert.Equal("admin", new ConfigJsonModelo().getConfig().usuario);
            // Login also loads the ticket printer setting, expected here to be a plain file path.
            Assert.Equal("/tmp/welroria-ticket.txt", Principal.IMPRESORA_TICKET);
        }

        [Fact]
        public void ServidorTcpDaLaFechaDeEntradaAunqueUnClienteSeCaiga()
        {
            Principal.FECHA_LOGUEO = new System.DateTime(2026, 3, 5);
            // Binding to port 0 and stopping again yields a free port number for the server.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // The server is built on a background thread, so the test thread stays free to connect
            // and the server thread cannot keep the process alive.
            new System.Threading.Thread(() => new ServidorTcpModelo(puerto)) { IsBackground = true }.Start();
            try
            {
                // Waits at most 50 × 100 ms for the static listener to exist and be bound before
                // connecting.
                for (int i = 0; i < 50 && (ServidorTcpModelo._server == null || !ServidorTcpModelo._server.Server.IsBound); i++) System.Threading.Thread.Sleep(100);
                TcpClient caido = new TcpClient("127.0.0.1", puerto);
                // A zero-second linger makes Close reset the connection instead of ending it
                // normally; this is the dropped client the server must survive.
                caido.LingerState = new LingerOption(true, 0);
                caido.Close();
                System.Threading.Thread.Sleep(300);
                // A second client, connecting after the first one dropped, must read the login
                // date as year-month-day without zero padding.
                Assert.Equal("2026-3-5", new ClienteTcpModelo("127.0.0.1", puerto).textoRecibido);
            }
            finally
            {
                // Stopping the static listener frees the port even when an assertion failed.
                ServidorTcpModelo._server.Stop();
            }
        }

        [Fact]
        public void PrincipalMuestraAjustesSegunPermiso()
        {
            Entorno.comoAdmin();
            using (Principal p = new Principal())
            {
                p.Show();
                // Available reports the item's own setting, whereas Visible also depends on its
                // parent being shown.
                Assert.True(Entorno.campo<ToolStripMenuItem>(p, "cONFIGURACIONESToolStripMenuItem").Available);
            }
            // A user saved with 0 as the last argument can log in but does not get the settings
            // menu.
            new Usuarios_Modelo().guardar("cajero", "cajero", "Cajero", "/tmp/t.txt", 0);
            Assert.True(Entorno.entrar("cajero", "cajero"));
            using (Principal p = new Principal())
            {
                p.Show();
                Assert.False(Entorno.campo<ToolStripMenuItem>(p, "cONFIGURACIONESToolStripMenuItem").Available);
            }
        }

        [Fact]
        public void EleccionDeTecladoEnAjustesSeGuardaEnConfig()
        {
            Entorno.comoAdmin();
            using (Principal p = new Principal())
            {
                p.Show();
                ToolStripComboBox teclado = Entorno.campo<ToolStripComboBox>(p, "toolStripComboBoxTecladoPantall");
                // Each selection is written to the config file at once, with no separate save
                // step.
                teclado.SelectedItem = "ACTIVADO";
                Assert.True(new ConfigJsonModelo().getConfig().tecladoEnPantalla);
                teclado.SelectedItem = "DESACTIVADO";
                Assert.False(new ConfigJsonModelo().getConfig().tecladoEnPantalla);
                Assert.False(Principal.USAR_TECLADO_TOUCH);
            }
        }

        [Fact]
        public void SinLicenciaElInicioAbreLaActivacionYTermina()
        {
            Entorno.baseNueva();
            // comprobarLicencia blocks on the activation window, so a UI timer, whose ticks run
            // inside that window's message loop, finds and closes it; vista records that it was
            // shown.
            Timer t = new Timer { Interval = 300 };
            bool vista = false;
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.OfType<WelroRia.vistas.activacion.Paso1Activacion>().ToList())
                {
                    vista = true;
                    f.Close();
                }
            };
            t.Start();
            // Without a licence the check returns false once the window is closed.
            Assert.False(Program.comprobarLicencia());
            t.Stop();
            Assert.True(vista);
        }
    }
}
