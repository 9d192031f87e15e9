/*
 * Edits the billing portal settings and two billing flags, tests the portal, sends pending tickets
 * and shows a per-ticket breakdown. The constructor loads the settings row with key "1" and the
 * current flags from Principal. guardar validates these values and writes them back, and probar
 * and enviar each call guardar first and stop if it fails. desglosar turns the typed ticket list
 * into named parameters for the two breakdown queries. Every outcome is reported in labelMensaje.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;
using WelroRia.pojos;
using WelroRia.lib;

namespace WelroRia
{
    /// <summary>
    /// Parametros del portal de facturacion, envio de tickets pendientes y desglose de conceptos e
    /// impuestos de los tickets que se indiquen.
    /// </summary>
    public class Facturar : Form
    {
        private TextBox textBoxUrl;
        private TextBox textBoxUsuario;
        private TextBox textBoxPassword;
        private TextBox textBoxComercio;
        private TextBox textBoxSucursal;
        private CheckBox checkBoxFacturacion;
        private CheckBox checkBoxImprimir;
        private TextBox textBoxTickets;
        private DataGridView dataGridViewConceptos;
        private DataGridView dataGridViewImpuestos;
        private Label labelMensaje;
        private ParametrosComercioModelo modeloComercio = new ParametrosComercioModelo();

        public Facturar()
        {
            InitializeComponent();
            // With no row for key "1" the boxes stay empty.
            DataTable t = modeloComercio.buscar("1");
            if (t.Rows.Count > 0)
            {
                textBoxUrl.Text = t.Rows[0]["urlWS"].ToString();
                textBoxUsuario.Text = t.Rows[0]["usuario"].ToString();
                textBoxPassword.Text = t.Rows[0]["password"].ToString();
                textBoxComercio.Text = t.Rows[0]["no_comercio"].ToString();
                textBoxSucursal.Text = t.Rows[0]["no_sucursal"].ToString();
            }
            checkBoxFacturacion.Checked = Principal.FACTURACION;
            checkBoxImprimir.Checked = Principal.FACTURACION_IMPRIMIR_PARAMETROS_TICKET;
        }

        public bool guardar()
        {
            int numero;
            // Only the numeric form is checked; the parsed value is discarded and the text itself
            // is saved.
            if (!int.TryParse(textBoxComercio.Text, out numero) || !int.TryParse(textBoxSucursal.Text, out numero))
            {
                labelMensaje.Text = "El número de comercio y el de sucursal deben ser números enteros";
                return false;
            }
            modeloComercio.actualizar("1", new List<string[]> { new string[] { "urlWS", textBoxUrl.Text },
                new string[] { "usuario", textBoxUsuario.Text }, new string[] { "password", textBoxPassword.Text },
                new string[] { "no_comercio", textBoxComercio.Text }, new string[] { "no_sucursal", textBoxSucursal.Text } });
            new ParametrosModelo().actualizar(null, new List<string[]> {
                new string[] { "facturacion", checkBoxFacturacion.Checked ? "1" : "0" },
                new string[] { "facturacion_imprimir_parametros_ticket", checkBoxImprimir.Checked ? "1" : "0" } });
            // The static flags are set after the database is updated, so the rest of the program
            // sees the new values without reloading them.
            Principal.FACTURACION = checkBoxFacturacion.Checked;
            Principal.FACTURACION_IMPRIMIR_PARAMETROS_TICKET = checkBoxImprimir.Checked;
            return true;
        }

        /// <summary>
        /// Guarda y prueba el acceso al portal; devuelve la respuesta del portal.
        /// </summary>
        public ResultadoJson probar()
        {
            if (!guardar()) return null;
            ResultadoJson r = modeloComercio.validarDatosUsuario();
            // A positive resultado means access was granted; a null reply gets its own message.
            labelMensaje.Text = r == null ? "Sin respuesta del portal" : (r.resultado > 0 ? "Acceso correcto: " : "Acceso denegado: ") + r.descripcion;
            return r;
        }

        public void enviar()
        {
            if (!guardar()) return;
            Ventas_Modelo modelo = new Ventas_Modelo();
            // The sent count is the pending count before minus the count after: 10 pending with 3
            // left shows "Tickets enviados: 7 de 10".
            int pendientes = modelo.contarTicketsPorFacturar();
            modelo.enviarTicketsParaFacturar();
            labelMensaje.Text = "Tickets enviados: " + (pendientes - modelo.contarTicketsPorFacturar()) + " de " + pendientes;
        }

        /// <summary>
        /// Desglose de los tickets escritos separados por coma.
        /// </summary>
        public void desglosar()
        {
            List<string[]> tickets = new List<string[]>();
            // Commas and spaces both separate, and empty pieces are dropped, so "15, 16" yields
            // two tickets named @venta0 and @venta1 by position.
            foreach (string t in textBoxTickets.Text.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                tickets.Add(new string[] { "@venta" + tickets.Count, t });
            }
            if (tickets.Count == 0)
            {
                labelMensaje.Text = "Escriba los números de ticket";
                return;
            }
            Ventas_Modelo modelo = new Ventas_Modelo();
            dataGridViewConceptos.DataSource = modelo.listarDesgloceConceptosPorVentas(tickets);
            dataGridViewImpuestos.DataSource = modelo.listarDesgloceImpuestosPorVentas(tickets);
            labelMensaje.Text = "";
        }

        private TextBox caja(string texto, int y, int ancho)
        {
            return Herramientas2.cajaConEtiqueta(this, texto, 12, 120, y, ancho);
        }

        /// <summary>
        /// Buttons add themselves to the form, so InitializeComponent only adds the controls it
        /// creates directly.
        /// </summary>
        private Button boton(string texto, int x, int y, EventHandler alClic)
        {
            Button b = new Button { Text = texto, Location = new Point(x, y), Size = new Size(110, 28) };
            b.Click += alClic;
            Controls.Add(b);
            return b;
        }

        /// <summary>
        /// The button handlers read labelMensaje only when clicked, so creating the label after the
        /// buttons is fine.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxUrl = caja("URL del portal", 12, 300);
            this.textBoxUsuario = caja("Usuario", 40, 150);
            this.textBoxPassword = caja("Contraseña", 68, 150);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxComercio = caja("No. comercio", 96, 80);
            this.textBoxSucursal = caja("No. sucursal", 124, 80);
            this.checkBoxFacturacion = new CheckBox { Text = "Facturación activa", Location = new Point(440, 12), AutoSize = true };
            this.checkBoxImprimir = new CheckBox { Text = "Imprimir datos de facturación en el ticket", Location = new Point(440, 40), AutoSize = true };
            boton("Guardar", 440, 70, (s, e) => { if (guardar()) labelMensaje.Text = "Guardado"; });
            boton("Probar", 560, 70, (s, e) => probar());
            boton("Enviar", 680, 70, (s, e) => enviar());
            this.labelMensaje = new Label { Location = new Point(440, 105), Size = new Size(350, 40) };
            this.textBoxTickets = caja("Tickets", 160, 300);
            boton("Desglosar", 430, 156, (s, e) => desglosar());
            this.dataGridViewConceptos = new DataGridView { Location = new Point(12, 195), Size = new Size(780, 200), ReadOnly = true, AllowUserToAddRows = false };
            this.dataGridViewImpuestos = new DataGridView { Location = new Point(12, 405), Size = new Size(780, 110), ReadOnly = true, AllowUserToAddRows = false };
            this.Controls.AddRange(new Control[] { this.checkBoxFacturacion, this.checkBoxImprimir, this.labelMensaje,
                this.dataGridViewConceptos, this.dataGridViewImpuestos });
            this.ClientSize = new Size(805, 527);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Facturación";
        }
    }
}
