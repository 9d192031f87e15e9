using WelroRia.modelos;
using WelroRia.vistas.activacion;
using WelroRia.vistas.modales;
using WelroRia.vistas.modulos;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WelroRia {
    public partial class Principal : Form {

        /// <summary>
        /// These static fields act as process-wide settings shared with other forms. They keep
        /// these defaults until something assigns them.
        /// </summary>
        public static String usuario = "usuario1234";
        public static bool CAMBIO_EN_VALES = false;
        public static bool CAMBIO_EN_TARJETA = false;
        public static bool IMPRIMIR_DESCUENTO = true;
        public static bool FACTURACION = true;
        public static bool RECARGAS_DISPONIBLES = false;
        public static bool VENDER_SIN_INVENTARIO = true;
        public static bool FACTURACION_IMPRIMIR_PARAMETROS_TICKET;
        public static string IMPRESORA_TICKET = "\\\\192.168.1.50\\epson2";
        public static string CODIGO_RECARGAS;
        public static int NUM_CARACTERES_IMPRESORA;
        public static string string_conector;
        public static int PESAJE_AVANZADO = 0;
        public static System.Diagnostics.Process procesoBascula;
        public static bool BUSQUEDA_CON_IMAGENES = false;

        public static bool USAR_TECLADO_TOUCH = true;
        
        public static DateTime FECHA_LOGUEO;

        public static int TAMANO_X;
        public static int TAMANO_Y;

        /// <summary>
        /// This flag is shared by the polling thread, the blink thread and the notification button
        /// handler. Setting it false is the only thing that ends encenderAlarma.
        /// </summary>
        bool alarmaEncendida = false;

        public static string rutaImagenDepartamento = "img\\departamentos";
        public static string rutaImagenProducto = "img\\productos";

        public static int COUNT_ERROR_ENVIO_FACT = 0;
        public static string FORMATO_STRING_DECIMALES;
        public static bool REDONDEAR_50_CENT = false;

        public static bool AVISOS_ACTIVO = false;
        public static bool NOTIFICACIONES_ACTIVO = false;
        

        private modelos.Usuarios_Modelo MUsuarios = new modelos.Usuarios_Modelo();
        private bool cargandoElementos;
        private NotificacionesModelo modeloNotificaciones = new NotificacionesModelo();
        private ConfigJsonModelo modeloConfig;
        
        public Principal()
        {
            InitializeComponent();

            // The MDI client area is a separate child control created by IsMdiContainer. It does
            // not take the form's BackColor, so it is painted white here.
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl is MdiClient)
                {
                    ctrl.BackColor = Color.White;
                }
            }

            // The primary screen size is read once at construction into static fields that other
            // code can read. A later resolution change is not picked up.
            Screen screen = Screen.PrimaryScreen;
            TAMANO_X = screen.Bounds.Width;
            TAMANO_Y = screen.Bounds.Height;
                        

            // Setting SelectedItem below raises SelectedIndexChanged. While this flag is true,
            // that handler skips saving, so building the form does not write the keyboard setting
            // back to the config file.
            cargandoElementos = true;

            //cargar parametros de configuracion
            toolStripComboBoxTecladoPantall.Items.Add("ACTIVADO");
            toolStripComboBoxTecladoPantall.Items.Add("DESACTIVADO");

            // The values "ACTIVADO" and "DESACTIVADO" must match exactly. The combo is selected by
            // equality here, and the change handler treats any text other than "ACTIVADO" as off.
            if (USAR_TECLADO_TOUCH)
            {
                toolStripComboBoxTecladoPantall.ComboBox.SelectedItem = "ACTIVADO";
            }
            else
            {
                toolStripComboBoxTecladoPantall.ComboBox.SelectedItem = "DESACTIVADO";
            }
            
            cargandoElementos = false;

            // The polling thread starts only if notifications were enabled when this form was
            // built. Enabling them later does not start it here. The thread's IsBackground is
            // never set and its loop never returns, so the process ends through Environment.Exit
            // in Principal_FormClosing.
            if (NOTIFICACIONES_ACTIVO)
            {
                // The button's handle is made here, on the UI thread, so the blink thread can hand it its images.
                IntPtr handle = buttonNotificacion.Handle;
                Thread threadBuscarNotifi = new Thread(buscarNotificaciones);
                threadBuscarNotifi.Start();
            }
            
            
        }

        /// <summary>
        /// Reads the static usuario at call time, so it must be called after that field is set.
        /// </summary>
        public void setTexUsuarioConectado()
        {
            toolStripStatusLabel_usuario.Text = "Usuario conectado: "+usuario;
        }

        /// <summary>
        /// Polls every 20 seconds (20000 ms). A blink thread starts only while alarmaEncendida is
        /// false, so one new-notification period runs one blink loop. Once the notifications window
        /// clears the flag, the next poll that still reports new items starts another blink thread.
        /// </summary>
        private void buscarNotificaciones()
        {
            while (true)
            {
                var buscar = modeloNotificaciones.getExistenNuevas(Principal.usuario);

                if (buscar && !alarmaEncendida)
                {
                    alarmaEncendida = true;
                    Thread ale = new Thread(encenderAlarma);
                    ale.Start();
                }

                Thread.Sleep(20000);
            }
        }


        /// <summary>
        /// Each cycle lasts 1 second (500 ms lit, 500 ms gray). The flag is checked only after the
        /// gray step, so the loop always stops on the gray image. It can keep running up to about a
        /// second after the flag clears.
        /// </summary>
        private void encenderAlarma()
        {
            while (alarmaEncendida)
            {
                buttonNotificacion.BeginInvoke((MethodInvoker)(() => buttonNotificacion.BackgroundImage = WelroRia.Properties.Resources.notificacion70));
                Thread.Sleep(500);
                buttonNotificacion.BeginInvoke((MethodInvoker)(() => buttonNotificacion.BackgroundImage = WelroRia.Properties.Resources.notificacion70gris));
                Thread.Sleep(500);
            }
        }


        // Defines the Productos form we want to use.
        Productos formproduc;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        Productos FormProductos
        {
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (formproduc == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    formproduc = new Productos();
                    
                    formproduc.Disposed += new EventHandler(formproduc_Disposed);
                }
                return formproduc;
            }
        }
        // The close handler.
        void formproduc_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            formproduc = null;
        }

        // Defines the Inventario form we want to use.
        Inventario forminven;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        Inventario FormInventario
        {
            // Unlike the Productos getter, reusing an existing Inventario instance calls
            // abriendoSinInstanciar on it. A brand-new instance does not get that call.
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (forminven == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    forminven = new Inventario();                    
                    forminven.Disposed += new EventHandler(forminven_Disposed);
                }
                else { forminven.abriendoSinInstanciar(); }

                return forminven;
            }
        }
        // The close handler.
        void forminven_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            forminven = null;
        }

        // Defines the caja form we want to use.
        Caja formcaja;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        Caja FormCaja
        {
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (formcaja == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    formcaja = new Caja();
                    formcaja.Disposed += new EventHandler(formcaja_Disposed);
                }
                return formcaja;
            }
        }
        // The close handler.
        void formcaja_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            formcaja = null;
        }

        // Defines the Clientes form we want to use.
        Clientes formclientes;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        Clientes FormClientes
        {
            // Reusing the cached Clientes form calls consultar_clientes again, so the list is
            // re-queried each time the menu reopens it. A brand-new instance does not get that
            // call here.
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (formclientes == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    formclientes = new Clientes();                    
                    formclientes.Disposed += new EventHandler(formclientes_Disposed);
                }else { formclientes.consultar_clientes(); }
                return formclientes;
            }
        }
        // The close handler.
        void formclientes_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            formclientes = null;
        }

        // Defines the Reportes form we want to use.
        Reportes formreportes;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        Reportes FormReportes
        {
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (formreportes == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    formreportes = new Reportes();
                    formreportes.Disposed += new EventHandler(formreportes_Disposed);
                }
                return formreportes;
            }
        }
        // The close handler.
        void formreportes_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            formreportes = null;
        }

        // Defines the Corte form we want to use.
        CorteCaja formcorte;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        CorteCaja FormCorte
        {
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (formcorte == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    formcorte = new CorteCaja();
                    formcorte.Disposed += new EventHandler(formcorte_Disposed);
                }else { formcorte.cargarCorteAbierto(); }
                return formcorte;
            }
        }
        // The close handler.
        void formcorte_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            formcorte = null;
        }

        // Defines the Usuarios form we want to use.
        WelroRia.vistas.Usuarios formUsuarios;
        // Create a property that will initialize our form once and also not allow it be discarded and dispose of itself on close like normal.
        WelroRia.vistas.Usuarios FormUsuarios
        {
            get
            {
                // Here we check to see if our form has already been setup and initialized.
                if (formUsuarios == null)
                {
                    // If not lets create the form and also defines a control for the close event.
                    formUsuarios = new WelroRia.vistas.Usuarios();
                    formUsuarios.Disposed += new EventHandler(formUsuarios_Disposed);
                }
                return formUsuarios;
            }
        }
        // The close handler.
        void formUsuarios_Disposed(object sender, EventArgs e)
        {
            // If the form was closed let set our referance to null so next time we click on it we will re-generate it instead of it just sitting in the background thinking its running.
            formUsuarios = null;
        }

        private void cAJAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Permission codes used in this form: 1 till, 10 products, 14 inventory, 17 clients,
            // 22 reports, 23 users, 25 ticket format, 27 import and database, 28 the other
            // settings screens.
            if (MUsuarios.comprobarPermiso(1, usuario))
            {
            abrir_caja();
            }else { mensajeError(); }
        }


        /// <summary>
        /// Static so other forms can show the same refusal message.
        /// </summary>
        public static void mensajeError()
        {
            MessageBox.Show("Opción no permitida", "Atención");
        }

        /// <summary>
        /// Resets all six top-level items to the strip's black, then greys only the chosen one, so
        /// exactly one item looks selected. Screens opened from AJUSTES pass the AJUSTES item.
        /// </summary>
        private void cambiarColorMenu(ToolStripMenuItem item)
        {

            cAJAToolStripMenuItem.BackColor = pRODUCTOSToolStripMenuItem.BackColor = iNVENTARIOToolStripMenuItem.BackColor = cLIENTESToolStripMenuItem.BackColor =
                    rEPORTESToolStripMenuItem.BackColor = cONFIGURACIONESToolStripMenuItem.BackColor = menuStrip1.BackColor;
            item.BackColor = ColorTranslator.FromHtml("#A0A0A0");

        }
        /// <summary>
        /// Goes through the FormCaja property, so repeated openings show the same till instance
        /// instead of a second one. A new instance is made only after the previous one is disposed.
        /// </summary>
        private void abrir_caja()
        {
            Caja formaCaja = FormCaja;
            formaCaja.MdiParent = this;
            formaCaja.WindowState = FormWindowState.Maximized;
            formaCaja.Show();
            formaCaja.BringToFront();
            cambiarColorMenu(cAJAToolStripMenuItem);
        }

        private void pRODUCTOSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(10, usuario))
            {
            //Tener cuidado ya que previene que el formulario se habra MAS DE UNA VEZ así que al venirse del caja al formulario de productos
            // pones el foco en el form y se abre, pero si vuelve caja tambien y despues tambien vuelves al form de productos no podrias abrir
            //la forma de productos ya que ya se abrio una vez

            Productos formProductos = FormProductos;
            // This line sets it so our new form has everything inside our primary form.
            formProductos.MdiParent = this;
            // This line hides the min | max | close buttons of our new form at the top.|
            formProductos.WindowState = FormWindowState.Maximized;
            // Show for next test show dialogue makes no diff if you turn of always top then no change made.
            formProductos.Show();
            // Bring our new form to the front when initialized.
            formProductos.BringToFront();
                cambiarColorMenu(pRODUCTOSToolStripMenuItem);
            }else { mensajeError(); }
        }

        private void iNVENTARIOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(14, usuario))
            {
                Inventario formInventario = FormInventario;
            // This line sets it so our new form has everything inside our primary form.
            formInventario.MdiParent = this;
            // This line hides the min | max | close buttons of our new form at the top.
            formInventario.WindowState = FormWindowState.Maximized;
            // Show for next test show dialogue makes no diff if you turn of always top then no change made.
            formInventario.Show();
            // Bring our new form to the front when initialized.
            formInventario.BringToFront();
            cambiarColorMenu(iNVENTARIOToolStripMenuItem);
            }
            else { mensajeError(); }
        }
        private void cLIENTESToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(17, usuario))
            {
                Clientes formClientes = FormClientes;
            // This line sets it so our new form has everything inside our primary form.
            formClientes.MdiParent = this;
            // This line hides the min | max | close buttons of our new form at the top.
            formClientes.WindowState = FormWindowState.Maximized;
            // Show for next test show dialogue makes no diff if you turn of always top then no change made.
            formClientes.Show();
            // Bring our new form to the front when initialized.
            formClientes.BringToFront();
            cambiarColorMenu(cLIENTESToolStripMenuItem);
            }
            else { mensajeError(); }
        }
        private void rEPORTESToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(22, usuario))
            {
                Reportes formReportes = FormReportes;
            // This line sets it so our new form has everything inside our primary form.
            formReportes.MdiParent = this;
            // This line hides the min | max | close buttons of our new form at the top.
            formReportes.WindowState = FormWindowState.Maximized;
            // Show for next test show dialogue makes no diff if you turn of always top then no change made.
            formReportes.Show();
            // Bring our new form to the front when initialized.
            formReportes.BringToFront();
            cambiarColorMenu(rEPORTESToolStripMenuItem);
            }else { mensajeError(); }
        }
        private void cORTEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CorteCaja formCorte = FormCorte;
            // This line sets it so our new form has everything inside our primary form.
            formCorte.MdiParent = this;
            // This line hides the min | max | close buttons of our new form at the top.
            formCorte.WindowState = FormWindowState.Maximized;
            // Show for next test show dialogue makes no diff if you turn of always top then no change made.
            formCorte.Show();
            // Bring our new form to the front when initialized.
            formCorte.BringToFront();
        }

        private void uSUARIOSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(23, usuario))
            {
                WelroRia.vistas.Usuarios formUsuarios = FormUsuarios;
                // This line sets it so our new form has everything inside our primary form.
                formUsuarios.MdiParent = this;
                // This line hides the min | max | close buttons of our new form at the top.
                formUsuarios.WindowState = FormWindowState.Maximized;
                // Show for next test show dialogue makes no diff if you turn of always top then no change made.
                formUsuarios.Show();
                // Bring our new form to the front when initialized.
                formUsuarios.BringToFront();
                cambiarColorMenu(cONFIGURACIONESToolStripMenuItem);
            }else { mensajeError(); }
        }

        /// <summary>
        /// Answering No cancels the close and nothing is shut down. Answering Yes stops the TCP
        /// server and the scale process, each in its own try, so a failure in one still lets the
        /// other run and the exit proceed.
        /// </summary>
        private void Principal_FormClosing(object sender, FormClosingEventArgs e)
        {
            
            DialogResult dialogResult = MessageBox.Show("¿Está seguro de cerrar el sistema?", "Salir", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.No)
            {
                
                e.Cancel = true;
            }
            else
            {
                try
                {
                    ServidorTcpModelo._server.Stop();
                }
                catch (Exception)
                {
                }

                try
                {
                    // procesoBascula is a static that stays null until something assigns it. When
                    // no scale process was started, the resulting exception is caught and ignored.
                    procesoBascula.CloseMainWindow();
                    procesoBascula.Close();
                }
                catch (Exception)
                {
                }

                // Exits the whole process, not just this form. This also ends the notification
                // polling loop, which has no other way out.
                Environment.Exit(0);
            }
        }

        private void pARAMETROSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(MUsuarios.comprobarPermiso(25, usuario)){
                var formt = new vistas.FormatoTicket();
                formt.ShowDialog();
                // A form shown with ShowDialog is hidden, not disposed, when it closes, so it is
                // disposed explicitly here. The other modal screens follow the same pattern.
                formt.Dispose();
            }else { mensajeError(); }
        }

        /// <summary>
        /// Permission 1 also decides whether the till opens by itself on start. Without permission
        /// 28, the AJUSTES menu is made unavailable, which hides it and all its submenu items.
        /// </summary>
        private void Principal_Load(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(1, usuario))
            {
                abrir_caja();
            }

            if (MUsuarios.comprobarPermiso(28, usuario))
            {
                cONFIGURACIONESToolStripMenuItem.Available = true;
            }else { cONFIGURACIONESToolStripMenuItem.Available = false; }

        }

        /// <summary>
        /// The form has no border, so there are no title-bar buttons. This button goes through
        /// Close so the confirmation in Principal_FormClosing still applies.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void bASCULASToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vistas.Basculas basc = new vistas.Basculas();
            basc.ShowDialog();
            basc.Dispose();

        }

        private void iMPRESORAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vistas.Impresora impr = new vistas.Impresora();
            impr.ShowDialog();
            impr.Dispose();
        }

        private void iMPORTARPRODUCTOSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(27, usuario))
            {
                vistas.ImportarProductos impt = new vistas.ImportarProductos();
                impt.ShowDialog();
                impt.Dispose();
            }else { mensajeError(); }
        }

        private void pARAMETROSToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(28, usuario))
            {
                var formpg = new vistas.ParametrosGenerales();
                formpg.ShowDialog();
                formpg.Dispose();
            }else { mensajeError(); }
            
        }

        private void rESPALDODEDATOSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(27, usuario))
            {
                vistas.BaseDeDatos frmbase = new vistas.BaseDeDatos();
                frmbase.ShowDialog();
                frmbase.Dispose();
            }else { mensajeError(); }
            
        }

        private void eTIQUETADEBASCULAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(28, usuario))
            {
                var avisos = new vistas.EtiquetaBascula();
                avisos.ShowDialog();
                avisos.Dispose();
            }else { mensajeError(); }
        }

        private void rECARGASELECTRÓNICASToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(28, usuario))
            {
                var recargasFrm = new RecargasParametrosForm();
                recargasFrm.ShowDialog();
                recargasFrm.Dispose();
                if (formcaja != null) formcaja.actualizarBotonRecargas();
            }else { mensajeError(); }
        }

        private void aCTIVARLICENCIAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Paso1Activacion aCdlg = new Paso1Activacion(false);
            aCdlg.ShowDialog();
        }

        /// <summary>
        /// Runs only after construction, when the user changes the choice. It updates the static
        /// USAR_TECLADO_TOUCH, then writes tecladoEnPantalla into the config object from a new
        /// ConfigJsonModelo and saves it through update.
        /// </summary>
        private void toolStripComboBoxTecladoPantall_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cargandoElementos)
            {
                modeloConfig = new ConfigJsonModelo();
                var jsonConfig = modeloConfig.jsonObject;

                if (toolStripComboBoxTecladoPantall.Text == "ACTIVADO")
                {
                    USAR_TECLADO_TOUCH = true;
                }
                else
                {
                    USAR_TECLADO_TOUCH = false;
                }

                jsonConfig.config.tecladoEnPantalla = USAR_TECLADO_TOUCH;
                modeloConfig.update(jsonConfig);
                
            }
        }

        private void entradaACajaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EntradaEfectivoForm enTrFrm = new EntradaEfectivoForm();
            enTrFrm.ShowDialog();
            enTrFrm.Dispose();
            if (enTrFrm.boolCambiarVista) salidaDeDineroToolStripMenuItem_Click(sender, e);
        }

        private void salidaDeDineroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SalidaEfectivoForm salFrm = new SalidaEfectivoForm();
            salFrm.ShowDialog();
            salFrm.Dispose();
            if (salFrm.boolCambiarVista) entradaACajaToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Opening the notifications window clears the alarm flag first, which ends the blink loop.
        /// If notifications are off, only a message is shown and the flag is left as it is.
        /// </summary>
        private void buttonNotificacion_Click(object sender, EventArgs e)
        {
            if (NOTIFICACIONES_ACTIVO)
            {
                alarmaEncendida = false;
                NotificacionesFrm notFrm = new NotificacionesFrm();
                notFrm.ShowDialog();
                notFrm.Dispose();
            }else
            {
                MessageBox.Show("Las notificaciones están desactivadas, activelas en el módulo parametros.", "Atención");
            }
            
        }

        private void nOTIFICACIONESYAVISOSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigNotifiAvisos avisos = new ConfigNotifiAvisos();
            avisos.ShowDialog();
            avisos.Dispose();
        }

        private void pARAMETROSToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            vistas.ParametrosGenerales param = new vistas.ParametrosGenerales();
            param.ShowDialog();
            param.Dispose();
        }

        private void pARAMETROSTIENDAToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tienda tienda = new Tienda();
            tienda.ShowDialog();
            tienda.Dispose();
        }

        private void fACTURARToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(28, usuario)){
                Facturar frmFact = new Facturar();
                frmFact.ShowDialog();
                frmFact.Dispose();
            }else { Principal.mensajeError(); }
        }

        private void iMPUESTOSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MUsuarios.comprobarPermiso(28, usuario))
            {
                CapturaImpuestos frmCapImpuestos = new CapturaImpuestos();
                frmCapImpuestos.ShowDialog();
                frmCapImpuestos.Dispose();
            }
            else { Principal.mensajeError(); }
        }
    }
}
