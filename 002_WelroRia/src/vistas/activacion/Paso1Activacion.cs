using System;
using System.Data;
using System.Windows.Forms;

namespace WelroRia.vistas.activacion
{
    // Placeholder: filled by the issue that names this form.
    public partial class Paso1Activacion : Form
    {
        public Paso1Activacion(bool alIniciar)
        {
        }
    }
}
