/*
 * Shrinks images to fit a 200-pixel box, flattening them onto a white background, and converts
 * images to and from byte arrays with JPEG encoding.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace WelroRia.lib
{
    class Imagen
    {

        public static Image RedimensionarImagen(Image img)
        {

            int altura = img.Height;
            int anchura = img.Width;

            int nuevaAltura;
            int nuevaAnchura;
            // The longer side becomes 200 and the other keeps its proportion by integer division,
            // at least 1 pixel; 400x300 becomes 200x150, while an image with no side over 200
            // keeps its size.
            if (altura >= anchura)
            {
                if (altura > 200)
                {
                    nuevaAltura = 200;
                    nuevaAnchura = Math.Max(1, anchura * 200 / altura);
                }
                else
                {
                    nuevaAltura = altura;
                    nuevaAnchura = anchura;
                    Console.WriteLine("");
                }

            }
            else
            {
                if (anchura > 200)
                {
                    nuevaAnchura = 200;
                    nuevaAltura = Math.Max(1, altura * 200 / anchura);
                }
                else
                {
                    nuevaAltura = altura;
                    nuevaAnchura = anchura;
                    Console.WriteLine("");
                }

            }
            // A new bitmap is drawn only when both sides change; for 201 wide by 1 high, which
            // would give 200 by 1, the original image is returned.
            if (altura != nuevaAltura && anchura != nuevaAnchura)
            {

                Bitmap bp = new Bitmap(img, nuevaAnchura, nuevaAltura);
                Graphics gp = Graphics.FromImage(bp);
                gp.InterpolationMode = InterpolationMode.HighQualityBilinear;


                gp.DrawImage(img, 0, 0, bp.Width, bp.Height);
                gp.Dispose();
                // The scaled copy is disposed because only its flattened copy is returned.
                Bitmap fondoBlanco = transparentColor(bp, Color.White);
                bp.Dispose();
                return fondoBlanco;
            }
            return img;


        }


        public static byte[] imageToByteArray(System.Drawing.Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // JPEG has no alpha channel, so any transparency is lost in the bytes.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            return ms.ToArray();
        }

        //convertir el arreglo de byte en imagen
        public static System.Drawing.Image byteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            // The stream stays open because GDI+ reads from it for as long as the image is in use.
            return System.Drawing.Image.FromStream(ms);
        }

        public static Bitmap transparentColor(Bitmap bmp1, Color target)
        {
            Bitmap bmp2 = new Bitmap(bmp1.Width, bmp1.Height);
            Rectangle rect = new Rectangle(Point.Empty, bmp1.Size);
            using (Graphics g = Graphics.FromImage(bmp2))
            {


                // Clearing to the target color before drawing the source unscaled makes its
                // transparent areas take that color.
                g.Clear(target);
                g.DrawImageUnscaledAndClipped(bmp1, rect);
            }
            return bmp2;
        }


    }
}
