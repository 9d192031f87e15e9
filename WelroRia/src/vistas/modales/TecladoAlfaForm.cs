using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Teclado alfanumerico en pantalla (unos 615 px de ancho): escribe letras, digitos y espacio en
    /// la caja de texto para la que se abrio, con retroceso y cerrar.
    /// </summary>
    public class TecladoAlfaForm : Form
    {
        private TextBox textBox;

        public TecladoAlfaForm(TextBox textBox)
        {
            this.textBox = textBox;
            TecladoNumForm.cerrarTeclados();
            InitializeComponent();
            textBox.Disposed += (s, e) => { if (!IsDisposed) Close(); };
        }

        /// <summary>
        /// Types a key at the end of the box; "←" deletes the last character, "Espacio" a space.
        /// </summary>
        public void pulsar(string tecla)
        {
            string texto = textBox.Text;
            if (tecla == "←")
            {
                texto = texto.Length > 0 ? texto.Substring(0, texto.Length - 1) : texto;
            }
            else
            {
                texto += tecla == "Espacio" ? " " : tecla;
            }
            textBox.Text = texto;
            textBox.SelectionStart = textBox.Text.Length;
        }

        private void agregarTecla(string texto, int x, int y, int ancho)
        {
            Button tecla = new Button();
            tecla.Text = texto;
            tecla.Location = new Point(x, y);
            tecla.Size = new Size(ancho, 45);
            tecla.TabStop = false;
            tecla.Click += (s, e) => { if (texto == "Cerrar") Close(); else pulsar(texto); };
            this.Controls.Add(tecla);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            string[] filas = { "1234567890", "QWERTYUIOP", "ASDFGHJKLÑ", "ZXCVBNM" };
            for (int f = 0; f < filas.Length; f++)
            {
                for (int i = 0; i < filas[f].Length; i++)
                {
                    agregarTecla(filas[f][i].ToString(), 5 + i * 60 + (f == 3 ? 30 : 0), 5 + f * 50, 55);
                }
            }
            agregarTecla("←", 455, 155, 145);
            agregarTecla("Espacio", 95, 205, 355);
            agregarTecla("Cerrar", 455, 205, 145);
            this.ClientSize = new Size(605, 255);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Text = "Teclado";
            this.ResumeLayout(false);
        }
    }
}
