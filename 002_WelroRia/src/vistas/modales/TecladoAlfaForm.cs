using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia.vistas.modales
{
    // Placeholder: filled by the issue that names this form.
    public partial class TecladoAlfaForm : Form
    {
        public TecladoAlfaForm(TextBox textBox)
        {
        }
    }
}
