using System;
using System.Drawing;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;

namespace WelroRia
{
    public class Login : Form
    {
        private TextBox textBoxUsuario;
        private TextBox textBoxPass;
        private TextBox textBoxServidor;
        private Button buttonAceptar;
        private Label labelMensaje;

        public Login()
        {
            InitializeComponent();
            Config config = new ConfigJsonModelo().getConfig();
            textBoxUsuario.Text = config.usuario;
            textBoxServidor.Text = config.direccion;
        }

        private void buttonAceptar_Click(object sender, EventArgs e)
        {
            entrar();
        }

        /// <summary>
        /// Comprueba usuario y contraseña en el servidor escrito; si son validos los recuerda en
        /// config.json y cierra con OK, si no lo dice y vuelve a pedirlos.
        /// </summary>
        public bool entrar()
        {
            Principal.string_conector = Program.conector(textBoxServidor.Text);
            int valido;
            try
            {
                valido = new Usuarios_Modelo().comprobarLogueo(textBoxUsuario.Text, textBoxPass.Text);
            }
            catch (Exception ex)
            {
                labelMensaje.Text = "No se pudo conectar al servidor: " + ex.Message;
                return false;
            }
            if (valido != 1)
            {
                labelMensaje.Text = "Usuario o contraseña incorrectos";
                textBoxPass.Clear();
                textBoxPass.Focus();
                return false;
            }
            Principal.usuario = textBoxUsuario.Text;
            string tipoConexion = textBoxServidor.Text == "127.0.0.1" || textBoxServidor.Text == "localhost" ? "LOCAL" : "RED";
            new ConfigJsonModelo().updateDatosLogueo(textBoxUsuario.Text, textBoxServidor.Text, tipoConexion);
            this.DialogResult = DialogResult.OK;
            return true;
        }

        private void InitializeComponent()
        {
            this.textBoxUsuario = new TextBox();
            this.textBoxPass = new TextBox();
            this.textBoxServidor = new TextBox();
            this.buttonAceptar = new Button();
            this.labelMensaje = new Label();
            Label labelUsuario = new Label();
            Label labelPass = new Label();
            Label labelServidor = new Label();
            this.SuspendLayout();
            labelUsuario.Text = "Usuario";
            labelUsuario.Location = new Point(20, 23);
            labelUsuario.AutoSize = true;
            this.textBoxUsuario.Location = new Point(120, 20);
            this.textBoxUsuario.Size = new Size(180, 20);
            labelPass.Text = "Contraseña";
            labelPass.Location = new Point(20, 53);
            labelPass.AutoSize = true;
            this.textBoxPass.Location = new Point(120, 50);
            this.textBoxPass.Size = new Size(180, 20);
            this.textBoxPass.UseSystemPasswordChar = true;
            labelServidor.Text = "Servidor";
            labelServidor.Location = new Point(20, 83);
            labelServidor.AutoSize = true;
            this.textBoxServidor.Location = new Point(120, 80);
            this.textBoxServidor.Size = new Size(180, 20);
            this.buttonAceptar.Text = "Entrar";
            this.buttonAceptar.Location = new Point(120, 112);
            this.buttonAceptar.Size = new Size(90, 28);
            this.buttonAceptar.Click += new EventHandler(this.buttonAceptar_Click);
            this.labelMensaje.ForeColor = Color.Red;
            this.labelMensaje.Location = new Point(20, 148);
            this.labelMensaje.Size = new Size(290, 32);
            this.AcceptButton = this.buttonAceptar;
            this.ClientSize = new Size(330, 190);
            this.Controls.AddRange(new Control[] { labelUsuario, this.textBoxUsuario, labelPass, this.textBoxPass,
                labelServidor, this.textBoxServidor, this.buttonAceptar, this.labelMensaje });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Iniciar sesión";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
