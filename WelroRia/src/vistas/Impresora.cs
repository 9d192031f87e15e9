/*
 * Lets the user set the ticket printer name and a 32 or 40 column width, send a test page, and
 * save both. The constructor fills the fields from the Principal statics. guardar writes the
 * printer to the session user's row and the width to the config file, then updates the statics so
 * the rest of the program uses the new values without reloading. imprimirPrueba uses whatever name
 * is typed, even if it was never saved. Every result message goes to labelMensaje through avisar.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.lib;

namespace WelroRia.vistas
{
    /// <summary>
    /// Impresora de tickets del usuario en sesion (usuarios.impresora_ticket) y su ancho de 32 o 40
    /// columnas (config.json), con pagina de prueba.
    /// </summary>
    public partial class Impresora : Form
    {
        private TextBox textBoxImpresora;
        private RadioButton radioButton32;
        private RadioButton radioButton40;
        private Label labelMensaje;

        public Impresora()
        {
            InitializeComponent();
            textBoxImpresora.Text = Principal.IMPRESORA_TICKET;
            (Principal.NUM_CARACTERES_IMPRESORA == 32 ? radioButton32 : radioButton40).Checked = true;
        }

        /// <summary>
        /// Writes the message and passes the result through, so each check can report its reason
        /// and return in one statement.
        /// </summary>
        private bool avisar(string texto, bool resultado)
        {
            labelMensaje.Text = texto;
            return resultado;
        }

        public bool guardar()
        {
            string impresora = textBoxImpresora.Text.Trim();
            if (impresora == "") return avisar("Escriba la impresora de tickets", false);
            Usuarios_Modelo modelo = new Usuarios_Modelo();
            // Rows[0] requires the session user to exist. Its current name and status are read so
            // that actualizarUsuario, which takes all three values, rewrites them unchanged and
            // only the printer changes.
            DataRow u = modelo.consultarDatosUsuario(Principal.usuario).Rows[0];
            modelo.actualizarUsuario(Principal.usuario, u["nombre"].ToString(), impresora, Convert.ToInt32(u["estatus"]));
            int ancho = radioButton32.Checked ? 32 : 40;
            ConfigJsonModelo config = new ConfigJsonModelo();
            config.getConfig().numCaracteresImpresora = ancho;
            // The width is set on the loaded config object and the whole object is written back,
            // so other config values are kept.
            config.update(config.jsonObject);
            // The statics are changed only after both writes have returned, so a failure before
            // this point leaves the running program on the old printer and width.
            Principal.IMPRESORA_TICKET = impresora;
            Principal.NUM_CARACTERES_IMPRESORA = ancho;
            return avisar("Impresora guardada", true);
        }

        /// <summary>Manda la pagina de prueba a la impresora escrita, aunque aun no se guarde.</summary>
        public bool imprimirPrueba()
        {
            Ticket_Modelo ticket = new Ticket_Modelo();
            ticket.impresora = textBoxImpresora.Text.Trim();
            if (ticket.impresora == "") return avisar("Escriba la impresora de tickets", false);
            try
            {
                // Any exception from the print call is caught and shown with the printer name,
                // instead of escaping into the button's click handler.
                ticket.impresionDePrueba();
            }
            catch (Exception ex)
            {
                return avisar("No se pudo imprimir en " + ticket.impresora + ": " + ex.Message, false);
            }
            return avisar("Página de prueba enviada", true);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Herramientas2.agregar(this, new Label(), "Impresora de tickets", 12, 15, 120, 20);
            textBoxImpresora = Herramientas2.agregar(this, new TextBox(), "", 135, 12, 260, 20);
            Herramientas2.agregar(this, new Label(), "Ancho", 12, 45, 120, 20);
            radioButton32 = Herramientas2.agregar(this, new RadioButton(), "32 columnas", 135, 42, 110, 22);
            radioButton40 = Herramientas2.agregar(this, new RadioButton(), "40 columnas", 250, 42, 110, 22);
            Herramientas2.agregar(this, new Button(), "Página de prueba", 12, 78, 130, 28).Click += (s, e) => imprimirPrueba();
            Herramientas2.agregar(this, new Button(), "Guardar", 215, 78, 85, 28).Click += (s, e) => { if (guardar()) this.DialogResult = DialogResult.OK; };
            Button cancelar = Herramientas2.agregar(this, new Button(), "Cancelar", 310, 78, 85, 28);
            cancelar.DialogResult = DialogResult.Cancel;
            labelMensaje = Herramientas2.agregar(this, new Label(), "", 12, 112, 385, 34);
            labelMensaje.ForeColor = Color.Red;
            this.CancelButton = cancelar;
            this.ClientSize = new Size(410, 150);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Impresora";
            this.ResumeLayout(false);
        }
    }
}
