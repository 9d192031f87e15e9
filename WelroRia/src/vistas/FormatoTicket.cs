/*
 * Edits the four ticket text parts stored by Ticket_Modelo under tipo 1 to 4, together with the
 * descuento_en_ticket parameter. partes() fixes the box order, so box i holds tipo i+1 both when
 * loading and when saving. guardar trims trailing blank lines and checks each line against the
 * printer width. Only after all four parts pass does it write the parts, then the parameter, then
 * Principal.IMPRIMIR_DESCUENTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;
using WelroRia.lib;

namespace WelroRia.vistas
{
    /// <summary>
    /// Texto del ticket: el encabezado y los pies de venta de contado, de abono y de venta a credito
    /// (ticket.tipo 1 a 4), una linea por renglon, y si los tickets imprimen los descuentos.
    /// </summary>
    public partial class FormatoTicket : Form
    {
        private TextBox textBoxEncabezado;
        private TextBox textBoxPieContado;
        private TextBox textBoxPieAbono;
        private TextBox textBoxPieCredito;
        private CheckBox checkBoxDescuento;
        private Label labelMensaje;
        private Ticket_Modelo modelo = new Ticket_Modelo();
        private Parametros_Modelo parametros = new Parametros_Modelo(Principal.string_conector);

        public FormatoTicket()
        {
            InitializeComponent();
            TextBox[] partes = this.partes();
            // List i collects the lines of tipo i+1 in the order the query returns them.
            List<string>[] lineas = { new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            foreach (DataRow r in modelo.consultarTextoTicket().Rows)
            {
                int tipo = Convert.ToInt32(r["tipo"]);
                // Rows whose tipo falls outside 1 to 4 are ignored.
                if (tipo >= 1 && tipo <= 4) lineas[tipo - 1].Add(r["linea"].ToString());
            }
            for (int i = 0; i < 4; i++) partes[i].Lines = lineas[i].ToArray();
            // The box is checked only when the first parameter row holds exactly 1.
            checkBoxDescuento.Checked = Convert.ToInt32(parametros.Parametros().Rows[0]["descuento_en_ticket"]) == 1;
        }

        private TextBox[] partes()
        {
            return new TextBox[] { textBoxEncabezado, textBoxPieContado, textBoxPieAbono, textBoxPieCredito };
        }

        /// <summary>
        /// Guarda las cuatro partes (sin los renglones vacios del final) si ninguna linea pasa del
        /// ancho de la impresora, y el parametro de imprimir descuentos.
        /// </summary>
        public bool guardar()
        {
            // Every width other than 32 is checked as 40, so a setting of 48 is still limited to
            // 40 characters.
            int ancho = Principal.NUM_CARACTERES_IMPRESORA == 32 ? 32 : 40;
            TextBox[] partes = this.partes();
            List<string>[] lineas = new List<string>[4];
            for (int i = 0; i < 4; i++)
            {
                lineas[i] = new List<string>(partes[i].Lines);
                while (lineas[i].Count > 0 && lineas[i][lineas[i].Count - 1].Trim() == "") lineas[i].RemoveAt(lineas[i].Count - 1);
                foreach (string linea in lineas[i])
                {
                    // The raw length is compared, including leading spaces, and the first line
                    // that is too long stops the save with nothing written.
                    if (linea.Length > ancho)
                    {
                        labelMensaje.Text = "La línea \"" + linea + "\" pasa de " + ancho + " caracteres";
                        return false;
                    }
                }
            }
            // Writing starts only after all four parts are validated, so a rejected line never
            // leaves some parts saved and others not.
            for (int i = 0; i < 4; i++) modelo.guardarTextoTicket(i + 1, lineas[i]);
            parametros.actualizarImprimirDescuento(checkBoxDescuento.Checked ? 1 : 0);
            Principal.IMPRIMIR_DESCUENTO = checkBoxDescuento.Checked;
            return true;
        }

        private void buttonGuardar_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only on success; otherwise it stays open with the message.
            if (guardar()) this.DialogResult = DialogResult.OK;
        }

        private TextBox parte(string titulo, int x, int y)
        {
            Herramientas2.agregar(this, new Label(), titulo, x, y, 300, 18);
            TextBox t = Herramientas2.agregar(this, new TextBox(), "", x, y + 20, 300, 110);
            t.Multiline = true;
            t.ScrollBars = ScrollBars.Vertical;
            // A monospaced font makes the visible width of each line match its character count
            // against the printer limit.
            t.Font = new Font(FontFamily.GenericMonospace, 9F);
            return t;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            textBoxEncabezado = parte("Encabezado", 12, 10);
            textBoxPieContado = parte("Pie de venta de contado", 330, 10);
            textBoxPieAbono = parte("Pie de abono", 12, 145);
            textBoxPieCredito = parte("Pie de venta a crédito", 330, 145);
            checkBoxDescuento = Herramientas2.agregar(this, new CheckBox(), "Imprimir los descuentos en el ticket", 12, 282, 300, 22);
            Herramientas2.agregar(this, new Button(), "Guardar", 450, 280, 90, 28).Click += buttonGuardar_Click;
            Button cancelar = Herramientas2.agregar(this, new Button(), "Cancelar", 545, 280, 85, 28);
            cancelar.DialogResult = DialogResult.Cancel;
            labelMensaje = Herramientas2.agregar(this, new Label(), "", 12, 312, 620, 20);
            labelMensaje.ForeColor = Color.Red;
            this.CancelButton = cancelar;
            this.ClientSize = new Size(645, 340);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Formato del ticket";
            this.ResumeLayout(false);
        }
    }
}
