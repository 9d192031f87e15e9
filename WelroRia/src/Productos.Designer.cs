namespace WelroRia
{
    partial class Productos
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Productos));
            this.panel2 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox_descripcion = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.textBox_codigo = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.radioButton_a_granel = new System.Windows.Forms.RadioButton();
            this.radioButton_unidad_pieza = new System.Windows.Forms.RadioButton();
            this.textBox_stock = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBox_departamento = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_modificar = new System.Windows.Forms.Button();
            this.button_guardar = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView_mayoreo = new System.Windows.Forms.DataGridView();
            this.dg_a_partir_de = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dg_precio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBox_precio = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label_capture_primero = new System.Windows.Forms.Label();
            this.radioButton_no_inventario = new System.Windows.Forms.RadioButton();
            this.radioButton_si_inventario = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox_existencia = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_precioCompra = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxGanancia = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.button_excelVentas = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.button_productos = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button_departamentos = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonLimpiarImagen = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dataGridView_Impuesto = new System.Windows.Forms.DataGridView();
            this.buttonDetalleImpuestos = new System.Windows.Forms.Button();
            this.comboBox_unidades = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBox_tipo_producto = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.button_agregar_producto = new System.Windows.Forms.Button();
            this.button_agregar_unidad = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_mayoreo)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Impuesto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.button2);
            this.panel2.Location = new System.Drawing.Point(1, 12);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(990, 70);
            this.panel2.TabIndex = 192;
            // 
            // button2
            // 
            this.button2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button2.ForeColor = System.Drawing.SystemColors.Control;
            this.button2.Image = global::WelroRia.Properties.Resources._1_52;
            this.button2.Location = new System.Drawing.Point(437, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(115, 62);
            this.button2.TabIndex = 211;
            this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // textBox_descripcion
            // 
            this.textBox_descripcion.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_descripcion.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_descripcion.Location = new System.Drawing.Point(152, 217);
            this.textBox_descripcion.Name = "textBox_descripcion";
            this.textBox_descripcion.Size = new System.Drawing.Size(423, 26);
            this.textBox_descripcion.TabIndex = 1;
            this.textBox_descripcion.Click += new System.EventHandler(this.textBox_codigo_Click);
            this.textBox_descripcion.TextChanged += new System.EventHandler(this.textBox_descripcion_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label14.Location = new System.Drawing.Point(23, 225);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(108, 18);
            this.label14.TabIndex = 196;
            this.label14.Text = "(2)DESCRIPCION";
            // 
            // textBox_codigo
            // 
            this.textBox_codigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_codigo.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_codigo.Location = new System.Drawing.Point(25, 154);
            this.textBox_codigo.MaxLength = 200;
            this.textBox_codigo.Name = "textBox_codigo";
            this.textBox_codigo.Size = new System.Drawing.Size(330, 26);
            this.textBox_codigo.TabIndex = 0;
            this.textBox_codigo.Click += new System.EventHandler(this.textBox_codigo_Click);
            this.textBox_codigo.TextChanged += new System.EventHandler(this.textBox_codigo_TextChanged);
            this.textBox_codigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_codigo_KeyDown);
            this.textBox_codigo.Validated += new System.EventHandler(this.textBox_codigo_Validated);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label15.Location = new System.Drawing.Point(23, 133);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(146, 18);
            this.label15.TabIndex = 195;
            this.label15.Text = "(1)CODIGO DE BARRAS";
            // 
            // radioButton_a_granel
            // 
            this.radioButton_a_granel.AutoSize = true;
            this.radioButton_a_granel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_a_granel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.radioButton_a_granel.Location = new System.Drawing.Point(141, 20);
            this.radioButton_a_granel.Name = "radioButton_a_granel";
            this.radioButton_a_granel.Size = new System.Drawing.Size(224, 22);
            this.radioButton_a_granel.TabIndex = 9;
            this.radioButton_a_granel.Text = "(g)A GRANEL (uso de decimales)";
            this.radioButton_a_granel.UseVisualStyleBackColor = true;
            this.radioButton_a_granel.CheckedChanged += new System.EventHandler(this.radioButton_a_granel_CheckedChanged);
            // 
            // radioButton_unidad_pieza
            // 
            this.radioButton_unidad_pieza.AutoSize = true;
            this.radioButton_unidad_pieza.Checked = true;
            this.radioButton_unidad_pieza.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_unidad_pieza.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.radioButton_unidad_pieza.Location = new System.Drawing.Point(12, 16);
            this.radioButton_unidad_pieza.Name = "radioButton_unidad_pieza";
            this.radioButton_unidad_pieza.Size = new System.Drawing.Size(79, 22);
            this.radioButton_unidad_pieza.TabIndex = 8;
            this.radioButton_unidad_pieza.TabStop = true;
            this.radioButton_unidad_pieza.Text = "(p)PIEZA";
            this.radioButton_unidad_pieza.UseVisualStyleBackColor = true;
            this.radioButton_unidad_pieza.CheckedChanged += new System.EventHandler(this.radioButton_unidad_pieza_CheckedChanged);
            // 
            // textBox_stock
            // 
            this.textBox_stock.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_stock.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_stock.Location = new System.Drawing.Point(452, 310);
            this.textBox_stock.MaxLength = 7;
            this.textBox_stock.Name = "textBox_stock";
            this.textBox_stock.Size = new System.Drawing.Size(123, 26);
            this.textBox_stock.TabIndex = 6;
            this.textBox_stock.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_stock.Click += new System.EventHandler(this.textBox_precioCompra_Click);
            this.textBox_stock.TextChanged += new System.EventHandler(this.textBox_stock_TextChanged);
            this.textBox_stock.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_stock_KeyPress);
            this.textBox_stock.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_stock_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label2.Location = new System.Drawing.Point(335, 314);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 18);
            this.label2.TabIndex = 201;
            this.label2.Text = "(7)STOCK MÍNIMO";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label3.Location = new System.Drawing.Point(23, 283);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 18);
            this.label3.TabIndex = 202;
            this.label3.Text = "(3)DEPARTAMENTO";
            // 
            // comboBox_departamento
            // 
            this.comboBox_departamento.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.RecentlyUsedList;
            this.comboBox_departamento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_departamento.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_departamento.FormattingEnabled = true;
            this.comboBox_departamento.Location = new System.Drawing.Point(152, 279);
            this.comboBox_departamento.Name = "comboBox_departamento";
            this.comboBox_departamento.Size = new System.Drawing.Size(233, 27);
            this.comboBox_departamento.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.button_modificar);
            this.panel1.Controls.Add(this.button_guardar);
            this.panel1.Location = new System.Drawing.Point(1, 491);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(992, 75);
            this.panel1.TabIndex = 204;
            // 
            // button_modificar
            // 
            this.button_modificar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_modificar.BackgroundImage = global::WelroRia.Properties.Resources._2modificar11;
            this.button_modificar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_modificar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_modificar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_modificar.ForeColor = System.Drawing.SystemColors.Control;
            this.button_modificar.Location = new System.Drawing.Point(136, 5);
            this.button_modificar.Name = "button_modificar";
            this.button_modificar.Size = new System.Drawing.Size(117, 68);
            this.button_modificar.TabIndex = 15;
            this.button_modificar.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button_modificar.UseVisualStyleBackColor = true;
            this.button_modificar.Click += new System.EventHandler(this.button_modificar_Click);
            // 
            // button_guardar
            // 
            this.button_guardar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_guardar.BackgroundImage = global::WelroRia.Properties.Resources.guardar12;
            this.button_guardar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_guardar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_guardar.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_guardar.ForeColor = System.Drawing.SystemColors.Control;
            this.button_guardar.Location = new System.Drawing.Point(13, 5);
            this.button_guardar.Name = "button_guardar";
            this.button_guardar.Size = new System.Drawing.Size(117, 68);
            this.button_guardar.TabIndex = 14;
            this.button_guardar.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button_guardar.UseVisualStyleBackColor = true;
            this.button_guardar.Click += new System.EventHandler(this.button_guardar_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView_mayoreo);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.groupBox1.Location = new System.Drawing.Point(633, 111);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(322, 240);
            this.groupBox1.TabIndex = 205;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Precios de Mayoreo";
            // 
            // dataGridView_mayoreo
            // 
            this.dataGridView_mayoreo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_mayoreo.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_mayoreo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_mayoreo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dg_a_partir_de,
            this.dg_precio});
            this.dataGridView_mayoreo.GridColor = System.Drawing.Color.White;
            this.dataGridView_mayoreo.Location = new System.Drawing.Point(10, 32);
            this.dataGridView_mayoreo.Name = "dataGridView_mayoreo";
            this.dataGridView_mayoreo.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dataGridView_mayoreo.RowTemplate.Height = 37;
            this.dataGridView_mayoreo.Size = new System.Drawing.Size(302, 198);
            this.dataGridView_mayoreo.TabIndex = 15;
            this.dataGridView_mayoreo.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_mayoreo_CellValidating);
            this.dataGridView_mayoreo.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView_mayoreo_EditingControlShowing);
            // 
            // dg_a_partir_de
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dg_a_partir_de.DefaultCellStyle = dataGridViewCellStyle1;
            this.dg_a_partir_de.HeaderText = "¿A partir de cuantas piezas?";
            this.dg_a_partir_de.MaxInputLength = 20;
            this.dg_a_partir_de.Name = "dg_a_partir_de";
            // 
            // dg_precio
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dg_precio.DefaultCellStyle = dataGridViewCellStyle2;
            this.dg_precio.HeaderText = "Precio por pieza/kilo";
            this.dg_precio.Name = "dg_precio";
            // 
            // textBox_precio
            // 
            this.textBox_precio.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_precio.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_precio.Location = new System.Drawing.Point(152, 379);
            this.textBox_precio.MaxLength = 7;
            this.textBox_precio.Name = "textBox_precio";
            this.textBox_precio.Size = new System.Drawing.Size(123, 26);
            this.textBox_precio.TabIndex = 5;
            this.textBox_precio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_precio.Click += new System.EventHandler(this.textBox_precioCompra_Click);
            this.textBox_precio.TextChanged += new System.EventHandler(this.textBox_precio_TextChanged);
            this.textBox_precio.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_precio_KeyPress);
            this.textBox_precio.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_precio_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label4.Location = new System.Drawing.Point(5, 382);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(151, 18);
            this.label4.TabIndex = 207;
            this.label4.Text = "(6)Venta c/impuestos $";
            // 
            // label_capture_primero
            // 
            this.label_capture_primero.AutoSize = true;
            this.label_capture_primero.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_capture_primero.ForeColor = System.Drawing.Color.Maroon;
            this.label_capture_primero.Location = new System.Drawing.Point(211, 131);
            this.label_capture_primero.Name = "label_capture_primero";
            this.label_capture_primero.Size = new System.Drawing.Size(115, 18);
            this.label_capture_primero.TabIndex = 208;
            this.label_capture_primero.Text = "Capture primero";
            this.label_capture_primero.Visible = false;
            // 
            // radioButton_no_inventario
            // 
            this.radioButton_no_inventario.AutoSize = true;
            this.radioButton_no_inventario.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_no_inventario.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.radioButton_no_inventario.Location = new System.Drawing.Point(52, 19);
            this.radioButton_no_inventario.Name = "radioButton_no_inventario";
            this.radioButton_no_inventario.Size = new System.Drawing.Size(64, 22);
            this.radioButton_no_inventario.TabIndex = 11;
            this.radioButton_no_inventario.Text = "(n)NO";
            this.radioButton_no_inventario.UseVisualStyleBackColor = true;
            // 
            // radioButton_si_inventario
            // 
            this.radioButton_si_inventario.AutoSize = true;
            this.radioButton_si_inventario.Checked = true;
            this.radioButton_si_inventario.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_si_inventario.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.radioButton_si_inventario.Location = new System.Drawing.Point(9, 19);
            this.radioButton_si_inventario.Name = "radioButton_si_inventario";
            this.radioButton_si_inventario.Size = new System.Drawing.Size(53, 22);
            this.radioButton_si_inventario.TabIndex = 10;
            this.radioButton_si_inventario.TabStop = true;
            this.radioButton_si_inventario.Text = "(s)SI";
            this.radioButton_si_inventario.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButton_no_inventario);
            this.groupBox2.Controls.Add(this.radioButton_si_inventario);
            this.groupBox2.Location = new System.Drawing.Point(402, 433);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(149, 47);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "USA INVENTARIO";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButton_a_granel);
            this.groupBox3.Controls.Add(this.radioButton_unidad_pieza);
            this.groupBox3.Location = new System.Drawing.Point(26, 433);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(370, 47);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "SE VENDE POR";
            // 
            // textBox_existencia
            // 
            this.textBox_existencia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_existencia.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_existencia.Location = new System.Drawing.Point(452, 342);
            this.textBox_existencia.MaxLength = 7;
            this.textBox_existencia.Name = "textBox_existencia";
            this.textBox_existencia.Size = new System.Drawing.Size(123, 26);
            this.textBox_existencia.TabIndex = 7;
            this.textBox_existencia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_existencia.Click += new System.EventHandler(this.textBox_precioCompra_Click);
            this.textBox_existencia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_existencia_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(359, 347);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 18);
            this.label1.TabIndex = 210;
            this.label1.Text = "(8)EXISTENCIA";
            // 
            // textBox_precioCompra
            // 
            this.textBox_precioCompra.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBox_precioCompra.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_precioCompra.Location = new System.Drawing.Point(152, 315);
            this.textBox_precioCompra.MaxLength = 7;
            this.textBox_precioCompra.Name = "textBox_precioCompra";
            this.textBox_precioCompra.Size = new System.Drawing.Size(123, 26);
            this.textBox_precioCompra.TabIndex = 3;
            this.textBox_precioCompra.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_precioCompra.Click += new System.EventHandler(this.textBox_precioCompra_Click);
            this.textBox_precioCompra.TextChanged += new System.EventHandler(this.textBox_precioCompra_TextChanged);
            this.textBox_precioCompra.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_precioCompra_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label5.Location = new System.Drawing.Point(73, 319);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 18);
            this.label5.TabIndex = 212;
            this.label5.Text = "(4)Compra $";
            // 
            // textBoxGanancia
            // 
            this.textBoxGanancia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxGanancia.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxGanancia.Location = new System.Drawing.Point(152, 347);
            this.textBoxGanancia.MaxLength = 7;
            this.textBoxGanancia.Name = "textBoxGanancia";
            this.textBoxGanancia.Size = new System.Drawing.Size(84, 26);
            this.textBoxGanancia.TabIndex = 4;
            this.textBoxGanancia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxGanancia.Click += new System.EventHandler(this.textBox_precioCompra_Click);
            this.textBoxGanancia.TextChanged += new System.EventHandler(this.textBoxGanancia_TextChanged);
            this.textBoxGanancia.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxGanancia_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label6.Location = new System.Drawing.Point(65, 350);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(91, 18);
            this.label6.TabIndex = 214;
            this.label6.Text = "(5)Ganancia $";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label7.Location = new System.Drawing.Point(236, 351);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(19, 18);
            this.label7.TabIndex = 215;
            this.label7.Text = "%";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(1)))), ((int)(((byte)(62)))));
            this.panel3.Controls.Add(this.button3);
            this.panel3.Controls.Add(this.button_excelVentas);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.button_productos);
            this.panel3.Controls.Add(this.button1);
            this.panel3.Controls.Add(this.button_departamentos);
            this.panel3.Location = new System.Drawing.Point(1, -1);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(992, 96);
            this.panel3.TabIndex = 216;
            // 
            // button3
            // 
            this.button3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button3.BackgroundImage = global::WelroRia.Properties.Resources._1_76;
            this.button3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(1)))), ((int)(((byte)(62)))));
            this.button3.Location = new System.Drawing.Point(868, 4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(113, 86);
            this.button3.TabIndex = 211;
            this.button3.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button_excelVentas
            // 
            this.button_excelVentas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_excelVentas.BackgroundImage = global::WelroRia.Properties.Resources._2excel1;
            this.button_excelVentas.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_excelVentas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_excelVentas.Font = new System.Drawing.Font("Arial", 9.75F);
            this.button_excelVentas.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(1)))), ((int)(((byte)(62)))));
            this.button_excelVentas.Location = new System.Drawing.Point(787, 14);
            this.button_excelVentas.Name = "button_excelVentas";
            this.button_excelVentas.Size = new System.Drawing.Size(77, 64);
            this.button_excelVentas.TabIndex = 210;
            this.button_excelVentas.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button_excelVentas.UseVisualStyleBackColor = true;
            this.button_excelVentas.Click += new System.EventHandler(this.button_excelVentas_Click);
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = global::WelroRia.Properties.Resources.logoSV3;
            this.panel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel4.Location = new System.Drawing.Point(17, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(355, 89);
            this.panel4.TabIndex = 199;
            // 
            // button_productos
            // 
            this.button_productos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_productos.BackgroundImage = global::WelroRia.Properties.Resources.buscarProducto2;
            this.button_productos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_productos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_productos.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_productos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(1)))), ((int)(((byte)(62)))));
            this.button_productos.Location = new System.Drawing.Point(437, 13);
            this.button_productos.Name = "button_productos";
            this.button_productos.Size = new System.Drawing.Size(113, 68);
            this.button_productos.TabIndex = 194;
            this.button_productos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_productos.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button_productos.UseVisualStyleBackColor = true;
            this.button_productos.Click += new System.EventHandler(this.button_productos_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackgroundImage = global::WelroRia.Properties.Resources._2limpiar1;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(1)))), ((int)(((byte)(62)))));
            this.button1.Location = new System.Drawing.Point(554, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(113, 68);
            this.button1.TabIndex = 193;
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button_departamentos
            // 
            this.button_departamentos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_departamentos.BackgroundImage = global::WelroRia.Properties.Resources._2departamentos1;
            this.button_departamentos.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button_departamentos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_departamentos.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_departamentos.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(1)))), ((int)(((byte)(62)))));
            this.button_departamentos.Location = new System.Drawing.Point(671, 13);
            this.button_departamentos.Name = "button_departamentos";
            this.button_departamentos.Size = new System.Drawing.Size(113, 68);
            this.button_departamentos.TabIndex = 16;
            this.button_departamentos.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button_departamentos.UseVisualStyleBackColor = true;
            this.button_departamentos.Click += new System.EventHandler(this.button_departamentos_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(381, 110);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(42, 13);
            this.label8.TabIndex = 218;
            this.label8.Text = "Imagen";
            // 
            // buttonLimpiarImagen
            // 
            this.buttonLimpiarImagen.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLimpiarImagen.ForeColor = System.Drawing.Color.Black;
            this.buttonLimpiarImagen.Location = new System.Drawing.Point(483, 102);
            this.buttonLimpiarImagen.Name = "buttonLimpiarImagen";
            this.buttonLimpiarImagen.Size = new System.Drawing.Size(90, 23);
            this.buttonLimpiarImagen.TabIndex = 217;
            this.buttonLimpiarImagen.Text = "Quitar Imagen";
            this.buttonLimpiarImagen.UseVisualStyleBackColor = false;
            this.buttonLimpiarImagen.Click += new System.EventHandler(this.buttonLimpiarImagen_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dataGridView_Impuesto);
            this.groupBox4.Location = new System.Drawing.Point(632, 350);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(322, 138);
            this.groupBox4.TabIndex = 219;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "IMPUESTOS";
            // 
            // dataGridView_Impuesto
            // 
            this.dataGridView_Impuesto.AllowUserToAddRows = false;
            this.dataGridView_Impuesto.AllowUserToDeleteRows = false;
            this.dataGridView_Impuesto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView_Impuesto.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Impuesto.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView_Impuesto.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_Impuesto.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_Impuesto.Location = new System.Drawing.Point(11, 28);
            this.dataGridView_Impuesto.MultiSelect = false;
            this.dataGridView_Impuesto.Name = "dataGridView_Impuesto";
            this.dataGridView_Impuesto.RowHeadersVisible = false;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView_Impuesto.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView_Impuesto.RowTemplate.Height = 26;
            this.dataGridView_Impuesto.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Impuesto.Size = new System.Drawing.Size(302, 90);
            this.dataGridView_Impuesto.TabIndex = 216;
            this.dataGridView_Impuesto.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Impuesto_CellContentClick);
            // 
            // buttonDetalleImpuestos
            // 
            this.buttonDetalleImpuestos.Location = new System.Drawing.Point(152, 408);
            this.buttonDetalleImpuestos.Name = "buttonDetalleImpuestos";
            this.buttonDetalleImpuestos.Size = new System.Drawing.Size(123, 23);
            this.buttonDetalleImpuestos.TabIndex = 221;
            this.buttonDetalleImpuestos.Text = "Detalle de Impuestos";
            this.buttonDetalleImpuestos.UseVisualStyleBackColor = true;
            this.buttonDetalleImpuestos.Click += new System.EventHandler(this.buttonDetalleImpuestos_Click);
            // 
            // comboBox_unidades
            // 
            this.comboBox_unidades.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBox_unidades.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_unidades.FormattingEnabled = true;
            this.comboBox_unidades.Location = new System.Drawing.Point(381, 400);
            this.comboBox_unidades.Name = "comboBox_unidades";
            this.comboBox_unidades.Size = new System.Drawing.Size(201, 27);
            this.comboBox_unidades.TabIndex = 224;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label10.Location = new System.Drawing.Point(298, 404);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 18);
            this.label10.TabIndex = 225;
            this.label10.Text = "Tipo Unidad";
            // 
            // comboBox_tipo_producto
            // 
            this.comboBox_tipo_producto.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.comboBox_tipo_producto.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_tipo_producto.FormattingEnabled = true;
            this.comboBox_tipo_producto.Location = new System.Drawing.Point(152, 248);
            this.comboBox_tipo_producto.Name = "comboBox_tipo_producto";
            this.comboBox_tipo_producto.Size = new System.Drawing.Size(430, 27);
            this.comboBox_tipo_producto.TabIndex = 223;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label9.Location = new System.Drawing.Point(21, 252);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(128, 18);
            this.label9.TabIndex = 222;
            this.label9.Text = "TIPO DE PRODUCTO";
            // 
            // button_agregar_producto
            // 
            this.button_agregar_producto.BackgroundImage = global::WelroRia.Properties.Resources._2agregar1;
            this.button_agregar_producto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_agregar_producto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_agregar_producto.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_agregar_producto.ForeColor = System.Drawing.SystemColors.Window;
            this.button_agregar_producto.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_agregar_producto.Location = new System.Drawing.Point(585, 244);
            this.button_agregar_producto.Name = "button_agregar_producto";
            this.button_agregar_producto.Size = new System.Drawing.Size(41, 34);
            this.button_agregar_producto.TabIndex = 226;
            this.button_agregar_producto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_agregar_producto.UseVisualStyleBackColor = true;
            this.button_agregar_producto.Click += new System.EventHandler(this.button_agregar_producto_Click);
            // 
            // button_agregar_unidad
            // 
            this.button_agregar_unidad.BackgroundImage = global::WelroRia.Properties.Resources._2agregar1;
            this.button_agregar_unidad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button_agregar_unidad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_agregar_unidad.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_agregar_unidad.ForeColor = System.Drawing.SystemColors.Window;
            this.button_agregar_unidad.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button_agregar_unidad.Location = new System.Drawing.Point(585, 396);
            this.button_agregar_unidad.Name = "button_agregar_unidad";
            this.button_agregar_unidad.Size = new System.Drawing.Size(41, 34);
            this.button_agregar_unidad.TabIndex = 231;
            this.button_agregar_unidad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_agregar_unidad.UseVisualStyleBackColor = true;
            this.button_agregar_unidad.Click += new System.EventHandler(this.button_agregar_unidad_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Location = new System.Drawing.Point(384, 126);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(191, 89);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 216;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // Productos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ClientSize = new System.Drawing.Size(994, 559);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.button_agregar_producto);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.button_agregar_unidad);
            this.Controls.Add(this.comboBox_tipo_producto);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.buttonDetalleImpuestos);
            this.Controls.Add(this.comboBox_unidades);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.buttonLimpiarImagen);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxGanancia);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox_precioCompra);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox_existencia);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.textBox_precio);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.comboBox_departamento);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_stock);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox_descripcion);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.textBox_codigo);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label_capture_primero);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Productos";
            this.Text = "Productos";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Productos_KeyDown);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_mayoreo)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Impuesto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Button button_departamentos;
        private System.Windows.Forms.TextBox textBox_descripcion;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBox_codigo;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RadioButton radioButton_a_granel;
        private System.Windows.Forms.RadioButton radioButton_unidad_pieza;
        private System.Windows.Forms.TextBox textBox_stock;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBox_departamento;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Button button_modificar;
        public System.Windows.Forms.Button button_guardar;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dataGridView_mayoreo;
        private System.Windows.Forms.TextBox textBox_precio;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_capture_primero;
        private System.Windows.Forms.RadioButton radioButton_no_inventario;
        private System.Windows.Forms.RadioButton radioButton_si_inventario;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_a_partir_de;
        private System.Windows.Forms.DataGridViewTextBoxColumn dg_precio;
        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.Button button_productos;
        private System.Windows.Forms.Button button_excelVentas;
        private System.Windows.Forms.TextBox textBox_existencia;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_precioCompra;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxGanancia;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonLimpiarImagen;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button buttonDetalleImpuestos;
        private System.Windows.Forms.ComboBox comboBox_unidades;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.Button button_agregar_unidad;
        private System.Windows.Forms.ComboBox comboBox_tipo_producto;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.Button button_agregar_producto;
        private System.Windows.Forms.DataGridView dataGridView_Impuesto;
        private System.Windows.Forms.GroupBox groupBox4;
        public System.Windows.Forms.Button button2;
        public System.Windows.Forms.Button button3;
    }
}
