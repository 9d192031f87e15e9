/*
 * Opens the on-screen numeric or alphabetic keyboard forms beside the control being edited, only
 * when Principal.USAR_TECLADO_TOUCH is set; each call creates and shows a new non-modal form, so
 * the caller keeps running.
 */
using System.Windows.Forms;
using System.Drawing;
using WelroRia.vistas.modales;

namespace WelroRia.lib
{
    class Teclado
    {
        public static void mostrarNumerico(DataGridViewCell cell, int x, int y)
        {
            if (Principal.USAR_TECLADO_TOUCH)
            {
                TecladoNumForm tecladoNumForm = new TecladoNumForm(cell);
                // The caller supplies the screen position, and for a grid cell no Enabled or
                // ReadOnly check is made.
                tecladoNumForm.StartPosition = FormStartPosition.Manual;
                tecladoNumForm.Location = new Point(x, y);
                tecladoNumForm.Show();
            }


        }
        public static void mostrarNumerico(TextBox textBox)
        {
            if (Principal.USAR_TECLADO_TOUCH)
            {
                if (textBox.Enabled && !textBox.ReadOnly)
                {
                    int x = 0;
                    int y = 0;

                    // The keyboard opens 40 pixels right of the box's left edge and just below it,
                    // in screen coordinates.
                    Point point = textBox.PointToScreen(Point.Empty);
                    x = point.X + 40;
                    y = point.Y + textBox.Height;

                    TecladoNumForm tecladoNumForm = new TecladoNumForm(textBox);
                    tecladoNumForm.StartPosition = FormStartPosition.Manual;
                    tecladoNumForm.Location = new Point(x, y);
                    tecladoNumForm.Show();
                }
            }



        }
        public static void mostrarAlfa(TextBox textBox)
        {
            if (Principal.USAR_TECLADO_TOUCH)
            {
                if (textBox.Enabled && !textBox.ReadOnly)
                {
                    int x = 0;
                    int y = 0;

                    Point point = textBox.PointToScreen(Point.Empty);
                    x = point.X + 40;
                    y = point.Y + textBox.Height;
                    // The keyboard is moved left so its assumed 615-pixel width ends inside
                    // Principal.TAMANO_X; with 1024 and x at 640, x becomes 408. A TAMANO_X of 0
                    // skips this.
                    if ((Principal.TAMANO_X < (x + 615)) && Principal.TAMANO_X > 0)
                    {
                        x = Principal.TAMANO_X - 616;
                    }

                    TecladoAlfaForm tecladoAlfaForm = new TecladoAlfaForm(textBox);
                    tecladoAlfaForm.StartPosition = FormStartPosition.Manual;
                    tecladoAlfaForm.Location = new Point(x, y);
                    tecladoAlfaForm.Show();
                }
            }



        }
    }
}
