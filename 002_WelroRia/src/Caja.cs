using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia
{
    // Placeholder: filled by the issue that names this form.
    public partial class Caja : Form
    {
        public Caja()
        {
        }
    }
}
