using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia.vistas.modales
{
    // Placeholder: filled by the issue that names this form.
    public partial class TecladoNumForm : Form
    {
        public TecladoNumForm(TextBox textBox)
        {
        }
        public TecladoNumForm(DataGridViewCell cell)
        {
        }
    }
}
