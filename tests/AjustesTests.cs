/*
 * Covers the configuration screens: user accounts with login, blocking and permissions; ticket
 * header and footer lines; printer width and test page; general sale parameters; store data; and
 * the menu items that open these screens. Helpers create a cashier account through the Usuarios
 * form and print an account statement to a temporary file, so tests can check both the database
 * and the text sent to the printer. Several tests change static settings in Principal, such as the
 * ticket printer path and the line width, and the printing code reads those settings later.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WelroRia;
using WelroRia.modelos;
using WelroRia.vistas;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shares the bd collection, so it never runs in parallel with the other database tests.
    /// </summary>
    [Collection("bd")]
    public class AjustesTests
    {
        /// <summary>
        /// Creates the user cajero through the form and returns the form still open, so the caller
        /// must dispose it and can keep editing that user. The first save has no password and must
        /// fail; the save only succeeds once textBoxPass is filled.
        /// </summary>
        static Usuarios altaCajero()
        {
            Entorno.comoAdmin();
            Usuarios f = new Usuarios();
            Entorno.campo<TextBox>(f, "textBoxUsuario").Text = "cajero";
            Entorno.campo<TextBox>(f, "textBoxNombre").Text = "Cajero Uno";
            Entorno.campo<TextBox>(f, "textBoxImpresora").Text = "/tmp/cajero.txt";
            Assert.False(f.guardarUsuario());
            Entorno.campo<TextBox>(f, "textBoxPass").Text = "clave";
            Assert.True(f.guardarUsuario());
            return f;
        }

        /// <summary>
        /// Sets the checkbox of the permission whose id equals the node Tag. Only second-level
        /// nodes are searched, and each of their Tags must hold an int or the cast throws.
        /// </summary>
        static void marcar(Usuarios f, int permiso, bool valor)
        {
            foreach (TreeNode m in Entorno.campo<TreeView>(f, "treeViewPermisos").Nodes)
                foreach (TreeNode p in m.Nodes)
                    if ((int)p.Tag == permiso) p.Checked = valor;
        }

        /// <summary>
        /// A new Principal is built so the menu reflects the permissions of whoever is logged in
        /// now. Available is read instead of Visible, because Visible also depends on the parent
        /// being shown.
        /// </summary>
        static bool ajustesDisponible()
        {
            using (Principal p = new Principal())
            {
                p.Show();
                return Entorno.campo<ToolStripMenuItem>(p, "cONFIGURACIONESToolStripMenuItem").Available;
            }
        }

        static string imprimirEstadoCuenta()
        {
            // Sends ticket output to a new temporary file, so the text read back holds only this
            // statement.
            Principal.IMPRESORA_TICKET = Path.GetTempFileName();
            new Ticket_Modelo().estadoCuenta("1", "CLIENTE", "01/01/2024", "31/01/2024", "0.00", "0.00", new DataTable());
            // Decoded with code page 850, and the assertions on this text compare only ASCII
            // characters.
            return File.ReadAllText(Principal.IMPRESORA_TICKET, Encoding.GetEncoding(850));
        }

        [Fact]
        public void UsuarioNuevoEntraConSuContrasenaYConLaCambiada()
        {
            using (Usuarios f = altaCajero())
            {
                // The user name is not accepted as the password; only the one typed in textBoxPass
                // works. A successful login also copies this user's printer path into
                // Principal.IMPRESORA_TICKET.
                Assert.False(Entorno.entrar("cajero", "cajero"));
                Assert.True(Entorno.entrar("cajero", "clave"));
                Assert.Equal("/tmp/cajero.txt", Principal.IMPRESORA_TICKET);
                Entorno.campo<TextBox>(f, "textBoxPass").Text = "secreta";
                // cambiarContrasena reads the new password from the same textBoxPass, and after
                // that the old password fails.
                Assert.True(f.cambiarContrasena());
                Assert.False(Entorno.entrar("cajero", "clave"));
                Assert.True(Entorno.entrar("cajero", "secreta"));
            }
        }

        [Fact]
        public void UsuarioBloqueadoNoEntra()
        {
            using (Usuarios f = altaCajero())
            {
                // As the failed login below shows, index 1 of the status list blocks the account.
                Entorno.campo<ComboBox>(f, "comboBoxEstatus").SelectedIndex = 1;
                Assert.True(f.guardarUsuario());
                Assert.False(Entorno.entrar("cajero", "clave"));
            }
        }

        [Fact]
        public void PermisoOtorgadoYQuitadoAbreYCierraSuMenu()
        {
            using (Usuarios f = altaCajero())
            {
                // With 28 and 22 saved, the configuration menu becomes available; unchecking 28
                // hides it again, so here the menu depends on 28.
                marcar(f, 28, true);
                marcar(f, 22, true);
                Assert.True(f.guardarPermisos());
                Assert.True(Entorno.entrar("cajero", "clave"));
                Assert.True(ajustesDisponible());
                marcar(f, 28, false);
                Assert.True(f.guardarPermisos());
                Assert.False(ajustesDisponible());
                // guardarPermisos replaces the stored set, so after 28 is unchecked only 22
                // remains for cajero.
                Assert.Equal("22", Entorno.mysql("SELECT permisoid FROM usuarios_permisos WHERE usuario='cajero'"));
            }
        }

        [Fact]
        public void UsuarioRepetidoNoSeGuardaYBorrarQuitaSusPermisos()
        {
            using (Usuarios f = altaCajero())
            {
                marcar(f, 22, true);
                Assert.True(f.guardarPermisos());
                // nuevo clears the form, so the next save tries to add a user name that already
                // exists and must be refused.
                f.nuevo();
                Entorno.campo<TextBox>(f, "textBoxUsuario").Text = "cajero";
                Entorno.campo<TextBox>(f, "textBoxNombre").Text = "Otro";
                Assert.False(f.guardarUsuario());
                // cargarUsuario reloads cajero into the form so that borrar acts on that user.
                f.cargarUsuario("cajero");
                Assert.True(f.borrar());
            }
            // Deleting the user also removes their permission rows, and only one user, admin, is
            // left.
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM usuarios_permisos WHERE usuario='cajero'"));
            Assert.Equal("1", Entorno.mysql("SELECT COUNT(*) FROM usuarios"));
        }

        [Fact]
        public void LineasDelTicketGuardadasEncabezanElSiguienteTicket()
        {
            Entorno.comoAdmin();
            using (FormatoTicket f = new FormatoTicket())
            {
                // A new database starts with these two header lines.
                Assert.Equal(new[] { "MI TIENDA", "SUCURSAL MATRIZ" }, Entorno.campo<TextBox>(f, "textBoxEncabezado").Lines);
                // Two empty lines are typed at the end, and the printed ticket below shows they
                // are dropped and the \r\n breaks come out as \n.
                Entorno.campo<TextBox>(f, "textBoxEncabezado").Text = "ABARROTES LUPITA\r\nCALLE 5 No. 10\r\n\r\n";
                Entorno.campo<CheckBox>(f, "checkBoxDescuento").Checked = false;
                Assert.True(f.guardar());
            }
            Assert.False(Principal.IMPRIMIR_DESCUENTO);
            Assert.Equal("0", Entorno.mysql("SELECT descuento_en_ticket FROM parametros"));
            // The title **ESTADO DE CUENTA** is 20 characters long; centred on a 40-character line
            // it gets (40 − 20) / 2 = 10 leading spaces, the same as in the 40-character case of
            // the printer test.
            Assert.StartsWith("ABARROTES LUPITA\nCALLE 5 No. 10\n          **ESTADO DE CUENTA**", imprimirEstadoCuenta());

            // With a 32-character line, a 33-character footer is one character too long, so
            // guardar fails and the stored footer (tipo 2) keeps its default text.
            Principal.NUM_CARACTERES_IMPRESORA = 32;
            using (FormatoTicket f = new FormatoTicket())
            {
                Entorno.campo<TextBox>(f, "textBoxPieContado").Text = new string('X', 33);
                Assert.False(f.guardar());
            }
            Assert.Equal("GRACIAS POR SU PREFERENCIA", Entorno.mysql("SELECT linea FROM ticket WHERE tipo=2"));
        }

        [Fact]
        public void AnchoDeLaImpresoraCambiaElTicketYLaPruebaLlegaAlArchivo()
        {
            Entorno.comoAdmin();
            string archivo = Path.GetTempFileName();
            using (Impresora f = new Impresora())
            {
                // The printer path is a plain file, so the test page and later tickets end up
                // where the test can read them.
                Entorno.campo<TextBox>(f, "textBoxImpresora").Text = archivo;
                Entorno.campo<RadioButton>(f, "radioButton32").Checked = true;
                Assert.True(f.guardar());
                Assert.True(f.imprimirPrueba());
            }
            Assert.Contains("PAGINA DE PRUEBA", File.ReadAllText(archivo));
            // The path is stored per user in admin's usuarios row, while the width is stored in
            // the JSON configuration.
            Assert.Equal(archivo, Entorno.mysql("SELECT impresora_ticket FROM usuarios WHERE usuario='admin'"));
            Assert.Equal(32, new ConfigJsonModelo().getConfig().numCaracteresImpresora);
            // At 32 characters the 20-character title gets (32 − 20) / 2 = 6 spaces on each side.
            Assert.Contains("\n      **ESTADO DE CUENTA**      \n", imprimirEstadoCuenta());

            using (Impresora f = new Impresora())
            {
                Entorno.campo<RadioButton>(f, "radioButton40").Checked = true;
                Assert.True(f.guardar());
                // The width is saved before the path is made invalid, so only the test print
                // fails, and the 40-character setting still applies afterwards.
                Entorno.campo<TextBox>(f, "textBoxImpresora").Text = "/no/existe/impresora";
                Assert.False(f.imprimirPrueba());
            }
            Assert.Equal(40, new ConfigJsonModelo().getConfig().numCaracteresImpresora);
            // At 40 characters the title gets (40 − 20) / 2 = 10 spaces on each side.
            Assert.Contains("\n          **ESTADO DE CUENTA**          \n", imprimirEstadoCuenta());
        }

        [Fact]
        public void VenderSinExistenciaGuardadoLoSigueLaCaja()
        {
            Entorno.comoAdmin();
            // P1 has an existence of 1, so adding 3 is refused while selling without existence is
            // off.
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,precio,existencia,departamento,tipo_producto,tipo_unidad) VALUES ('P1','PAN',10,1,'OTRO',1010101,'H87')");
            // agregarLinea returns a message when it refuses a line and null when it accepts it.
            using (Caja caja = new Caja()) Assert.NotNull(caja.agregarLinea("P1", 3, 0, 0));
            using (ParametrosGenerales f = new ParametrosGenerales())
            {
                Entorno.campo<CheckBox>(f, "checkBoxVentaSinExistencia").Checked = true;
                Entorno.campo<CheckBox>(f, "checkBoxTresDigitos").Checked = true;
                Entorno.campo<NumericUpDown>(f, "numericUpDownUtilidad").Value = 35.5M;
                Assert.True(f.guardar());
            }
            // A new Caja reads the saved setting and accepts 3 of a product whose existence is 1.
            using (Caja caja = new Caja()) Assert.Null(caja.agregarLinea("P1", 3, 0, 0));
            // With three digits on, the shared decimal format string becomes 0.000.
            Assert.Equal("0.000", Principal.FORMATO_STRING_DECIMALES);
            // The 35.5 entered is stored as 35.50, and cambio_en_vales keeps 0 because this test
            // does not touch it.
            Assert.Equal("1\t1\t35.50\t0", Entorno.mysql("SELECT venta_sin_existencia,tres_digitos,porcentaje_utilidad,cambio_en_vales FROM parametros"));
        }

        [Fact]
        public void LosMenusNuevosAbrenParametrosYTienda()
        {
            Entorno.comoAdmin();
            int vistas = 0;
            // A Windows Forms timer ticks on the UI thread; every 200 ms it closes any open Tienda
            // or ParametrosGenerales form and counts it, so a form opened by either click does not
            // stay open.
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                // ToList copies the matching forms first, because closing a form while enumerating
                // OpenForms would change that collection.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is Tienda || f is ParametrosGenerales).ToList())
                {
                    vistas++;
                    f.Close();
                }
            };
            t.Start();
            using (Principal p = new Principal())
            {
                Entorno.campo<ToolStripMenuItem>(p, "pARAMETROSToolStripMenuItem2").PerformClick();
                Entorno.campo<ToolStripMenuItem>(p, "pARAMETROSTIENDAToolStripMenuItem").PerformClick();
            }
            t.Stop();
            // Exactly two forms are closed, one for each menu item.
            Assert.Equal(2, vistas);
        }

        [Fact]
        public void DatosDeLaTiendaSeGuardanYSeLeen()
        {
            Entorno.comoAdmin();
            using (Tienda f = new Tienda())
            {
                Assert.Equal("MI TIENDA", Entorno.campo<TextBox>(f, "textBoxNombre").Text);
                Entorno.campo<TextBox>(f, "textBoxNombre").Text = "";
                // An empty store name is refused.
                Assert.False(f.guardar());
                Entorno.campo<TextBox>(f, "textBoxNombre").Text = "ABARROTES LUPITA";
                Entorno.campo<TextBox>(f, "textBoxDireccion").Text = "Calle 5 No. 10, Centro";
                Entorno.campo<TextBox>(f, "textBoxTelefono").Text = "3312345678";
                // Jalisco is stored as pk_estado 14, as the query below shows, and is read back as
                // the same item.
                Entorno.campo<ComboBox>(f, "comboBoxEstado").SelectedItem = "Jalisco";
                Assert.True(f.guardar());
            }
            Assert.Equal("ABARROTES LUPITA\tCalle 5 No. 10, Centro\t14\t3312345678",
                Entorno.mysql("SELECT nombre,direccion,pk_estado,telefono FROM parametros_tienda"));
            using (Tienda f = new Tienda())
            {
                Assert.Equal("Jalisco", Entorno.campo<ComboBox>(f, "comboBoxEstado").SelectedItem);
                Assert.Equal("3312345678", Entorno.campo<TextBox>(f, "textBoxTelefono").Text);
            }
            // With no row left, guardar inserts a new row, which gets PK_tienda 1.
            Entorno.mysql("DELETE FROM parametros_tienda");
            using (Tienda f = new Tienda())
            {
                Entorno.campo<TextBox>(f, "textBoxNombre").Text = "NUEVA";
                Assert.True(f.guardar());
            }
            Assert.Equal("1\tNUEVA", Entorno.mysql("SELECT PK_tienda,nombre FROM parametros_tienda"));
        }
    }
}
