/*
 * Paints a text cell normally and then draws its owning column's image over the top-left corner of
 * the cell.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelroRia.lib
{
    /// <summary>
    /// Celda de TextAndImageColumn: dibuja la imagen de su columna a la izquierda del texto.
    /// </summary>
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base paint runs first so the image is drawn over the background, borders and
            // text; in the reverse order the background would cover the image.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);
            // A cell that sits in any other column type, or in a column without an image, paints
            // as a plain text cell.
            TextAndImageColumn columna = this.OwningColumn as TextAndImageColumn;
            if (columna != null && columna.Image != null)
            {
                // The container saves the graphics state, so the clip set next is undone at
                // EndContainer and does not cut off later cells.
                System.Drawing.Drawing2D.GraphicsContainer contenedor = graphics.BeginContainer();
                graphics.SetClip(cellBounds);
                // The image is drawn at its own size from the cell's corner, and anything beyond
                // the cell bounds is clipped.
                graphics.DrawImageUnscaled(columna.Image, cellBounds.Location);
                graphics.EndContainer(contenedor);
            }
        }
    }
}
