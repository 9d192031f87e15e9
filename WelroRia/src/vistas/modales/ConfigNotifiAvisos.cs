/*
 * A settings dialog that loads two on/off flags from the first row of the parameters table into
 * two checkboxes and, on save, writes both back as 0 or 1 in one update. The constructor fills the
 * checkboxes only after InitializeComponent has created them. A successful save sets DialogResult
 * to Yes, which closes the modal dialog and tells the caller it succeeded. A failed save only
 * shows a message and leaves the dialog open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;
namespace WelroRia.vistas.modales
{
    public class ConfigNotifiAvisos : Form
    {
        private IContainer components = null;
        private CheckBox checkBoxNotificaciones;
        private GroupBox groupBox2;
        private Label label1;
        private GroupBox groupBox1;
        private Label label2;
        private CheckBox checkBoxAvisos;
        public Button button_guardar;
        private Button buttonCerrar;
        ParametrosModelo modelo = new ParametrosModelo();
        public ConfigNotifiAvisos()
        {
            InitializeComponent();
            mostrarDatosActuales();
        }
        private void mostrarDatosActuales()
        {
            // This needs at least one row, or Rows[0] throws. Only a stored value of 1 checks a
            // box; any other value leaves it unchecked.
            DataRow fila = modelo.listarTodos().Rows[0];
            if (Convert.ToInt32(fila["ver_notificaciones"]) == 1)
            {
                checkBoxNotificaciones.Checked = true;
            }
            if (Convert.ToInt32(fila["ver_avisos"]) == 1)
            {
                checkBoxAvisos.Checked = true;
            }
        }
        private void buttonCerrar_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void button_guardar_Click(object sender, EventArgs e)
        {
            // Both flags start at 0, so an unchecked box is saved as 0.
            int avisos = 0;
            int notificaciones = 0;
            if (checkBoxNotificaciones.Checked)
            {
                notificaciones = 1;
            }
            if (checkBoxAvisos.Checked)
            {
                avisos = 1;
            }
            // A positive affected-row count is taken as success.
            if (modelo.actualizarPublicAvisos(notificaciones, avisos) > 0)
            {
                MessageBox.Show("Cierre el Sistema para que se vean reflejados los cambios", "Atención");
                DialogResult = DialogResult.Yes;
            }
            else
            {
                MessageBox.Show("No se pudo actualizar", "Atención");
            }
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigNotifiAvisos));
            this.checkBoxNotificaciones = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.label1 = new Label();
            this.groupBox1 = new GroupBox();
            this.label2 = new Label();
            this.checkBoxAvisos = new CheckBox();
            this.button_guardar = new Button();
            this.buttonCerrar = new Button();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxNotificaciones
            // 
            this.checkBoxNotificaciones.AutoSize = true;
            this.checkBoxNotificaciones.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBoxNotificaciones.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxNotificaciones.ForeColor = Color.Navy;
            this.checkBoxNotificaciones.Location = new Point(398, 52);
            this.checkBoxNotificaciones.Name = "checkBoxNotificaciones";
            this.checkBoxNotificaciones.Size = new Size(77, 24);
            this.checkBoxNotificaciones.TabIndex = 0;
            this.checkBoxNotificaciones.Text = "Recibir";
            this.checkBoxNotificaciones.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.checkBoxNotificaciones);
            this.groupBox2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new Point(26, 44);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(485, 126);
            this.groupBox2.TabIndex = 206;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Notificaciones";
            // 
            // label1
            // 
            this.label1.Location = new Point(18, 39);
            this.label1.Name = "label1";
            this.label1.Size = new Size(365, 68);
            this.label1.TabIndex = 1;
            this.label1.Text = "Al activar la casilla recibirá notificaciones de inventarios bajos, actualizaciones del sistema, recomendaciones de uso.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkBoxAvisos);
            this.groupBox1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new Point(26, 181);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(485, 116);
            this.groupBox1.TabIndex = 207;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Avisos";
            // 
            // label2
            // 
            this.label2.Location = new Point(18, 46);
            this.label2.Name = "label2";
            this.label2.Size = new Size(365, 49);
            this.label2.TabIndex = 1;
            this.label2.Text = "Al activar la casilla recibirá avisos de publicidad de grandes ofertas y beneficios para su NEGOCIO";
            // 
            // checkBoxAvisos
            // 
            this.checkBoxAvisos.AutoSize = true;
            this.checkBoxAvisos.CheckAlign = ContentAlignment.MiddleRight;
            this.checkBoxAvisos.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxAvisos.ForeColor = Color.Navy;
            this.checkBoxAvisos.Location = new Point(398, 46);
            this.checkBoxAvisos.Name = "checkBoxAvisos";
            this.checkBoxAvisos.Size = new Size(77, 24);
            this.checkBoxAvisos.TabIndex = 0;
            this.checkBoxAvisos.Text = "Recibir";
            this.checkBoxAvisos.UseVisualStyleBackColor = true;
            // 
            // button_guardar
            // 
            this.button_guardar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.button_guardar.Cursor = Cursors.Arrow;
            this.button_guardar.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.button_guardar.ForeColor = Color.SteelBlue;
            this.button_guardar.Image = ((Image)(resources.GetObject("button_guardar.Image")));
            this.button_guardar.Location = new Point(394, 301);
            this.button_guardar.Name = "button_guardar";
            this.button_guardar.Size = new Size(117, 43);
            this.button_guardar.TabIndex = 208;
            this.button_guardar.Text = "F11 Guardar";
            this.button_guardar.TextImageRelation = TextImageRelation.TextBeforeImage;
            this.button_guardar.UseVisualStyleBackColor = true;
            this.button_guardar.Click += new EventHandler(this.button_guardar_Click);
            // 
            // buttonCerrar
            // 
            this.buttonCerrar.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonCerrar.BackColor = Color.White;
            this.buttonCerrar.BackgroundImage = global::WelroRia.Properties.Resources.cerrar;
            this.buttonCerrar.BackgroundImageLayout = ImageLayout.Zoom;
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            this.buttonCerrar.FlatStyle = FlatStyle.Flat;
            this.buttonCerrar.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonCerrar.ForeColor = Color.White;
            this.buttonCerrar.Location = new Point(490, -3);
            this.buttonCerrar.Name = "buttonCerrar";
            this.buttonCerrar.Size = new Size(45, 43);
            this.buttonCerrar.TabIndex = 209;
            this.buttonCerrar.UseVisualStyleBackColor = false;
            this.buttonCerrar.Click += new EventHandler(this.buttonCerrar_Click);
            // 
            // ConfigNotifiAvisos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(534, 350);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCerrar);
            this.Controls.Add(this.button_guardar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "ConfigNotifiAvisos";
            this.Text = "Configuración";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
