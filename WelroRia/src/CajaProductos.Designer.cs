namespace WelroRia
{
    partial class CajaProductos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CajaProductos));
            this.TextBox_codigo = new System.Windows.Forms.TextBox();
            this.dataGridView_productos = new System.Windows.Forms.DataGridView();
            this.checkBox_busqueda = new System.Windows.Forms.CheckBox();
            this.comboBox_departamento = new System.Windows.Forms.ComboBox();
            this.radioButtonConImagenes = new System.Windows.Forms.RadioButton();
            this.radioButtonSinImagenes = new System.Windows.Forms.RadioButton();
            this.buttonCerrar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_productos)).BeginInit();
            this.SuspendLayout();
            // 
            // TextBox_codigo
            // 
            this.TextBox_codigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBox_codigo.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextBox_codigo.Location = new System.Drawing.Point(13, 41);
            this.TextBox_codigo.Name = "TextBox_codigo";
            this.TextBox_codigo.Size = new System.Drawing.Size(427, 33);
            this.TextBox_codigo.TabIndex = 186;
            this.TextBox_codigo.Click += new System.EventHandler(this.TextBox_codigo_Click);
            this.TextBox_codigo.TextChanged += new System.EventHandler(this.TextBox_codigo_TextChanged);
            this.TextBox_codigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_codigo_KeyDown);
            // 
            // dataGridView_productos
            // 
            this.dataGridView_productos.AllowUserToAddRows = false;
            this.dataGridView_productos.AllowUserToDeleteRows = false;
            this.dataGridView_productos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView_productos.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_productos.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.dataGridView_productos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Gold;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_productos.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_productos.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_productos.Location = new System.Drawing.Point(12, 82);
            this.dataGridView_productos.Name = "dataGridView_productos";
            this.dataGridView_productos.ReadOnly = true;
            this.dataGridView_productos.RowHeadersVisible = false;
            this.dataGridView_productos.RowTemplate.Height = 37;
            this.dataGridView_productos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_productos.Size = new System.Drawing.Size(847, 339);
            this.dataGridView_productos.TabIndex = 187;
            this.dataGridView_productos.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_productos_CellClick);
            this.dataGridView_productos.Enter += new System.EventHandler(this.dataGridView_productos_Enter);
            // 
            // checkBox_busqueda
            // 
            this.checkBox_busqueda.AutoSize = true;
            this.checkBox_busqueda.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_busqueda.Location = new System.Drawing.Point(446, 45);
            this.checkBox_busqueda.Name = "checkBox_busqueda";
            this.checkBox_busqueda.Size = new System.Drawing.Size(224, 27);
            this.checkBox_busqueda.TabIndex = 188;
            this.checkBox_busqueda.Text = "F1 Busqueda Avanzada";
            this.checkBox_busqueda.UseVisualStyleBackColor = true;
            this.checkBox_busqueda.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // comboBox_departamento
            // 
            this.comboBox_departamento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_departamento.Enabled = false;
            this.comboBox_departamento.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox_departamento.FormattingEnabled = true;
            this.comboBox_departamento.Location = new System.Drawing.Point(666, 41);
            this.comboBox_departamento.Name = "comboBox_departamento";
            this.comboBox_departamento.Size = new System.Drawing.Size(193, 33);
            this.comboBox_departamento.TabIndex = 189;
            this.comboBox_departamento.TextChanged += new System.EventHandler(this.comboBox_departamento_TextChanged);
            // 
            // radioButtonConImagenes
            // 
            this.radioButtonConImagenes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonConImagenes.AutoSize = true;
            this.radioButtonConImagenes.Font = new System.Drawing.Font("Verdana", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonConImagenes.Location = new System.Drawing.Point(205, 436);
            this.radioButtonConImagenes.Name = "radioButtonConImagenes";
            this.radioButtonConImagenes.Size = new System.Drawing.Size(170, 24);
            this.radioButtonConImagenes.TabIndex = 191;
            this.radioButtonConImagenes.TabStop = true;
            this.radioButtonConImagenes.Text = "(F9) Modo Touch";
            this.radioButtonConImagenes.UseVisualStyleBackColor = true;
            this.radioButtonConImagenes.CheckedChanged += new System.EventHandler(this.radioButtonConImagenes_CheckedChanged);
            // 
            // radioButtonSinImagenes
            // 
            this.radioButtonSinImagenes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radioButtonSinImagenes.AutoSize = true;
            this.radioButtonSinImagenes.Font = new System.Drawing.Font("Verdana", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSinImagenes.Location = new System.Drawing.Point(13, 436);
            this.radioButtonSinImagenes.Name = "radioButtonSinImagenes";
            this.radioButtonSinImagenes.Size = new System.Drawing.Size(166, 24);
            this.radioButtonSinImagenes.TabIndex = 190;
            this.radioButtonSinImagenes.TabStop = true;
            this.radioButtonSinImagenes.Text = "(F8) Modo Texto";
            this.radioButtonSinImagenes.UseVisualStyleBackColor = true;
            // 
            // buttonCerrar
            // 
            this.buttonCerrar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCerrar.BackColor = System.Drawing.Color.White;
            this.buttonCerrar.BackgroundImage = global::WelroRia.Properties.Resources.cerrar;
            this.buttonCerrar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonCerrar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCerrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCerrar.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCerrar.ForeColor = System.Drawing.Color.White;
            this.buttonCerrar.Location = new System.Drawing.Point(828, -3);
            this.buttonCerrar.Name = "buttonCerrar";
            this.buttonCerrar.Size = new System.Drawing.Size(45, 43);
            this.buttonCerrar.TabIndex = 221;
            this.buttonCerrar.UseVisualStyleBackColor = false;
            this.buttonCerrar.Click += new System.EventHandler(this.buttonCerrar_Click);
            // 
            // CajaProductos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(871, 472);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCerrar);
            this.Controls.Add(this.radioButtonConImagenes);
            this.Controls.Add(this.radioButtonSinImagenes);
            this.Controls.Add(this.comboBox_departamento);
            this.Controls.Add(this.checkBox_busqueda);
            this.Controls.Add(this.dataGridView_productos);
            this.Controls.Add(this.TextBox_codigo);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CajaProductos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Busqueda";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CajaProductos_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_productos)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TextBox_codigo;
        public System.Windows.Forms.DataGridView dataGridView_productos;
        private System.Windows.Forms.CheckBox checkBox_busqueda;
        private System.Windows.Forms.ComboBox comboBox_departamento;
        private System.Windows.Forms.RadioButton radioButtonConImagenes;
        private System.Windows.Forms.RadioButton radioButtonSinImagenes;
        private System.Windows.Forms.Button buttonCerrar;
    }
}
