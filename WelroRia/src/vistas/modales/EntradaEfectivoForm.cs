/*
 * A modal dialog for recording a cash entry. F12 or the Aceptar button checks the typed amount,
 * inserts it through EntradaCajaModelo and closes with OK, or with Cancel if the insert fails. Esc
 * and the close button just close the dialog. F2, or checking the Salida radio button, sets
 * boolCambiarVista and closes with Cancel. The caller can read that flag to tell a request to
 * switch views from a plain cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;
namespace WelroRia.vistas.modales
{
    public class EntradaEfectivoForm : Form
    {
        private IContainer components = null;
        private TextBox textBoxCantidad;
        private Label label1;
        private Button buttonAceptar;
        private Button buttonCerrar;
        private Panel panel1;
        private RadioButton radioButtonEntrada;
        private RadioButton radioButtonSalida;
        Extras clase_extra = new Extras();
        EntradaCajaModelo modelo = new EntradaCajaModelo();
        /// <summary>
        /// Only cambiarVista sets this to true. Check it after a Cancel result.
        /// </summary>
        public bool boolCambiarVista { set; get; }
        public EntradaEfectivoForm()
        {
            InitializeComponent();
        }

        private void buttonCerrar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textBoxCantidad_KeyPress(object sender, KeyPressEventArgs e)
        {
            clase_extra.solo_numeros(sender, e, textBoxCantidad.Text);
        }

        /// <summary>
        /// KeyPreview is true, so these keys are caught even while the text box has focus.
        /// </summary>
        private void EntradaEfectivoForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            else if (e.KeyCode == Keys.F12)
            {
                aplicarEntrada();
            }
            else if (e.KeyCode == Keys.F2)
            {
                cambiarVista();
            }
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            aplicarEntrada();
        }
        private void aplicarEntrada()
        {
            if (textBoxCantidad.Text == "" || textBoxCantidad.Text == ".")
            {
                textBoxCantidad.Focus();
                return;
            }

            double totalEfectivo = Convert.ToDouble(textBoxCantidad.Text);

            // Zero is rejected here. For example, "0.00" converts to 0 and returns without
            // inserting.
            if (totalEfectivo <= 0)
            {
                textBoxCantidad.Focus();
                return;
            }

            // A positive return means the row was inserted. Setting DialogResult closes the modal
            // dialog in both branches.
            if (modelo.insertarEntrada(totalEfectivo, "") > 0)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// This handler runs on any change to Salida's checked state, not only when it becomes
        /// checked.
        /// </summary>
        private void radioButtonSalida_CheckedChanged(object sender, EventArgs e)
        {
            cambiarVista();
        }
        private void cambiarVista()
        {
            this.boolCambiarVista = true;
            this.DialogResult = DialogResult.Cancel;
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
            this.textBoxCantidad = new TextBox();
            this.label1 = new Label();
            this.buttonAceptar = new Button();
            this.buttonCerrar = new Button();
            this.panel1 = new Panel();
            this.radioButtonEntrada = new RadioButton();
            this.radioButtonSalida = new RadioButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxCantidad
            // 
            this.textBoxCantidad.Font = new Font("Microsoft Sans Serif", 27.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCantidad.Location = new Point(24, 117);
            this.textBoxCantidad.Name = "textBoxCantidad";
            this.textBoxCantidad.Size = new Size(204, 49);
            this.textBoxCantidad.TabIndex = 0;
            this.textBoxCantidad.TextAlign = HorizontalAlignment.Center;
            this.textBoxCantidad.KeyPress += new KeyPressEventHandler(this.textBoxCantidad_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(256, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "Escriba la cantidad a Ingresar";
            // 
            // buttonAceptar
            // 
            this.buttonAceptar.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonAceptar.ForeColor = Color.Black;
            this.buttonAceptar.Location = new Point(237, 117);
            this.buttonAceptar.Name = "buttonAceptar";
            this.buttonAceptar.Size = new Size(112, 49);
            this.buttonAceptar.TabIndex = 1;
            this.buttonAceptar.Text = "(F12) Aceptar";
            this.buttonAceptar.UseVisualStyleBackColor = true;
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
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
            this.buttonCerrar.Location = new Point(439, -2);
            this.buttonCerrar.Name = "buttonCerrar";
            this.buttonCerrar.Size = new Size(45, 43);
            this.buttonCerrar.TabIndex = 227;
            this.buttonCerrar.UseVisualStyleBackColor = false;
            this.buttonCerrar.Click += new EventHandler(this.buttonCerrar_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panel1.BackColor = Color.Green;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new Point(0, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(490, 58);
            this.panel1.TabIndex = 228;
            // 
            // radioButtonEntrada
            // 
            this.radioButtonEntrada.AutoSize = true;
            this.radioButtonEntrada.Checked = true;
            this.radioButtonEntrada.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonEntrada.Location = new Point(15, 8);
            this.radioButtonEntrada.Name = "radioButtonEntrada";
            this.radioButtonEntrada.Size = new Size(117, 24);
            this.radioButtonEntrada.TabIndex = 236;
            this.radioButtonEntrada.TabStop = true;
            this.radioButtonEntrada.Text = "(F1) Entrada";
            this.radioButtonEntrada.UseVisualStyleBackColor = true;
            // 
            // radioButtonSalida
            // 
            this.radioButtonSalida.AutoSize = true;
            this.radioButtonSalida.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonSalida.Location = new Point(137, 8);
            this.radioButtonSalida.Name = "radioButtonSalida";
            this.radioButtonSalida.Size = new Size(104, 24);
            this.radioButtonSalida.TabIndex = 235;
            this.radioButtonSalida.Text = "(F2) Salida";
            this.radioButtonSalida.UseVisualStyleBackColor = true;
            this.radioButtonSalida.CheckedChanged += new EventHandler(this.radioButtonSalida_CheckedChanged);
            // 
            // EntradaEfectivoForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(485, 173);
            this.ControlBox = false;
            this.Controls.Add(this.radioButtonEntrada);
            this.Controls.Add(this.radioButtonSalida);
            this.Controls.Add(this.buttonCerrar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonAceptar);
            this.Controls.Add(this.textBoxCantidad);
            this.KeyPreview = true;
            this.Name = "EntradaEfectivoForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Entrada a Caja";
            this.KeyDown += new KeyEventHandler(this.EntradaEfectivoForm_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
