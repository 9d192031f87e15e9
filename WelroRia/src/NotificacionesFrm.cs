using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WelroRia.lib;
using WelroRia.modelos;

namespace WelroRia
{
    /// <summary>
    /// Notificaciones no leidas del usuario, o las ultimas 30. Al verlas se marcan como leidas.
    /// </summary>
    public class NotificacionesFrm : Form
    {
        private DataGridView dataGridViewNotificaciones;
        private CheckBox checkBoxUltimas;
        private NotificacionesModelo modelo = new NotificacionesModelo();

        public NotificacionesFrm()
        {
            InitializeComponent();
            mostrar();
        }

        /// <summary>
        /// Llena la tabla sin etiquetas HTML y mueve la marca de leidas del usuario a la mas nueva.
        /// </summary>
        public void mostrar()
        {
            DataTable tabla = checkBoxUltimas.Checked ? modelo.getUltimasRecibidas() : modelo.getUltimas(Principal.usuario);
            dataGridViewNotificaciones.Rows.Clear();
            foreach (DataRow fila in tabla.Rows)
            {
                string mensaje = Regex.Replace(fila["mensaje"].ToString(), "<[^>]*>", "");
                dataGridViewNotificaciones.Rows.Add(Convert.ToInt32(fila["tipo"]) == 1 ? "Sistema" : "Aviso", mensaje, fila["fecha"]);
            }
            if (tabla.Rows.Count > 0)
            {
                modelo.actualizarUltimaDeUsuario(Convert.ToInt32(tabla.Rows[0]["id"]), Principal.usuario);
            }
        }

        private void checkBoxUltimas_CheckedChanged(object sender, EventArgs e)
        {
            mostrar();
        }

        private void InitializeComponent()
        {
            this.checkBoxUltimas = new CheckBox { Text = "Ver las últimas 30", Location = new Point(12, 10), AutoSize = true };
            this.checkBoxUltimas.CheckedChanged += new EventHandler(this.checkBoxUltimas_CheckedChanged);
            this.dataGridViewNotificaciones = new DataGridView { Location = new Point(12, 38), Size = new Size(660, 320), AllowUserToAddRows = false,
                ReadOnly = true, RowHeadersVisible = false, AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells };
            TextAndImageColumn tipo = new TextAndImageColumn { HeaderText = "Tipo", Width = 110 };
            tipo.Image = new Bitmap(Properties.Resources.notificacion70, 20, 20);
            this.dataGridViewNotificaciones.Columns.Add(tipo);
            this.dataGridViewNotificaciones.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Mensaje", Width = 400,
                DefaultCellStyle = new DataGridViewCellStyle { WrapMode = DataGridViewTriState.True } });
            this.dataGridViewNotificaciones.Columns.Add("fecha", "Fecha");
            this.Controls.AddRange(new Control[] { this.checkBoxUltimas, this.dataGridViewNotificaciones });
            this.ClientSize = new Size(685, 370);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Notificaciones";
        }
    }
}
