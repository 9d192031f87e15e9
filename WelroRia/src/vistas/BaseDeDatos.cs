/*
 * Backs up the database by running mysqldump with the server, port, user and database name taken
 * from Principal.string_conector. The password is passed in the MYSQL_PWD environment variable
 * instead of the argument string. respaldar writes its outcome to labelSaldo's counterpart
 * labelMensaje and returns whether mysqldump exited with code 0.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace WelroRia.vistas
{
    /// <summary>
    /// Respaldo de la base de datos a un archivo con mysqldump.
    /// </summary>
    public class BaseDeDatos : Form
    {
        private Button buttonRespaldar;
        private Label labelMensaje;

        public BaseDeDatos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Respalda la base a archivo; devuelve true si se escribio. labelMensaje dice donde
        /// quedo o por que fallo.
        /// </summary>
        public bool respaldar(string archivo)
        {
            MySqlConnectionStringBuilder con = new MySqlConnectionStringBuilder(Principal.string_conector);
            // --single-transaction dumps InnoDB tables from one consistent snapshot, --routines
            // adds stored procedures and functions, and --result-file makes mysqldump write the
            // file itself.
            ProcessStartInfo pi = new ProcessStartInfo("mysqldump", "-h " + con.Server + " -P " + con.Port + " -u " + con.UserID
                + " --routines --single-transaction --result-file=\"" + archivo + "\" " + con.Database)
            { UseShellExecute = false, RedirectStandardError = true, CreateNoWindow = true };
            pi.EnvironmentVariables["MYSQL_PWD"] = con.Password;
            try
            {
                Process p = Process.Start(pi);
                // Standard error is read to the end before WaitForExit; waiting first could block
                // if the error pipe fills up.
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A nonzero exit code shows mysqldump's own error text in the label.
                if (p.ExitCode == 0)
                {
                    labelMensaje.Text = "Respaldo guardado en " + archivo;
                    return true;
                }
                labelMensaje.Text = "No se pudo respaldar: " + error;
            }
            catch (Exception ex)
            {
                // This catches failures to start the process, such as mysqldump not being found.
                labelMensaje.Text = "No se pudo respaldar: " + ex.Message;
            }
            return false;
        }

        private void buttonRespaldar_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialogo = new SaveFileDialog { Filter = "Respaldo SQL|*.sql", FileName = "respaldo_" + DateTime.Now.ToString("yyyyMMdd") + ".sql" };
            if (dialogo.ShowDialog() == DialogResult.OK)
            {
                // The result is not used here, because the label already shows where the file went
                // or why the backup failed.
                respaldar(dialogo.FileName);
            }
        }

        private void InitializeComponent()
        {
            this.buttonRespaldar = new Button { Text = "Respaldar base de datos", Location = new Point(15, 15), Size = new Size(200, 30) };
            this.buttonRespaldar.Click += new EventHandler(this.buttonRespaldar_Click);
            this.labelMensaje = new Label { Location = new Point(15, 55), Size = new Size(400, 60) };
            this.Controls.AddRange(new Control[] { this.buttonRespaldar, this.labelMensaje });
            this.ClientSize = new Size(430, 125);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Base de datos";
        }
    }
}
