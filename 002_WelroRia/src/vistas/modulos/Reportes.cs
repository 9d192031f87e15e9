using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia.vistas.modulos
{
    // Placeholder: filled by the issue that names this form.
    public partial class Reportes : Form
    {
        public Reportes()
        {
        }
    }
}
