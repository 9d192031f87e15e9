/*
 * Registration and licensing dialog. The constructor fills the contact fields from config.json and
 * shows the license status. solicitarPrueba saves the contact data, asks ConsultasWeb whether a
 * demo is available and then registers one. activar checks the typed key with Parametros_Modelo
 * before storing it. When the dialog was opened with alIniciar, a successful activation closes it
 * with OK; otherwise it stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;
using WelroRia.lib;

namespace WelroRia.vistas.activacion
{
    /// <summary>
    /// Datos de registro, solicitud de licencia de prueba y activacion de una licencia.
    /// Abierta al iniciar (alIniciar), cerrarla sin licencia valida termina el programa.
    /// </summary>
    public class Paso1Activacion : Form
    {
        private TextBox textBoxNombre;
        private TextBox textBoxEmail;
        private TextBox textBoxTelefono;
        private TextBox textBoxLicencia;
        private Button buttonPrueba;
        private Button buttonActivar;
        private Label labelMensaje;
        private Label labelDias;
        /// <summary>
        /// When true, a successful activation closes the dialog with DialogResult.OK.
        /// </summary>
        private bool alIniciar;

        public Paso1Activacion(bool alIniciar)
        {
            this.alIniciar = alIniciar;
            InitializeComponent();
            Config config = new ConfigJsonModelo().getConfig();
            textBoxNombre.Text = config.reg_nombre;
            textBoxEmail.Text = config.reg_email;
            textBoxTelefono.Text = config.reg_telefono;
            mostrarDias();
        }

        /// <summary>
        /// Guarda los datos de registro en config.json; un correo invalido se rechaza.
        /// </summary>
        public bool guardarDatos()
        {
            // The email check runs before anything is written, so an invalid email leaves all
            // three stored values unchanged.
            if (!new RegexUtilities().esEmailValido(textBoxEmail.Text))
            {
                labelMensaje.Text = "El correo electrónico no es válido";
                return false;
            }
            new ConfigJsonModelo().updateDatosReg(textBoxNombre.Text, textBoxEmail.Text, textBoxTelefono.Text);
            return true;
        }

        /// <summary>
        /// Pregunta al servidor de activaciones si hay prueba para este equipo y la solicita.
        /// </summary>
        public int solicitarPrueba()
        {
            // Returns 0 both for invalid contact data and when no demo is available; the reason is
            // shown in labelMensaje.
            if (!guardarDatos())
            {
                return 0;
            }
            ConsultasWeb web = new ConsultasWeb();
            // Only a result of exactly 1 counts as available.
            if (web.disponibleDemo() != 1)
            {
                labelMensaje.Text = "No hay licencia de prueba disponible para este equipo";
                return 0;
            }
            // Returns the result of registrarClave unchanged. The days label is refreshed whatever
            // that result is.
            int resultado = web.registrarClave();
            mostrarDias();
            return resultado;
        }

        /// <summary>
        /// Guarda la licencia escrita solo si corresponde a este equipo.
        /// </summary>
        public bool activar()
        {
            Parametros_Modelo modelo = new Parametros_Modelo(Principal.string_conector);
            // The key is stored only when comprobarLicencia accepts it; the same trimmed text is
            // passed to both calls.
            if (!modelo.comprobarLicencia(textBoxLicencia.Text.Trim()))
            {
                labelMensaje.Text = "La licencia no es válida para este equipo";
                return false;
            }
            modelo.updateLicencia(textBoxLicencia.Text.Trim());
            labelMensaje.Text = "Licencia activada";
            mostrarDias();
            return true;
        }

        private void mostrarDias()
        {
            Parametros_Modelo modelo = new Parametros_Modelo(Principal.string_conector);
            // A result of 0 from comprobarRegistroSistema2 shows "Sin licencia"; any other result
            // shows the remaining days from comprobarDiasRestantes.
            labelDias.Text = modelo.comprobarRegistroSistema2() == 0 ? "Sin licencia" : "Días restantes: " + modelo.comprobarDiasRestantes();
        }

        private void buttonPrueba_Click(object sender, EventArgs e)
        {
            solicitarPrueba();
        }

        private void buttonActivar_Click(object sender, EventArgs e)
        {
            // Without alIniciar the dialog stays open after activating, so the message and the new
            // day count stay visible.
            if (activar() && alIniciar)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private TextBox caja(string texto, int y)
        {
            // Places the label at x 15 and a 250-wide box at x 130 on row y.
            return Herramientas2.cajaConEtiqueta(this, texto, 15, 130, y, 250);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.textBoxNombre = caja("Nombre", 15);
            this.textBoxEmail = caja("Correo", 45);
            this.textBoxTelefono = caja("Teléfono", 75);
            this.buttonPrueba = new Button { Text = "Solicitar prueba", Location = new Point(130, 105), Size = new Size(130, 28) };
            this.buttonPrueba.Click += new EventHandler(this.buttonPrueba_Click);
            this.textBoxLicencia = caja("Licencia", 150);
            this.buttonActivar = new Button { Text = "Activar", Location = new Point(130, 180), Size = new Size(130, 28) };
            this.buttonActivar.Click += new EventHandler(this.buttonActivar_Click);
            this.labelDias = new Label { Location = new Point(15, 220), Size = new Size(365, 20) };
            this.labelMensaje = new Label { Location = new Point(15, 245), Size = new Size(365, 40), ForeColor = Color.Red };
            this.Controls.AddRange(new Control[] { this.buttonPrueba, this.buttonActivar, this.labelDias, this.labelMensaje });
            this.ClientSize = new Size(400, 295);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Activar licencia";
            this.ResumeLayout(false);
        }
    }
}
