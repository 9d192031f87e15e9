using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;
using WelroRia.vistas.activacion;

namespace WelroRia
{
    static class Program
    {
        public const string BASE_DATOS = "welroria";
        public const string USUARIO_BD = "welroria";
        public const string PASS_BD = "welroria";
        public const int PUERTO_SERVIDOR_TCP = 8094;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Config config = new ConfigJsonModelo().getConfig();
            // Must be set before comprobarLicencia, which builds Parametros_Modelo from this
            // connection string.
            Principal.string_conector = conector(config.direccion);
            if (!comprobarLicencia())
            {
                return;
            }

            Login login = new Login();
            if (login.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Runs only after a successful login because it reads the user row of
            // Principal.usuario.
            cargarParametros();

            // The server object is constructed on its own thread so the constructor's work stays
            // off the UI thread. IsBackground keeps it from holding the process open once
            // Application.Run returns.
            Thread servidor = new Thread(() => new ServidorTcpModelo(PUERTO_SERVIDOR_TCP));
            servidor.IsBackground = true;
            servidor.Start();

            Principal principal = new Principal();
            principal.setTexUsuarioConectado();
            Application.Run(principal);
        }

        public static string conector(string servidor)
        {
            return "server=" + servidor + ";database=" + BASE_DATOS + ";uid=" + USUARIO_BD + ";pwd=" + PASS_BD
                + ";Allow User Variables=True;Convert Zero Datetime=True;CharSet=utf8mb4";
        }

        /// <summary>
        /// Sin licencia valida, o con su vigencia agotada mas alla de 10 dias de tolerancia, abre
        /// la activacion; el programa sigue solo si despues la hay.
        /// </summary>
        public static bool comprobarLicencia()
        {
            Parametros_Modelo modelo = new Parametros_Modelo(Principal.string_conector);
            int dias = modelo.comprobarDiasRestantes();
            // Ten days of grace past expiry: dias = -10 still passes, -11 opens activation. After
            // activation the same two conditions are checked again, so closing the dialog without
            // registering ends the program.
            if (modelo.comprobarRegistroSistema2() == 0 || dias < -10)
            {
                Paso1Activacion activacion = new Paso1Activacion(true);
                activacion.ShowDialog();
                activacion.Dispose();
                return modelo.comprobarRegistroSistema2() != 0 && modelo.comprobarDiasRestantes() >= -10;
            }
            if (dias < 0)
            {
                // Shows the grace days left, e.g. dias = -3 prints 7.
                MessageBox.Show("La vigencia del producto se ha agotado. \nTolerancia máxima de uso: " + (dias + 10) + " dias", "Atención");
            }
            else if (dias < 20)
            {
                MessageBox.Show("La vigencia del producto está por agotarse. \nDias restantes de uso: " + dias, "Atención");
            }
            return true;
        }

        /// <summary>
        /// Carga en Principal la configuracion del usuario que inicio sesion.
        /// </summary>
        public static void cargarParametros()
        {
            Config config = new ConfigJsonModelo().getConfig();
            Principal.FECHA_LOGUEO = new ParametrosModelo().getFechaServidorMysql();
            // Rows[0] throws if the logged-in user has no row.
            Principal.IMPRESORA_TICKET = new Usuarios_Modelo().consultarDatosUsuario(Principal.usuario).Rows[0]["impresora_ticket"].ToString();
            // Any value other than 32, including a missing one, becomes 40.
            Principal.NUM_CARACTERES_IMPRESORA = config.numCaracteresImpresora == 32 ? 32 : 40;
            Principal.USAR_TECLADO_TOUCH = config.tecladoEnPantalla;
            Principal.BUSQUEDA_CON_IMAGENES = config.busquedaModoTouch;
            Principal.CODIGO_RECARGAS = "REC";

            // Uses the first row of the parameter table and throws if the table is empty.
            DataRow p = new ParametrosModelo().listarTodos().Rows[0];
            // Any nonzero value selects three decimals, whereas the flags below need exactly 1.
            Principal.FORMATO_STRING_DECIMALES = Convert.ToInt32(p["tres_digitos"]) != 0 ? "0.000" : "0.00";
            Principal.VENDER_SIN_INVENTARIO = Convert.ToInt32(p["venta_sin_existencia"]) == 1;
            Principal.IMPRIMIR_DESCUENTO = Convert.ToInt32(p["descuento_en_ticket"]) == 1;
            Principal.NOTIFICACIONES_ACTIVO = Convert.ToInt32(p["ver_notificaciones"]) == 1;
            Principal.AVISOS_ACTIVO = Convert.ToInt32(p["ver_avisos"]) == 1;
            Principal.FACTURACION = Convert.ToInt32(p["facturacion"]) == 1;
            Principal.FACTURACION_IMPRIMIR_PARAMETROS_TICKET = Convert.ToInt32(p["facturacion_imprimir_parametros_ticket"]) == 1;
            Principal.RECARGAS_DISPONIBLES = Convert.ToInt32(p["recargas_disponibles"]) == 1;
            Principal.CAMBIO_EN_VALES = Convert.ToInt32(p["cambio_en_vales"]) == 1;
            Principal.CAMBIO_EN_TARJETA = Convert.ToInt32(p["cambio_en_tarjeta"]) == 1;
            Principal.REDONDEAR_50_CENT = Convert.ToInt32(p["redondear_50_cent"]) == 1;
            Principal.PESAJE_AVANZADO = Convert.ToInt32(p["pesaje_avanzado"]);
        }
    }
}
