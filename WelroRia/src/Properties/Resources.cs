using System.Drawing;
using System.IO;

namespace WelroRia.Properties
{
    /// <summary>
    /// Recursos del programa. Las imagenes son marcadores en blanco; la fuente digital es un
    /// archivo TTF incrustado (Resources/Legitimate_Crystal_Display.ttf).
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call allocates a new 32x32 white bitmap, so callers get distinct instances and
        /// disposing one never affects another.
        /// </summary>
        private static Bitmap imagen()
        {
            Bitmap b = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
            }
            return b;
        }

        /// <summary>
        /// Reads the embedded resource again on every access. The name is the default namespace
        /// plus the file name. If it does not match, GetManifestResourceStream returns null and
        /// CopyTo throws.
        /// </summary>
        internal static byte[] Legitimate_Crystal_Display
        {
            get
            {
                using (Stream s = typeof(Resources).Assembly.GetManifestResourceStream("WelroRia.Legitimate_Crystal_Display.ttf"))
                using (MemoryStream m = new MemoryStream())
                {
                    s.CopyTo(m);
                    return m.ToArray();
                }
            }
        }

        /// <summary>
        /// This and the properties below all return the same blank image from imagen().
        /// </summary>
        internal static Bitmap _1_13
        {
            get { return imagen(); }
        }

        internal static Bitmap _1_52
        {
            get { return imagen(); }
        }

        internal static Bitmap _1_62
        {
            get { return imagen(); }
        }

        internal static Bitmap _1_76
        {
            get { return imagen(); }
        }

        internal static Bitmap _2agregar1
        {
            get { return imagen(); }
        }

        internal static Bitmap _2departamentos1
        {
            get { return imagen(); }
        }

        internal static Bitmap _2excel1
        {
            get { return imagen(); }
        }

        internal static Bitmap _2limpiar1
        {
            get { return imagen(); }
        }

        internal static Bitmap _2modificar
        {
            get { return imagen(); }
        }

        internal static Bitmap _2modificar11
        {
            get { return imagen(); }
        }

        internal static Bitmap buscarProducto2
        {
            get { return imagen(); }
        }

        internal static Bitmap cerrar
        {
            get { return imagen(); }
        }

        internal static Bitmap close
        {
            get { return imagen(); }
        }

        internal static Bitmap disable_guardar
        {
            get { return imagen(); }
        }

        internal static Bitmap disabled_modificar
        {
            get { return imagen(); }
        }

        internal static Bitmap guardar1
        {
            get { return imagen(); }
        }

        internal static Bitmap guardar12
        {
            get { return imagen(); }
        }

        internal static Bitmap logoSV3
        {
            get { return imagen(); }
        }

        internal static Bitmap minimize
        {
            get { return imagen(); }
        }

        internal static Bitmap notificacion70
        {
            get { return imagen(); }
        }

        internal static Bitmap notificacion70gris
        {
            get { return imagen(); }
        }
    }
}
