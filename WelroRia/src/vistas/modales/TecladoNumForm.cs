/*
 * On-screen numeric keypad bound to either a TextBox or a DataGridViewCell, depending on the
 * constructor used. Every key goes through pulsar, which reads and writes through the texto
 * property, so the target's type is handled in one place. Building a keypad first closes every
 * open TecladoNumForm and TecladoAlfaForm. A keypad bound to a TextBox closes itself when that box
 * is disposed.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace WelroRia.vistas.modales
{
    /// <summary>
    /// Teclado numerico en pantalla: escribe digitos y un punto en la caja de texto o la celda para
    /// la que se abrio, con retroceso y cerrar.
    /// </summary>
    public class TecladoNumForm : Form
    {
        private TextBox textBox;
        private DataGridViewCell cell;

        public TecladoNumForm(TextBox textBox)
        {
            this.textBox = textBox;
            iniciar();
            // Closes only if the keypad has not been disposed yet.
            textBox.Disposed += (s, e) => { if (!IsDisposed) Close(); };
        }

        public TecladoNumForm(DataGridViewCell cell)
        {
            this.cell = cell;
            iniciar();
        }

        private void iniciar()
        {
            // Runs before InitializeComponent, so the other keyboards close before this one is
            // built.
            cerrarTeclados();
            InitializeComponent();
        }

        /// <summary>
        /// Only one on-screen keyboard at a time: a new one closes those still open.
        /// </summary>
        internal static void cerrarTeclados()
        {
            // ToList takes a snapshot first, because closing a form changes Application.OpenForms
            // during the loop.
            foreach (Form teclado in Application.OpenForms.Cast<Form>().Where(f => f is TecladoNumForm || f is TecladoAlfaForm).ToList())
            {
                teclado.Close();
            }
        }

        private string texto
        {
            // For a cell, a null value reads as "" through Convert.ToString.
            get { return textBox != null ? textBox.Text : Convert.ToString(cell.Value, CultureInfo.InvariantCulture); }
            set
            {
                if (textBox != null)
                {
                    textBox.Text = value;
                    // Moves the caret to the end, so the next key appends after it.
                    textBox.SelectionStart = value.Length;
                }
                else if (cell.ValueType == null || cell.ValueType == typeof(string) || cell.ValueType == typeof(object))
                {
                    // Text-like or untyped cells take the raw string, so a lone "." can be stored
                    // as is.
                    cell.Value = value;
                }
                else
                {
                    // A numeric cell keeps a number; an empty or lone point counts as zero.
                    double numero;
                    // The TryParse result is ignored: on failure numero is 0, so "" or "." store
                    // 0.
                    double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out numero);
                    // Converts to the cell's type, unwrapping Nullable; "12" in an int? cell
                    // stores 12, and "1.5" in an int cell rounds to 2.
                    cell.Value = Convert.ChangeType(numero, Nullable.GetUnderlyingType(cell.ValueType) ?? cell.ValueType, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Types a key: a digit, "." (only one), "←" deletes the last character.
        /// </summary>
        public void pulsar(string tecla)
        {
            string actual = texto;
            if (tecla == "←")
            {
                // Backspace on empty text does nothing.
                if (actual.Length > 0)
                {
                    texto = actual.Substring(0, actual.Length - 1);
                }
            }
            else if (tecla != "." || !actual.Contains("."))
            {
                // Reached for digits and for a first point; "3.5" followed by "." stays "3.5".
                texto = actual + tecla;
            }
        }

        /// <summary>
        /// Keys go three per row: column i % 3 and row i / 3, so index 10 (".") lands at (65, 155).
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            string[] teclas = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "←" };
            for (int i = 0; i < teclas.Length; i++)
            {
                Button tecla = new Button();
                tecla.Text = teclas[i];
                tecla.Location = new Point(5 + (i % 3) * 60, 5 + (i / 3) * 50);
                tecla.Size = new Size(55, 45);
                tecla.TabStop = false;
                tecla.Click += (s, e) => pulsar(((Button)s).Text);
                this.Controls.Add(tecla);
            }
            Button cerrar = new Button();
            cerrar.Text = "Cerrar";
            cerrar.Location = new Point(5, 205);
            cerrar.Size = new Size(175, 40);
            cerrar.TabStop = false;
            cerrar.Click += (s, e) => Close();
            this.Controls.Add(cerrar);
            this.ClientSize = new Size(185, 250);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Text = "Teclado";
            this.ResumeLayout(false);
        }
    }
}
