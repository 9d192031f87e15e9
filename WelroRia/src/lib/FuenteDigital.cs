using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Drawing.Printing;
using WelroRia.Properties;

namespace WelroRia.lib
{
    /// <summary>
    /// Loads the embedded digital display font into memory so it can be used without installing it
    /// on the machine.
    /// </summary>
    class FuenteDigital
    {
        // The collection and the font's memory are kept for the life of the process, since
        // GDI+ reads the font from that memory whenever it draws.
        static PrivateFontCollection pfc;
        static IntPtr dataPointer;

        public FontFamily ff;
        Font font;

        public FuenteDigital()
        {

            byte[] fontData = Properties.Resources.Legitimate_Crystal_Display;
            int iFontSize = Properties.Resources.Legitimate_Crystal_Display.Length;
            if (pfc == null)
            {
            dataPointer = Marshal.AllocCoTaskMem(iFontSize);
            Marshal.Copy(fontData, 0, dataPointer, iFontSize);
            pfc = new PrivateFontCollection();

            //PASS THE FONT TO THE  PRIVATEFONTCOLLECTION OBJECT.
            pfc.AddMemoryFont(dataPointer, iFontSize);
            }
            // The resource holds a single family, so index zero is the one to use.
            ff = pfc.Families[0];
            try { float alto = new Font(ff, 15f).GetHeight(); }
            catch (ArgumentException)
            {
                // libgdiplus (Mono) neither measures nor draws a font loaded from memory; the same
                // family installed on the system (fonts-dseg) draws. Without it, the caller falls back.
                ff = new FontFamily(pfc.Families[0].Name);
                if (ff.Name != pfc.Families[0].Name) throw new ArgumentException("Fuente no instalada: " + pfc.Families[0].Name);
            }
            font = new Font(ff, 15f, FontStyle.Bold);

        }

    }
}
