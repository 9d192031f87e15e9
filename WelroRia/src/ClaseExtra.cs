/*
 * Keyboard filters, a placeholder helper, a tab-separated export and number checks, used by forms
 * through one Extras instance. The KeyPress filters decide by setting e.Handled, so they must run
 * inside a KeyPress handler before the key reaches the text box. The two dt/datagridview filters
 * cast sender to TextBox and e to KeyPressEventArgs, and throw if given anything else. The export
 * replaces every '.' with ',', while EsNumero and EsNumeroEntero parse with '.' as the decimal
 * point.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using SpreadsheetLight;

namespace WelroRia
{

    class Extras
    {

        /// <summary>
        /// texto must be the box's current text, because it alone decides whether a second '.' is
        /// refused. Example: "3.1" already holds a point, so another "." is blocked; "31" accepts
        /// it. A minus sign is always refused.
        /// </summary>
        public void solo_numeros(object sender, KeyPressEventArgs e, string texto)
        {
            // Solo 1 punto decimal 
            if (Char.IsDigit(e.KeyChar))
            {
                e.Handled = false;
            }
            else if (Char.IsControl(e.KeyChar))//permitir teclas de control como retroceso 
            {
                e.Handled = false;
            }
            else if (Char.IsSeparator(e.KeyChar))//no permitir espacios 
            {
                e.Handled = true;
            }
            else
            {
                //el resto de teclas pulsadas se desactivan 
                if (e.KeyChar.ToString() == "." && texto.IndexOf(".") == -1)
                    e.Handled = false;
                else
                    e.Handled = true;
            }
        }

        public void solo_numeros_enteros(object sender, KeyPressEventArgs e, string texto)
        {
            if (Char.IsDigit(e.KeyChar))
            {
                e.Handled = false;
            }
            else if (Char.IsControl(e.KeyChar))//permitir teclas de control como retroceso 
            {
                e.Handled = false;
            }
            else if (Char.IsSeparator(e.KeyChar))//no permitir espacios 
            {
                e.Handled = true;
            }
            else
            {
                //el resto de teclas pulsadas se desactivan 
                e.Handled = true;
            }
        }

        /// <summary>
        /// Unlike solo_numeros, only backspace (code 8) passes among control keys, and the point
        /// check reads the box's own Text.
        /// </summary>
        public void numeros_flotantes_datagridview(object sender, EventArgs e)
        {
            char caracter = ((KeyPressEventArgs)e).KeyChar;
            TextBox control = (TextBox)sender;

            if (Char.IsDigit(caracter))
            {
                ((KeyPressEventArgs)e).Handled = false;
            }
            else if (caracter == 8)
            {
                ((KeyPressEventArgs)e).Handled = false;
            }
            else if (caracter == '.' && control.Text.IndexOf(".") == -1)
            {
                ((KeyPressEventArgs)e).Handled = false;
            }
            else
            {
                ((KeyPressEventArgs)e).Handled = true;
            }
        }

        public void limitar_numero_caracteres_dt(object sender, EventArgs e, int numero_caracteres)
        {
            char caracter = ((KeyPressEventArgs)e).KeyChar;
            TextBox control = (TextBox)sender;

            if (caracter == 8)
            {
                ((KeyPressEventArgs)e).Handled = false;
                return;
            }

            // When under the limit, Handled is left unchanged, so another filter can still block
            // the key. Example: limit 5 and "12345" blocks a sixth key.
            if (control.Text.Length >= numero_caracteres)
            {
                ((KeyPressEventArgs)e).Handled = true;
            }
        }

        /// <summary>
        /// Writes every value followed by a tab, so each line ends with a trailing tab.
        /// </summary>
        public void ExportarExcelDataTable(DataTable dt, string RutaExcel)
        {
            //declarar StringBuilder que contendra los datos del archivo
            StringBuilder sb = new StringBuilder();

            //Guardar nombres de columna
            foreach (DataColumn col in dt.Columns)
            {
                sb.Append(col.ColumnName);
                sb.Append("\t");
            }
            sb.Append("\n");

            //Guardar fila por fila
            foreach (DataRow row in dt.Rows)
            {
                foreach (object item in row.ItemArray)
                {
                    // Line breaks become spaces so a value never splits a row. The comma swap hits
                    // every value, text included: "3.5" becomes "3,5" and "a.b" becomes "a,b".
                    sb.Append(item.ToString().Replace('\n', ' ').Replace('\r', ' ').Replace('.', ','));//reemplazar . por ,  si se tiene numerod decimales
                    sb.Append("\t");
                }
                sb.Append("\n");
            }

            // An existing file at RutaExcel is overwritten.
            StreamWriter sw = new StreamWriter(RutaExcel);
            sw.Write(sb.ToString());
            sw.Close();
        }

        public void agregarPlaceHolder(TextBox tb, string texto)
        {
            tb.ForeColor = Color.LightGray;
            tb.Font = new Font("Arial", 12, FontStyle.Italic, GraphicsUnit.Point, 0);
            tb.Text = texto;
            tb.SelectAll();

            // Clears only text equal to the placeholder, so typing exactly that text also gets
            // cleared on the next focus.
            EventHandler enter = new EventHandler((s, e) =>
            {
                if (((TextBox)s).Text.Equals(texto))
                {
                    ((TextBox)s).ForeColor = SystemColors.GrayText;
                    ((TextBox)s).Font = new Font("Arial", 12);
                    ((TextBox)s).Text = "";
                }

            });

            EventHandler leave = new EventHandler((s, e) =>
            {
                if (string.IsNullOrWhiteSpace(((TextBox)s).Text))
                {
                    ((TextBox)s).ForeColor = Color.LightGray;
                    ((TextBox)s).Font = new Font("Arial", 12, FontStyle.Italic, GraphicsUnit.Point, 0);
                    ((TextBox)s).Text = texto;
                }

            });

            // Each call adds new handlers; calling twice on one box stacks them.
            tb.GotFocus += enter;
            tb.LostFocus += leave;
        }

        public bool EsNumero(string texto)
        {
            double numero;
            // Float allows a sign, whitespace and exponent but no thousands separator: "1e3"
            // passes, "1,5" fails.
            return double.TryParse(texto, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numero);
        }

        public bool EsNumeroEntero(string texto)
        {
            // "5", "0.00" and "5.000" are whole numbers; "5.5" is not.
            decimal numero;
            // Integer style permits sign and whitespace, so "-7" passes; no exponent, so "1e3"
            // fails, as do values too large for decimal.
            return decimal.TryParse(texto, System.Globalization.NumberStyles.Integer | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out numero)
                && numero == decimal.Truncate(numero);
        }
    }
}
