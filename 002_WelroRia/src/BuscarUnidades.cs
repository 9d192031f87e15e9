using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia
{
    // Placeholder: filled by the issue that names this form.
    public partial class BuscarUnidades : Form
    {
        public BuscarUnidades(int comprobarExistencia)
        {
        }
        public string Codigo { get; set; }
        public string descripcion { get; set; }
    }
}
