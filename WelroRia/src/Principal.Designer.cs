using WelroRia.vistas;
namespace WelroRia {
    partial class Principal {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben eliminar; false en caso contrario, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Código generado por el Diseñador de Windows Forms
        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Principal));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.cAJAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pRODUCTOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iNVENTARIOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cLIENTESToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rEPORTESToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cORTEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eFECTIVOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.entradaACajaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.salidaDeDineroToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cONFIGURACIONESToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uSUARIOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pARAMETROSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bASCULASToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iMPRESORAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iMPORTARPRODUCTOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pARAMETROSToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pARAMETROSToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.pARAMETROSTIENDAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rESPALDODEDATOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eTIQUETADEBASCULAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rECARGASELECTRÓNICASToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fACTURARToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iMPUESTOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aCTIVARLICENCIAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tecladoEnPantallaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxTecladoPantall = new System.Windows.Forms.ToolStripComboBox();
            this.nOTIFICACIONESYAVISOSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_usuario = new System.Windows.Forms.ToolStripStatusLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.buttonNotificacion = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Black;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cAJAToolStripMenuItem,
            this.pRODUCTOSToolStripMenuItem,
            this.iNVENTARIOToolStripMenuItem,
            this.cLIENTESToolStripMenuItem,
            this.rEPORTESToolStripMenuItem,
            this.cORTEToolStripMenuItem,
            this.eFECTIVOToolStripMenuItem,
            this.cONFIGURACIONESToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(916, 36);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // cAJAToolStripMenuItem
            // 
            this.cAJAToolStripMenuItem.AutoSize = false;
            this.cAJAToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cAJAToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.cAJAToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cAJAToolStripMenuItem.Name = "cAJAToolStripMenuItem";
            this.cAJAToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.cAJAToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Alt)));
            this.cAJAToolStripMenuItem.Size = new System.Drawing.Size(57, 32);
            this.cAJAToolStripMenuItem.Text = "&CAJA";
            this.cAJAToolStripMenuItem.Click += new System.EventHandler(this.cAJAToolStripMenuItem_Click);
            // 
            // pRODUCTOSToolStripMenuItem
            // 
            this.pRODUCTOSToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pRODUCTOSToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.pRODUCTOSToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pRODUCTOSToolStripMenuItem.Name = "pRODUCTOSToolStripMenuItem";
            this.pRODUCTOSToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Alt)));
            this.pRODUCTOSToolStripMenuItem.Size = new System.Drawing.Size(156, 32);
            this.pRODUCTOSToolStripMenuItem.Text = "ALTA &PRODUCTOS";
            this.pRODUCTOSToolStripMenuItem.Click += new System.EventHandler(this.pRODUCTOSToolStripMenuItem_Click);
            // 
            // iNVENTARIOToolStripMenuItem
            // 
            this.iNVENTARIOToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iNVENTARIOToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.iNVENTARIOToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.iNVENTARIOToolStripMenuItem.Name = "iNVENTARIOToolStripMenuItem";
            this.iNVENTARIOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Alt)));
            this.iNVENTARIOToolStripMenuItem.Size = new System.Drawing.Size(108, 32);
            this.iNVENTARIOToolStripMenuItem.Text = "&INVENTARIO";
            this.iNVENTARIOToolStripMenuItem.Click += new System.EventHandler(this.iNVENTARIOToolStripMenuItem_Click);
            // 
            // cLIENTESToolStripMenuItem
            // 
            this.cLIENTESToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLIENTESToolStripMenuItem.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.cLIENTESToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cLIENTESToolStripMenuItem.Name = "cLIENTESToolStripMenuItem";
            this.cLIENTESToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Alt)));
            this.cLIENTESToolStripMenuItem.Size = new System.Drawing.Size(92, 32);
            this.cLIENTESToolStripMenuItem.Text = "C&LIENTES";
            this.cLIENTESToolStripMenuItem.Click += new System.EventHandler(this.cLIENTESToolStripMenuItem_Click);
            // 
            // rEPORTESToolStripMenuItem
            // 
            this.rEPORTESToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rEPORTESToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.rEPORTESToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rEPORTESToolStripMenuItem.Name = "rEPORTESToolStripMenuItem";
            this.rEPORTESToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Alt)));
            this.rEPORTESToolStripMenuItem.Size = new System.Drawing.Size(103, 32);
            this.rEPORTESToolStripMenuItem.Text = "&REPORTES";
            this.rEPORTESToolStripMenuItem.Click += new System.EventHandler(this.rEPORTESToolStripMenuItem_Click);
            // 
            // cORTEToolStripMenuItem
            // 
            this.cORTEToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cORTEToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.cORTEToolStripMenuItem.Name = "cORTEToolStripMenuItem";
            this.cORTEToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Alt)));
            this.cORTEToolStripMenuItem.Size = new System.Drawing.Size(75, 32);
            this.cORTEToolStripMenuItem.Text = "COR&TE";
            this.cORTEToolStripMenuItem.Click += new System.EventHandler(this.cORTEToolStripMenuItem_Click);
            // 
            // eFECTIVOToolStripMenuItem
            // 
            this.eFECTIVOToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.entradaACajaToolStripMenuItem,
            this.salidaDeDineroToolStripMenuItem});
            this.eFECTIVOToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.eFECTIVOToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.eFECTIVOToolStripMenuItem.Name = "eFECTIVOToolStripMenuItem";
            this.eFECTIVOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
            this.eFECTIVOToolStripMenuItem.Size = new System.Drawing.Size(95, 32);
            this.eFECTIVOToolStripMenuItem.Text = "&EFECTIVO";
            // 
            // entradaACajaToolStripMenuItem
            // 
            this.entradaACajaToolStripMenuItem.Name = "entradaACajaToolStripMenuItem";
            this.entradaACajaToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.entradaACajaToolStripMenuItem.Text = "ENTRADA A CAJA";
            this.entradaACajaToolStripMenuItem.Click += new System.EventHandler(this.entradaACajaToolStripMenuItem_Click);
            // 
            // salidaDeDineroToolStripMenuItem
            // 
            this.salidaDeDineroToolStripMenuItem.Name = "salidaDeDineroToolStripMenuItem";
            this.salidaDeDineroToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.salidaDeDineroToolStripMenuItem.Text = "SALIDA DE DINERO";
            this.salidaDeDineroToolStripMenuItem.Click += new System.EventHandler(this.salidaDeDineroToolStripMenuItem_Click);
            // 
            // cONFIGURACIONESToolStripMenuItem
            // 
            this.cONFIGURACIONESToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uSUARIOSToolStripMenuItem,
            this.pARAMETROSToolStripMenuItem,
            this.bASCULASToolStripMenuItem,
            this.iMPRESORAToolStripMenuItem,
            this.iMPORTARPRODUCTOSToolStripMenuItem,
            this.pARAMETROSToolStripMenuItem1,
            this.pARAMETROSToolStripMenuItem2,
            this.pARAMETROSTIENDAToolStripMenuItem,
            this.rESPALDODEDATOSToolStripMenuItem,
            this.eTIQUETADEBASCULAToolStripMenuItem,
            this.rECARGASELECTRÓNICASToolStripMenuItem,
            this.fACTURARToolStripMenuItem,
            this.iMPUESTOSToolStripMenuItem,
            this.aCTIVARLICENCIAToolStripMenuItem,
            this.tecladoEnPantallaToolStripMenuItem,
            this.nOTIFICACIONESYAVISOSToolStripMenuItem});
            this.cONFIGURACIONESToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cONFIGURACIONESToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.cONFIGURACIONESToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cONFIGURACIONESToolStripMenuItem.Name = "cONFIGURACIONESToolStripMenuItem";
            this.cONFIGURACIONESToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Alt)));
            this.cONFIGURACIONESToolStripMenuItem.Size = new System.Drawing.Size(87, 32);
            this.cONFIGURACIONESToolStripMenuItem.Text = "&AJUSTES";
            // 
            // uSUARIOSToolStripMenuItem
            // 
            this.uSUARIOSToolStripMenuItem.Name = "uSUARIOSToolStripMenuItem";
            this.uSUARIOSToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.uSUARIOSToolStripMenuItem.Text = "USUARIOS";
            this.uSUARIOSToolStripMenuItem.Click += new System.EventHandler(this.uSUARIOSToolStripMenuItem_Click);
            // 
            // pARAMETROSToolStripMenuItem
            // 
            this.pARAMETROSToolStripMenuItem.Name = "pARAMETROSToolStripMenuItem";
            this.pARAMETROSToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.pARAMETROSToolStripMenuItem.Text = "FORMATO DEL TICKET";
            this.pARAMETROSToolStripMenuItem.Click += new System.EventHandler(this.pARAMETROSToolStripMenuItem_Click);
            // 
            // bASCULASToolStripMenuItem
            // 
            this.bASCULASToolStripMenuItem.Name = "bASCULASToolStripMenuItem";
            this.bASCULASToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.bASCULASToolStripMenuItem.Text = "BASCULAS";
            this.bASCULASToolStripMenuItem.Click += new System.EventHandler(this.bASCULASToolStripMenuItem_Click);
            // 
            // iMPRESORAToolStripMenuItem
            // 
            this.iMPRESORAToolStripMenuItem.Name = "iMPRESORAToolStripMenuItem";
            this.iMPRESORAToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.iMPRESORAToolStripMenuItem.Text = "IMPRESORA";
            this.iMPRESORAToolStripMenuItem.Click += new System.EventHandler(this.iMPRESORAToolStripMenuItem_Click);
            // 
            // iMPORTARPRODUCTOSToolStripMenuItem
            // 
            this.iMPORTARPRODUCTOSToolStripMenuItem.Name = "iMPORTARPRODUCTOSToolStripMenuItem";
            this.iMPORTARPRODUCTOSToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.iMPORTARPRODUCTOSToolStripMenuItem.Text = "IMPORTAR PRODUCTOS";
            this.iMPORTARPRODUCTOSToolStripMenuItem.Visible = false;
            this.iMPORTARPRODUCTOSToolStripMenuItem.Click += new System.EventHandler(this.iMPORTARPRODUCTOSToolStripMenuItem_Click);
            // 
            // pARAMETROSToolStripMenuItem1
            // 
            this.pARAMETROSToolStripMenuItem1.Name = "pARAMETROSToolStripMenuItem1";
            this.pARAMETROSToolStripMenuItem1.Size = new System.Drawing.Size(278, 22);
            this.pARAMETROSToolStripMenuItem1.Text = "VENTAS";
            this.pARAMETROSToolStripMenuItem1.Click += new System.EventHandler(this.pARAMETROSToolStripMenuItem1_Click);
            // 
            // pARAMETROSToolStripMenuItem2
            // 
            this.pARAMETROSToolStripMenuItem2.Name = "pARAMETROSToolStripMenuItem2";
            this.pARAMETROSToolStripMenuItem2.Size = new System.Drawing.Size(278, 22);
            this.pARAMETROSToolStripMenuItem2.Text = "PARAMETROS GENERALES";
            this.pARAMETROSToolStripMenuItem2.Click += new System.EventHandler(this.pARAMETROSToolStripMenuItem2_Click);
            // 
            // pARAMETROSTIENDAToolStripMenuItem
            // 
            this.pARAMETROSTIENDAToolStripMenuItem.Name = "pARAMETROSTIENDAToolStripMenuItem";
            this.pARAMETROSTIENDAToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.pARAMETROSTIENDAToolStripMenuItem.Text = "PARAMETROS TIENDA";
            this.pARAMETROSTIENDAToolStripMenuItem.Click += new System.EventHandler(this.pARAMETROSTIENDAToolStripMenuItem_Click);
            // 
            // rESPALDODEDATOSToolStripMenuItem
            // 
            this.rESPALDODEDATOSToolStripMenuItem.Name = "rESPALDODEDATOSToolStripMenuItem";
            this.rESPALDODEDATOSToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.rESPALDODEDATOSToolStripMenuItem.Text = "BASE DE DATOS";
            this.rESPALDODEDATOSToolStripMenuItem.Click += new System.EventHandler(this.rESPALDODEDATOSToolStripMenuItem_Click);
            // 
            // eTIQUETADEBASCULAToolStripMenuItem
            // 
            this.eTIQUETADEBASCULAToolStripMenuItem.Name = "eTIQUETADEBASCULAToolStripMenuItem";
            this.eTIQUETADEBASCULAToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.eTIQUETADEBASCULAToolStripMenuItem.Text = "ETIQUETA DE BASCULA";
            this.eTIQUETADEBASCULAToolStripMenuItem.Click += new System.EventHandler(this.eTIQUETADEBASCULAToolStripMenuItem_Click);
            // 
            // rECARGASELECTRÓNICASToolStripMenuItem
            // 
            this.rECARGASELECTRÓNICASToolStripMenuItem.Name = "rECARGASELECTRÓNICASToolStripMenuItem";
            this.rECARGASELECTRÓNICASToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.rECARGASELECTRÓNICASToolStripMenuItem.Text = "RECARGAS ELECTRÓNICAS";
            this.rECARGASELECTRÓNICASToolStripMenuItem.Click += new System.EventHandler(this.rECARGASELECTRÓNICASToolStripMenuItem_Click);
            // 
            // fACTURARToolStripMenuItem
            // 
            this.fACTURARToolStripMenuItem.Name = "fACTURARToolStripMenuItem";
            this.fACTURARToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.fACTURARToolStripMenuItem.Text = "FACTURACIÓN";
            this.fACTURARToolStripMenuItem.Click += new System.EventHandler(this.fACTURARToolStripMenuItem_Click);
            // 
            // iMPUESTOSToolStripMenuItem
            // 
            this.iMPUESTOSToolStripMenuItem.Name = "iMPUESTOSToolStripMenuItem";
            this.iMPUESTOSToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.iMPUESTOSToolStripMenuItem.Text = "IMPUESTOS";
            this.iMPUESTOSToolStripMenuItem.Click += new System.EventHandler(this.iMPUESTOSToolStripMenuItem_Click);
            // 
            // aCTIVARLICENCIAToolStripMenuItem
            // 
            this.aCTIVARLICENCIAToolStripMenuItem.Name = "aCTIVARLICENCIAToolStripMenuItem";
            this.aCTIVARLICENCIAToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.aCTIVARLICENCIAToolStripMenuItem.Text = "ACTIVAR LICENCIA";
            this.aCTIVARLICENCIAToolStripMenuItem.Click += new System.EventHandler(this.aCTIVARLICENCIAToolStripMenuItem_Click);
            // 
            // tecladoEnPantallaToolStripMenuItem
            // 
            this.tecladoEnPantallaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxTecladoPantall});
            this.tecladoEnPantallaToolStripMenuItem.Name = "tecladoEnPantallaToolStripMenuItem";
            this.tecladoEnPantallaToolStripMenuItem.Size = new System.Drawing.Size(278, 22);
            this.tecladoEnPantallaToolStripMenuItem.Text = "TECLADO EN PANTALLA";
            // 
            // toolStripComboBoxTecladoPantall
            // 
            this.toolStripComboBoxTecladoPantall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxTecladoPantall.Name = "toolStripComboBoxTecladoPantall";
            this.toolStripComboBoxTecladoPantall.Size = new System.Drawing.Size(121, 23);
            this.toolStripComboBoxTecladoPantall.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxTecladoPantall_SelectedIndexChanged);
            // 
            // nOTIFICACIONESYAVISOSToolStripMenuItem
            // 
            this.nOTIFICACIONESYAVISOSToolStripMenuItem.Name = "nOTIFICACIONESYAVISOSToolStripMenuItem";
            this.nOTIFICACIONESYAVISOSToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this.nOTIFICACIONESYAVISOSToolStripMenuItem.Text = "NOTIFICACIONES Y AVISOS";
            this.nOTIFICACIONESYAVISOSToolStripMenuItem.Click += new System.EventHandler(this.nOTIFICACIONESYAVISOSToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.Color.White;
            this.statusStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_usuario});
            this.statusStrip1.Location = new System.Drawing.Point(0, 493);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(916, 25);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel_usuario
            // 
            this.toolStripStatusLabel_usuario.BackColor = System.Drawing.Color.White;
            this.toolStripStatusLabel_usuario.ForeColor = System.Drawing.Color.Black;
            this.toolStripStatusLabel_usuario.Name = "toolStripStatusLabel_usuario";
            this.toolStripStatusLabel_usuario.Size = new System.Drawing.Size(64, 20);
            this.toolStripStatusLabel_usuario.Text = "Usuario";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Black;
            this.flowLayoutPanel1.Controls.Add(this.button1);
            this.flowLayoutPanel1.Controls.Add(this.button2);
            this.flowLayoutPanel1.Controls.Add(this.buttonNotificacion);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.ForeColor = System.Drawing.Color.Black;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(787, -3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(136, 39);
            this.flowLayoutPanel1.TabIndex = 5;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Black;
            this.button1.BackgroundImage = global::WelroRia.Properties.Resources.close;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new System.Drawing.Point(94, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(39, 27);
            this.button1.TabIndex = 0;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.Black;
            this.button2.BackgroundImage = global::WelroRia.Properties.Resources.minimize;
            this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button2.Location = new System.Drawing.Point(43, 3);
            this.button2.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(39, 27);
            this.button2.TabIndex = 1;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonNotificacion
            // 
            this.buttonNotificacion.BackColor = System.Drawing.Color.Black;
            this.buttonNotificacion.BackgroundImage = WelroRia.Properties.Resources.notificacion70gris;
            this.buttonNotificacion.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonNotificacion.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.buttonNotificacion.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNotificacion.Location = new System.Drawing.Point(41, 3);
            this.buttonNotificacion.Name = "buttonNotificacion";
            this.buttonNotificacion.Size = new System.Drawing.Size(26, 23);
            this.buttonNotificacion.TabIndex = 2;
            this.buttonNotificacion.UseVisualStyleBackColor = false;
            this.buttonNotificacion.Click += new System.EventHandler(this.buttonNotificacion_Click);
            // 
            // Principal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(916, 518);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Principal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WelroRia";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Principal_FormClosing);
            this.Load += new System.EventHandler(this.Principal_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cAJAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pRODUCTOSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iNVENTARIOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cLIENTESToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rEPORTESToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cORTEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eFECTIVOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem entradaACajaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem salidaDeDineroToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cONFIGURACIONESToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uSUARIOSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pARAMETROSToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_usuario;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolStripMenuItem bASCULASToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iMPRESORAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iMPORTARPRODUCTOSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pARAMETROSToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pARAMETROSToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem pARAMETROSTIENDAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rESPALDODEDATOSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eTIQUETADEBASCULAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rECARGASELECTRÓNICASToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aCTIVARLICENCIAToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tecladoEnPantallaToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTecladoPantall;
        private System.Windows.Forms.Button buttonNotificacion;
        private System.Windows.Forms.ToolStripMenuItem nOTIFICACIONESYAVISOSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fACTURARToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem iMPUESTOSToolStripMenuItem;
    }
}
