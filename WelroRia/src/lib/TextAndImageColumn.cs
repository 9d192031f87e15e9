/*
 * A grid column whose cells use a TextAndImageCell template and whose Image property reserves left
 * padding equal to the image width, so the cell text starts past the image.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace WelroRia.lib
{
    internal class TextAndImageColumn : DataGridViewTextBoxColumn
    {
        public TextAndImageColumn()
            : base()
        {
            // Sets TextAndImageColumn's CellTemplate to a TextAndImageCell.
            this.CellTemplate = new TextAndImageCell();
        }



        public override object Clone()
        {
            // The base Clone copies only the standard column properties, so the image and its size
            // are copied here for the clone to keep them.
            TextAndImageColumn c = base.Clone() as TextAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get
            {
                return this.imageValue;
            }
            set
            {
                // Assigning the same image again changes nothing; a new image replaces only the
                // left padding, keeping the inherited top, right and bottom, and padding is set
                // only when an inherited style is available.
                if (this.Image != value)
                {
                    this.imageValue = value;
                    this.imageSize = value.Size;
                    if (this.InheritedStyle != null)
                    {
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        this.DefaultCellStyle.Padding = new Padding(
                            this.imageSize.Width, inheritedPadding.Top,
                            inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }

        // Return the cell template as a TextAndImageCell.
        private TextAndImageCell TextAndImageCellTemplate
        {
            get
            {
                return this.CellTemplate as TextAndImageCell;
            }
        }

        // Expose the cell Image size to the internal layout functions.
        internal Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
        }

        private Image imageValue;
        private Size imageSize;




    }
}
