/*
 * Static helpers for WinForms screens: they place controls by absolute coordinates, escape text
 * for RowFilter LIKE patterns, clear text boxes through nested containers, and convert between
 * DateTime values and milliseconds since the Unix epoch. getFecha reverses getMilisegundos, so a
 * local time turned into milliseconds comes back as the same local time.
 */
using System;
using System.Windows.Forms;

namespace WelroRia.lib
{
    class Herramientas2
    {
        /// <summary>
        /// Agrega al contenedor un control con su texto, posicion y tamaño, y lo devuelve.
        /// </summary>
        public static T agregar<T>(Control padre, T c, string texto, int x, int y, int ancho, int alto) where T : Control
        {
            c.Text = texto;
            c.Location = new System.Drawing.Point(x, y);
            c.Size = new System.Drawing.Size(ancho, alto);
            padre.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Agrega una etiqueta en x y a su derecha, en xCaja, una caja de texto, que devuelve.
        /// </summary>
        public static TextBox cajaConEtiqueta(Control padre, string texto, int x, int xCaja, int y, int ancho)
        {
            // The label sits 3 pixels lower than the 20-pixel-high box so their text lines up;
            // AutoSize lets a long caption grow rightward, so xCaja must leave room for it.
            padre.Controls.Add(new Label { Text = texto, Location = new System.Drawing.Point(x, y + 3), AutoSize = true });
            return agregar(padre, new TextBox(), "", xCaja, y, ancho, 20);
        }

        /// <summary>
        /// El texto dentro de un LIKE de RowFilter: comillas dobladas y *, %, [ y ] entre corchetes,
        /// para que se tomen como texto y no como comodines.
        /// </summary>
        public static string textoParaFiltro(string texto)
        {
            // Example: 50%'s becomes 50[%]''s, which a filter such as LIKE '*50[%]''s*' then
            // matches literally.
            return System.Text.RegularExpressions.Regex.Replace(texto.Replace("'", "''"), @"[\[\]\*%]", "[$0]");
        }

        public static void limpiarTextBox(Control control)
        {
            foreach (Control c in control.Controls)
            {

                // Only TextBox controls are cleared; a TextBox is never searched for children, and
                // any other control is descended into only when it holds controls.
                if (c is TextBox)
                {
                    c.Text = "";
                }
                else
                {
                    if (c.Controls.Count > 0)
                    {
                        limpiarTextBox(c);
                    }
                }
            }
        }

        public static long getMilisegundo(DateTimePicker dateTimePicker)
        {
            // Taking Date keeps local midnight of the chosen day, which ToUniversalTime shifts to
            // UTC; in a zone six hours behind UTC the result lands 21,600,000 ms after that day's
            // UTC midnight.
            DateTime dateTime = dateTimePicker.Value.Date;
            long miliSegundos = (long)((dateTime.ToUniversalTime() -
                               new DateTime(1970, 1, 1)).TotalMilliseconds);
            return miliSegundos;
        }
        public static long getMilisegundo(DateTimePicker fechaPicker, DateTimePicker horaPicker)
        {
            // The date comes from the first picker and the hour, minute and second from the
            // second; milliseconds are dropped.
            DateTime dateTime = new DateTime(fechaPicker.Value.Year, fechaPicker.Value.Month, fechaPicker.Value.Day, horaPicker.Value.Hour, horaPicker.Value.Minute, horaPicker.Value.Second);
            long miliSegundos = (long)((dateTime.ToUniversalTime() -
                               new DateTime(1970, 1, 1)).TotalMilliseconds);
            return miliSegundos;
        }
        public static long getMilisegundos(System.DateTime fecha)
        {

            long miliSegundos = (long)((fecha.ToUniversalTime() -
                               new DateTime(1970, 1, 1)).TotalMilliseconds);
            return miliSegundos;
        }
        public static DateTime getFecha(long milisegundos)
        {

            DateTime startTime = DateTime.SpecifyKind(new DateTime(1970, 1, 1), DateTimeKind.Utc);

            // The count is read as UTC and then converted to local time.
            return startTime.AddMilliseconds(milisegundos).ToLocalTime();

        }
        public static void crearGuardarArchivo(string texto, string rutaConNombre)
        {
            // The file is created or overwritten, and this StreamWriter writes it as UTF-8.
            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(rutaConNombre);
            streamWriter.Write(texto);
            streamWriter.Close();
        }
    }
}
