/*
 * Builds 40-column ticket lines and writes them, or fixed control byte sequences, to the path held
 * in impresora. The formatting methods only return strings, and callers pass them to imprimir,
 * which encodes them with code page 850 and sends the bytes. Each send opens and closes the path,
 * so impresora must be set before anything is sent.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace FuncGen
{
    /// <summary>
    /// Impresora de tickets de 40 columnas. impresora es la ruta a la que se envia el texto tal cual
    /// (la impresora compartida, un dispositivo o un archivo).
    /// </summary>
    public class Impresora
    {
        public string impresora;

        private void enviar(byte[] datos)
        {
            // Append mode keeps the earlier output when impresora is a plain file.
            using (FileStream f = new FileStream(impresora, FileMode.Append, FileAccess.Write))
            {
                f.Write(datos, 0, datos.Length);
            }
        }

        public void imprimir(string texto)
        {
            enviar(Encoding.GetEncoding(850).GetBytes(texto));
        }

        public void abreCajon()
        {
            enviar(new byte[] { 27, 112, 0, 25, 250 });
        }

        public void cortaTicket()
        {
            enviar(new byte[] { 10, 10, 10, 29, 86, 1 });
        }

        public string TextoExtremos(string par1, string par2)
        {
            if (par1.Length > 19) par1 = par1.Remove(19);
            if (par2.Length > 20) par2 = par2.Remove(20);
            // The left text is cut to 19 characters and the right to 20, so at least one space
            // always separates them; for example, 'TOTAL' and '12.50' give 'TOTAL', 30 spaces and
            // '12.50', which is 40 characters.
            return par1 + par2.PadLeft(40 - par1.Length, ' ') + "\n";
        }

        public string textoDerecha(string texto)
        {
            if (texto.Length > 40) texto = texto.Remove(40);
            return texto.PadLeft(40, ' ') + "\n";
        }

        public string imprimirDescripcionArticulo(string descripcion)
        {
            string nuevaDescripcion = descripcion;
            // Long descriptions are shortened word by word to four letters each and then cut to 40
            // characters; 'CHOCOLATE' becomes 'CHOC '. A description of 40 characters or fewer
            // prints unchanged.
            if (descripcion.Length > 40)
            {
                nuevaDescripcion = "";
                foreach (string palabra in descripcion.Split(' '))
                {
                    nuevaDescripcion += (palabra.Length > 4 ? palabra.Remove(4) : palabra) + " ";
                }
                if (nuevaDescripcion.Length > 40) nuevaDescripcion = nuevaDescripcion.Remove(40);
            }
            return nuevaDescripcion + "\n";
        }

        public string imprimirDetalleAbono(int noTicket, double importe, double abono, double saldo)
        {
            // Fixed columns of 8, 11, 10 and 11 characters, 40 in all; a number wider than its
            // column pushes the line past 40.
            return noTicket.ToString().PadLeft(8, ' ')
                + importe.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(11, ' ')
                + abono.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(10, ' ')
                + saldo.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(11, ' ') + "\n";
        }
    }
}
