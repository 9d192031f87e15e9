/*
 * Reads the scale label text from config.json through ConfigJsonModelo and writes the edited text
 * back with updateEtiqueta. Enter triggers the save through AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelroRia.modelos;

namespace WelroRia.vistas
{
    /// <summary>
    /// Etiqueta de la bascula guardada en config.json.
    /// </summary>
    public class EtiquetaBascula : Form
    {
        private TextBox textBoxEtiqueta;
        private Button buttonGuardar;

        public EtiquetaBascula()
        {
            InitializeComponent();
            textBoxEtiqueta.Text = new ConfigJsonModelo().getConfig().etiqueta;
        }

        public void guardar()
        {
            new ConfigJsonModelo().updateEtiqueta(textBoxEtiqueta.Text);
        }

        private void buttonGuardar_Click(object sender, EventArgs e)
        {
            // The text is saved exactly as typed, including when empty; the message is shown and
            // the form then closes.
            guardar();
            MessageBox.Show("Etiqueta guardada", "Atención");
            Close();
        }

        private void InitializeComponent()
        {
            this.textBoxEtiqueta = new TextBox { Location = new Point(15, 35), Size = new Size(300, 20) };
            this.buttonGuardar = new Button { Text = "Guardar", Location = new Point(225, 65), Size = new Size(90, 28) };
            this.buttonGuardar.Click += new EventHandler(this.buttonGuardar_Click);
            this.Controls.AddRange(new Control[] { new Label { Text = "Etiqueta de báscula", Location = new Point(15, 12), AutoSize = true },
                this.textBoxEtiqueta, this.buttonGuardar });
            this.AcceptButton = this.buttonGuardar;
            this.ClientSize = new Size(330, 105);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Etiqueta de báscula";
        }
    }
}
