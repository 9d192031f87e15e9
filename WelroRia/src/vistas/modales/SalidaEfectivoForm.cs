/*
 * Asks for an amount of cash to take out of the drawer and records it through SalidaCajaModelo,
 * closing with OK when the model reports success. The form ends with Cancel in three ways: X or
 * Esc, an insert that does not succeed, or a switch of view through F1 or the Entrada radio
 * button. Only the switch sets boolCambiarVista, which lets the caller tell them apart. F12 and
 * the Aceptar button both run aplicarSalida.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;
namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Cash taken out of the drawer: the twin of EntradaEfectivoForm, with the same keys
    /// (Esc closes, F12 accepts, F1 or the radio button switch to the cash-in view).
    /// </summary>
    public class SalidaEfectivoForm : Form
    {
        private TextBox textBoxCantidad;
        private Button buttonAceptar;
        private Button buttonCerrar;
        private RadioButton radioButtonEntrada;
        private RadioButton radioButtonSalida;
        Extras clase_extra = new Extras();
        SalidaCajaModelo modelo = new SalidaCajaModelo();
        /// <summary>
        /// Set only by cambiarVista, so after a Cancel result the caller can tell a switch to the
        /// cash-in view from a plain close.
        /// </summary>
        public bool boolCambiarVista { set; get; }
        public SalidaEfectivoForm()
        {
            InitializeComponent();
        }

        private void textBoxCantidad_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering is handed to Extras.solo_numeros along with the current text.
            clase_extra.solo_numeros(sender, e, textBoxCantidad.Text);
        }

        private void SalidaEfectivoForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Leaves boolCambiarVista false, so the caller treats this as a plain close.
                Close();
            }
            else if (e.KeyCode == Keys.F12)
            {
                aplicarSalida();
            }
            else if (e.KeyCode == Keys.F1)
            {
                cambiarVista();
            }
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            aplicarSalida();
        }

        /// <summary>
        /// Records the amount as a cash exit of the user's open shift; an empty, zero or negative
        /// amount is refused and nothing is recorded. Returns whether the exit was recorded.
        /// </summary>
        public bool aplicarSalida()
        {
            double totalEfectivo;
            // Parsed with the invariant culture, so "12.50" is 12.5 on any machine; unparsable
            // text, "0" or "-5" keep the form open with focus back in the box.
            if (!double.TryParse(textBoxCantidad.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out totalEfectivo) || totalEfectivo <= 0)
            {
                textBoxCantidad.Focus();
                return false;
            }
            // A return above 0 from insertarSalida counts as recorded.
            bool hecho = modelo.insertarSalida(totalEfectivo, "") > 0;
            // Setting DialogResult closes the modal form; Cancel here leaves boolCambiarVista
            // false.
            this.DialogResult = hecho ? DialogResult.OK : DialogResult.Cancel;
            return hecho;
        }

        private void radioButtonEntrada_CheckedChanged(object sender, EventArgs e)
        {
            // Salida starts checked, so the first change of Entrada's state comes from the user
            // picking it.
            cambiarVista();
        }
        private void cambiarVista()
        {
            this.boolCambiarVista = true;
            // Cancel rather than OK, so the caller does not treat the switch as a recorded exit.
            this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.textBoxCantidad = new TextBox();
            this.buttonAceptar = new Button();
            this.buttonCerrar = new Button();
            this.radioButtonEntrada = new RadioButton();
            this.radioButtonSalida = new RadioButton();
            Panel panel1 = new Panel();
            Label label1 = new Label();
            this.SuspendLayout();
            this.radioButtonEntrada.Text = "(F1) Entrada";
            this.radioButtonEntrada.Location = new Point(15, 8);
            this.radioButtonEntrada.AutoSize = true;
            this.radioButtonEntrada.CheckedChanged += new EventHandler(this.radioButtonEntrada_CheckedChanged);
            this.radioButtonSalida.Text = "(F2) Salida";
            this.radioButtonSalida.Location = new Point(137, 8);
            this.radioButtonSalida.AutoSize = true;
            this.radioButtonSalida.Checked = true;
            this.buttonCerrar.Text = "X";
            this.buttonCerrar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCerrar.Location = new Point(439, 0);
            this.buttonCerrar.Size = new Size(45, 40);
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            label1.Text = "Escriba la cantidad a Retirar";
            label1.ForeColor = Color.White;
            label1.Location = new Point(20, 20);
            label1.AutoSize = true;
            panel1.BackColor = Color.Firebrick;
            panel1.Location = new Point(0, 45);
            panel1.Size = new Size(490, 58);
            panel1.Controls.Add(label1);
            this.textBoxCantidad.Location = new Point(24, 117);
            this.textBoxCantidad.Size = new Size(204, 49);
            this.textBoxCantidad.TextAlign = HorizontalAlignment.Center;
            this.textBoxCantidad.KeyPress += new KeyPressEventHandler(this.textBoxCantidad_KeyPress);
            this.buttonAceptar.Text = "(F12) Aceptar";
            this.buttonAceptar.Location = new Point(237, 117);
            this.buttonAceptar.Size = new Size(112, 30);
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.ClientSize = new Size(485, 173);
            this.Controls.AddRange(new Control[] { this.textBoxCantidad, this.buttonAceptar, this.radioButtonEntrada,
                this.radioButtonSalida, this.buttonCerrar, panel1 });
            this.CancelButton = this.buttonCerrar;
            this.ControlBox = false;
            this.KeyPreview = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Salida de Caja";
            this.KeyDown += new KeyEventHandler(this.SalidaEfectivoForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
