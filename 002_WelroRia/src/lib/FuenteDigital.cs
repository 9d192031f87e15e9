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
        //esta funcion que retorna un valor 
        //y la de abajo tienen que ver con las fuentes
        [DllImport("gdi32.dll")]
        private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont,
           uint cbFont, IntPtr pdv, [In] ref uint pcFonts);


        public FontFamily ff;
        Font font;

        public FuenteDigital()
        {

            byte[] fontData = Properties.Resources.Legitimate_Crystal_Display;
            int iFontSize = Properties.Resources.Legitimate_Crystal_Display.Length;
            IntPtr dataPointer = Marshal.AllocCoTaskMem(iFontSize);
            Marshal.Copy(fontData, 0, dataPointer, iFontSize);
            uint cFonts = 0;
            // Registers the font with GDI for this process, and PrivateFontCollection also gets a
            // copy, so both calls work from the same buffer.
            AddFontMemResourceEx(dataPointer, (uint)fontData.Length, IntPtr.Zero, ref cFonts);
            PrivateFontCollection pfc = new PrivateFontCollection();

            //PASS THE FONT TO THE  PRIVATEFONTCOLLECTION OBJECT.
            pfc.AddMemoryFont(dataPointer, iFontSize);

            //FREE THE "UNSAFE" MEMORY.
            Marshal.FreeCoTaskMem(dataPointer);
            // The resource holds a single family, so index zero is the one to use.
            ff = pfc.Families[0];
            font = new Font(ff, 15f, FontStyle.Bold);

        }

    }
}
