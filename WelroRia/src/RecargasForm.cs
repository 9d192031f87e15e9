using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WelroRia.modelos;
using WelroRia.pojos;
using WelroRia.lib;

namespace WelroRia
{
    /// <summary>
    /// Recarga (telefono) o pago de servicio (referencia y monto) desde la caja con los productos del
    /// proveedor; al comprar deja el importe, la descripcion y los datos de ventas_productos_servicios.
    /// </summary>
    public class RecargasForm : Form
    {
        private ComboBox comboBoxServicio;
        private ComboBox comboBoxProducto;
        private PictureBox pictureBoxLogo;
        private TextBox textBoxTelefono;
        private TextBox textBoxReferencia;
        private TextBox textBoxMonto;
        private Label labelMensaje;
        private DataTable productos = new DataTable();
        private WebServicesRecargas ws = new WebServicesRecargas();

        /// <summary>Importe de la linea (monto mas comision), su descripcion y las columnas y valores de ventas_productos_servicios (sin id).</summary>
        public double importe { get; private set; }
        public string descripcion { get; private set; }
        public List<string[]> datosServicio { get; private set; }

        public RecargasForm()
        {
            InitializeComponent();
            // Every column is untyped text, so monto is converted with the invariant culture where
            // it is used.
            foreach (string c in new string[] { "id_servicio", "servicio", "id_producto", "nombre", "monto", "tipo" }) productos.Columns.Add(c);
            XmlDocument doc = ws.listarProductos();
            // With no answer from the provider the combos stay empty, and comprar only reports
            // that nothing is chosen.
            if (doc == null) return;
            foreach (XmlNode p in doc.SelectNodes("//PRODUCTO"))
            {
                DataRow r = productos.NewRow();
                // Element names are the column names in upper case. A missing element is stored as
                // an empty string.
                foreach (DataColumn c in productos.Columns) r[c] = p.SelectSingleNode(c.ColumnName.ToUpper())?.InnerText ?? "";
                productos.Rows.Add(r);
                // Each service is listed once, in order of first appearance.
                if (!comboBoxServicio.Items.Contains(r["servicio"])) comboBoxServicio.Items.Add(r["servicio"]);
            }
            XmlNode texto = doc.SelectSingleNode("//RESPONSE/MENSAJE/TEXTO");
            if (texto != null) labelMensaje.Text = texto.InnerText;
        }

        private void elegirServicio()
        {
            comboBoxProducto.Items.Clear();
            // Doubling single quotes escapes them inside the DataTable.Select filter.
            DataRow[] filas = productos.Select("servicio='" + comboBoxServicio.Text.Replace("'", "''") + "'");
            foreach (DataRow r in filas) comboBoxProducto.Items.Add(r["nombre"]);
            if (filas.Length == 0) return;
            byte[] logo = ws.getImagen(Convert.ToInt32(filas[0]["id_servicio"]), 1);
            // The stream is left open because Image.FromStream needs it for the image's lifetime.
            // Bytes that are not an image raise ArgumentException, which clears the logo.
            try { pictureBoxLogo.Image = logo == null ? null : Image.FromStream(new MemoryStream(logo)); }
            catch (ArgumentException) { pictureBoxLogo.Image = null; }
        }

        private void elegirProducto()
        {
            DataRow p = producto();
            // With no product chosen the form behaves as a recarga, so the telephone box is
            // enabled.
            bool recarga = p == null || p["tipo"].ToString() == "RECARGA";
            textBoxTelefono.Enabled = recarga;
            textBoxReferencia.Enabled = !recarga;
            // A product monto of 0 means an open amount typed by the user. Fixed amounts are
            // copied in and locked.
            textBoxMonto.Enabled = p != null && Convert.ToDouble(p["monto"], CultureInfo.InvariantCulture) == 0;
            if (p != null && !textBoxMonto.Enabled) textBoxMonto.Text = p["monto"].ToString();
        }

        private DataRow producto()
        {
            foreach (DataRow r in productos.Rows)
                if (r["servicio"].ToString() == comboBoxServicio.Text && r["nombre"].ToString() == comboBoxProducto.Text) return r;
            return null;
        }

        private string mostrar(string texto)
        {
            labelMensaje.Text = texto;
            return texto;
        }

        /// <summary>
        /// Compra el producto elegido; si el proveedor no termina (-1) pregunta el estado final.
        /// Devuelve null si se compro (importe y datosServicio quedan listos) o el texto del error.
        /// </summary>
        public string comprar()
        {
            DataRow p = producto();
            if (p == null) return mostrar("Elija el servicio y el producto");
            bool recarga = p["tipo"].ToString() == "RECARGA";
            string telefono = recarga ? textBoxTelefono.Text.Trim() : "";
            string referencia = recarga ? "" : textBoxReferencia.Text.Trim();
            double monto;
            if (recarga && telefono == "") return mostrar("Escriba el número de teléfono");
            if (!recarga && referencia == "") return mostrar("Escriba la referencia");
            // Parsed with the invariant culture and no thousands separator, so "1.5" is accepted
            // and "1,5" is rejected.
            if (!double.TryParse(textBoxMonto.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out monto) || monto <= 0) return mostrar("Escriba el monto");
            int idServicio = Convert.ToInt32(p["id_servicio"]), idProducto = Convert.ToInt32(p["id_producto"]);
            ResultRecargaPojo r = ws.procesarFront(telefono, idServicio, idProducto, referencia, monto);
            // -1 means the provider did not finish. The same data is sent again to ask for the
            // final state.
            if (r.codigo == -1) r = ws.confirmarTransaccion(telefono, idServicio, idProducto, referencia, monto);
            if (r.error) return mostrar(r.texto == "" ? "El proveedor no respondió" : r.texto);
            // Worked example: monto 100 with comision 8 gives importe 108.
            importe = monto + (double)r.comision;
            descripcion = p["nombre"] + "(" + p["servicio"] + ")";
            datosServicio = new List<string[]> { new string[] { "servicio", p["servicio"].ToString() },
                new string[] { "telefono", telefono }, new string[] { "id_tx", r.idTx }, new string[] { "num_autorizacion", r.noAutorizacion },
                new string[] { "comision", r.comision.ToString(CultureInfo.InvariantCulture) }, new string[] { "referencia", referencia },
                new string[] { "monto", monto.ToString(CultureInfo.InvariantCulture) }, new string[] { "nombre_producto", p["nombre"].ToString() } };
            // Lets the caller of ShowDialog tell a purchase from Cerrar, which returns Cancel.
            DialogResult = DialogResult.OK;
            mostrar("Autorización: " + r.noAutorizacion);
            return null;
        }

        private TextBox caja(string texto, int y)
        {
            return Herramientas2.cajaConEtiqueta(this, texto, 12, 100, y, 180);
        }

        /// <summary>
        /// The button and F12 close the form only when comprar returns null, so on an error it
        /// stays open showing the message. KeyPreview lets F12 reach the form from any focused
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            Controls.Add(new Label { Text = "Servicio", Location = new Point(12, 15), AutoSize = true });
            this.comboBoxServicio = new ComboBox { Location = new Point(100, 12), Size = new Size(180, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBoxServicio.SelectedIndexChanged += (s, e) => elegirServicio();
            Controls.Add(new Label { Text = "Producto", Location = new Point(12, 43), AutoSize = true });
            this.comboBoxProducto = new ComboBox { Location = new Point(100, 40), Size = new Size(180, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBoxProducto.SelectedIndexChanged += (s, e) => elegirProducto();
            this.pictureBoxLogo = new PictureBox { Location = new Point(295, 12), Size = new Size(80, 80), SizeMode = PictureBoxSizeMode.Zoom };
            this.textBoxTelefono = caja("Teléfono", 70);
            this.textBoxReferencia = caja("Referencia", 98);
            this.textBoxMonto = caja("Monto", 126);
            this.labelMensaje = new Label { Location = new Point(12, 156), Size = new Size(365, 32) };
            Button comprar = new Button { Text = "Comprar (F12)", Location = new Point(160, 192), Size = new Size(110, 28) };
            comprar.Click += (s, e) => { if (this.comprar() == null) Close(); };
            Button cerrar = new Button { Text = "Cerrar", Location = new Point(277, 192), Size = new Size(100, 28), DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { this.comboBoxServicio, this.comboBoxProducto, this.pictureBoxLogo, this.labelMensaje, comprar, cerrar });
            this.KeyPreview = true;
            this.KeyDown += (s, e) => { if (e.KeyCode == Keys.F12 && this.comprar() == null) Close(); };
            this.CancelButton = cerrar;
            this.ClientSize = new Size(390, 230);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Recargas y pago de servicios";
        }
    }
}
