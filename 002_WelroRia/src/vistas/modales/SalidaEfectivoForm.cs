using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia.vistas.modales
{
    // Placeholder: filled by the issue that names this form.
    public partial class SalidaEfectivoForm : Form
    {
        public SalidaEfectivoForm()
        {
        }
    }
}
