/*
 * Formats lines for a 32-character-wide ticket printer: each method returns one line ending in a
 * newline, with fields padded by spaces to fixed columns and numbers written with
 * invariant-culture decimal points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace WelroRia.lib
{
    class Impresora2
    {
        public string TextoExtremos32(string par1, string par2)
        {
            string result = "";

            int lon = par1.Length;
            if (lon > 15)
            {
                int dif = lon - 15;
                par1 = par1.Remove(15, dif);
            }
            result = par1;
            lon = par2.Length;
            if (lon > 16)
            {
                int dif = lon - 16;

                par2 = par2.Remove(16, dif);
            }
            // The left text keeps at most 15 characters and the right at most 16, so at least one
            // space separates them; "Total" and "125.50" get 21 spaces between.
            lon = 32 - (par1.Length + par2.Length);
            for (int i = 0; i < lon; i++)
            {
                result += " ";
            }
            result += par2;
            return result + "\n";

        }
        public string imprimirDescripcionArticulo32(string descripcion)
        {

            string nuevaDescripcion = "";
            if (descripcion.Length > 32)
            {

                // A longer description keeps the first 4 letters of each space-separated word, and
                // the joined result is cut to 32; "Refresco de cola sabor original tamaño
                // familiar" becomes "Refr de cola sabo orig tama fami".
                string[] palabras = descripcion.Split(' ');

                foreach (string palabra in palabras)
                {
                    string palabraMin = "";
                    if (palabra.Length > 4)
                    {
                        palabraMin = palabra.Remove(4);
                    }
                    else
                    {
                        palabraMin = palabra;
                    }
                    nuevaDescripcion = nuevaDescripcion + palabraMin + " ";
                }
                if (nuevaDescripcion.Length > 32)
                {
                    nuevaDescripcion = nuevaDescripcion.Remove(32);
                }


            }
            else
            {
                nuevaDescripcion = descripcion;

            }
            return nuevaDescripcion + "\n";
        }
        public string imprimirCantidadArticulo32(double cant, double precio, double total)
        {

            // The columns are 9 for quantity, 11 for price and 12 for total, 32 in all; PadLeft
            // never cuts, so a wider number pushes the line past 32.
            string line = cant.ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture).PadLeft(9, ' ')
               + precio.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(11, ' ');

            Console.WriteLine("total:" + total);
            Console.WriteLine("total2:" + total.ToString("N2"));
            // The total is truncated, not rounded, to two decimals through decimal, so 12.349
            // prints as 12.34; a double too large for decimal throws OverflowException.
            line += (Math.Truncate((decimal)total * 100) / 100).ToString("0.00", CultureInfo.InvariantCulture).PadLeft(12, ' ') + "\n";
            return line;

        }
        public string imprimirDetalleAbono32(int noTicket, double importe, double abono, double saldo)
        {

            string nuevaDescripcion = noTicket.ToString().PadLeft(6, ' ');

            nuevaDescripcion += importe.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(9, ' ');

            // Above 99999 the payment keeps one decimal so it still fits its 8 columns: 123456.78
            // prints as 123456.8.
            if (abono > 99999)
            {
                nuevaDescripcion += abono.ToString("0.0", CultureInfo.InvariantCulture).PadLeft(8, ' ');

            }
            else
            {
                nuevaDescripcion += abono.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(8, ' ');

            }

            nuevaDescripcion += saldo.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(9, ' ');

            return nuevaDescripcion + "\n";
        }

        public string textoDerecha32(string texto)
        {
            int lon = texto.Length;
            if (texto.Length > 32)
            {
                // Text over 32 keeps its first 32 characters; shorter text is right-aligned, so
                // "Gracias" gets 25 leading spaces.
                return texto.Remove(32, lon - 32) + "\n";
            }
            else if (texto.Length == 32)
            {
                return texto + "\n";
            }
            else
            {
                int espacios = 32 - texto.Length;
                for (int i = 0; i < espacios; i++)
                {
                    texto = " " + texto;
                }
                return texto + "\n";
            }
        }
    }
}
