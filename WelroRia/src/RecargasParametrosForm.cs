/*
 * Lets the user edit the connection data for the recharge and bill-payment provider, view the
 * provider's balance, and switch recharge sales on or off. The constructor fills the text boxes
 * from the first row of ParametrosRecargasModelo. It then sets the check box from
 * Principal.RECARGAS_DISPONIBLES and only afterwards subscribes to CheckedChanged. verificar sends
 * the typed values to WebServicesRecargas.verificarParametros and stores them only if that call
 * returns true. It then calls consultarSaldo, which asks the provider for the balance and writes
 * either the balance or the provider's message to labelSaldo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using WelroRia.modelos;
using WelroRia.lib;

namespace WelroRia
{
    /// <summary>
    /// AJUSTES ▸ RECARGAS ELECTRÓNICAS: datos del dispositivo ante el proveedor de recargas y pagos de
    /// servicios, verificados antes de guardarse; saldo del proveedor y recargas activas o no.
    /// </summary>
    public partial class RecargasParametrosForm : Form
    {
        private TextBox textBoxUrl;
        private TextBox textBoxDispositivo;
        private TextBox textBoxPassword;
        private TextBox textBoxDistribuidor;
        private TextBox textBoxSerie;
        private CheckBox checkBoxDisponibles;
        private Label labelSaldo;
        private ParametrosRecargasModelo modelo = new ParametrosRecargasModelo();

        public RecargasParametrosForm()
        {
            InitializeComponent();
            // Only the first row is read; when the table has no rows, every box stays empty.
            DataTable t = modelo.listarTodos();
            if (t.Rows.Count > 0)
            {
                textBoxUrl.Text = t.Rows[0]["url"].ToString();
                textBoxDispositivo.Text = t.Rows[0]["codigo_dispositivo"].ToString();
                textBoxPassword.Text = t.Rows[0]["password"].ToString();
                textBoxDistribuidor.Text = t.Rows[0]["id_distribuidor"].ToString();
                textBoxSerie.Text = t.Rows[0]["numero_serie"].ToString();
            }
            checkBoxDisponibles.Checked = Principal.RECARGAS_DISPONIBLES;
            // The handler is attached after Checked is set, so loading the saved value does not
            // call cambiarDisponibles and rewrite the parameter.
            checkBoxDisponibles.CheckedChanged += (s, e) => cambiarDisponibles();
        }

        /// <summary>
        /// Verifica los datos escritos con el proveedor y solo si los acepta los guarda y muestra el
        /// saldo. Devuelve si se guardaron.
        /// </summary>
        public bool verificar()
        {
            // Outer spaces and every trailing slash are removed, so " a/b// " becomes "a/b". The
            // same trimmed value is both verified and stored.
            string url = textBoxUrl.Text.Trim().TrimEnd('/');
            // When verification fails, the method returns before writing anything, so the stored
            // values stay as they were.
            if (!new WebServicesRecargas().verificarParametros(textBoxDispositivo.Text, textBoxPassword.Text, textBoxSerie.Text, textBoxDistribuidor.Text, url))
            {
                labelSaldo.Text = "Parámetros no válidos, no se guardaron";
                return false;
            }
            List<string[]> datos = new List<string[]> { new string[] { "url", url },
                new string[] { "codigo_dispositivo", textBoxDispositivo.Text }, new string[] { "password", textBoxPassword.Text },
                new string[] { "id_distribuidor", textBoxDistribuidor.Text }, new string[] { "numero_serie", textBoxSerie.Text } };
            // A row is inserted only when the table is empty; otherwise actualizar is called with
            // a null key instead of a row key.
            if (modelo.listarTodos().Rows.Count == 0)
            {
                modelo.insertar(datos);
            }
            else
            {
                modelo.actualizar(null, datos);
            }
            // getSaldo takes no arguments, so it runs after the save to reflect the parameters
            // just written.
            consultarSaldo();
            return true;
        }

        /// <summary>
        /// Saldo del proveedor con los parametros guardados, o el texto con que lo niega.
        /// </summary>
        public string consultarSaldo()
        {
            XmlNode r = new WebServicesRecargas().getSaldo();
            // A null response, or a missing node, leaves the matching variable null. SALDO takes
            // precedence over MENSAJE/TEXTO, so a SALDO of "150.00" shows "Saldo: $150.00".
            XmlNode saldo = r == null ? null : r.SelectSingleNode("SALDO");
            XmlNode texto = r == null ? null : r.SelectSingleNode("MENSAJE/TEXTO");
            labelSaldo.Text = saldo != null ? "Saldo: $" + saldo.InnerText : (texto != null ? texto.InnerText : "Saldo no disponible");
            return labelSaldo.Text;
        }

        /// <summary>
        /// Activa o desactiva la venta de recargas en la caja.
        /// </summary>
        public void cambiarDisponibles()
        {
            // The flag is stored as "1" or "0", and then the in-memory Principal flag is updated
            // to match.
            new ParametrosModelo().actualizar(null, new List<string[]> {
                new string[] { "recargas_disponibles", checkBoxDisponibles.Checked ? "1" : "0" } });
            Principal.RECARGAS_DISPONIBLES = checkBoxDisponibles.Checked;
        }

        private TextBox caja(string texto, int y)
        {
            // Every box shares the same fixed position and width arguments; only y changes, and
            // InitializeComponent places the boxes 28 pixels apart.
            return Herramientas2.cajaConEtiqueta(this, texto, 12, 140, y, 260);
        }

        /// <summary>
        /// The local Button named verificar hides the method of the same name, so its Click handler
        /// must call this.verificar explicitly.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxUrl = caja("URL del proveedor", 12);
            this.textBoxDispositivo = caja("Código dispositivo", 40);
            this.textBoxPassword = caja("Contraseña", 68);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxDistribuidor = caja("Id distribuidor", 96);
            this.textBoxSerie = caja("Número de serie", 124);
            this.checkBoxDisponibles = new CheckBox { Text = "Vender recargas y pagos de servicios en la caja", Location = new Point(12, 154), AutoSize = true };
            Button verificar = new Button { Text = "Verificar y guardar", Location = new Point(12, 184), Size = new Size(130, 28) };
            verificar.Click += (s, e) => this.verificar();
            Button saldo = new Button { Text = "Consultar saldo", Location = new Point(150, 184), Size = new Size(120, 28) };
            saldo.Click += (s, e) => consultarSaldo();
            this.labelSaldo = new Label { Location = new Point(12, 222), Size = new Size(390, 20) };
            this.Controls.AddRange(new Control[] { this.checkBoxDisponibles, verificar, saldo, this.labelSaldo });
            this.ClientSize = new Size(415, 250);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Recargas electrónicas";
        }
    }
}
