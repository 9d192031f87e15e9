using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia.vistas
{
    // Placeholder: filled by the issue that names this form.
    public partial class Basculas : Form
    {
        public Basculas()
        {
        }
    }
}
