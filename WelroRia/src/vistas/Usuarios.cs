/*
 * Manages user accounts. A grid lists all users, and clicking a row loads that user into the edit
 * fields and builds a permission tree from the module and per-module permission queries.
 * usuarioActual decides whether guardarUsuario inserts or updates, and borrar, cambiarContrasena
 * and guardarPermisos refuse to run while it is null. After each write the grid is refreshed, and
 * the form either reloads the user or is reset through nuevo. Permissions are saved as one SQL
 * batch that deletes the user's rows and reinserts the checked ones.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FuncGen;
using MySql.Data.MySqlClient;
using WelroRia.modelos;
using WelroRia.lib;

namespace WelroRia.vistas
{
    /// <summary>
    /// Usuarios: alta (con la contraseña escrita), edicion, bloqueo, borrado,
    /// cambio de contraseña y permisos por modulo. Los mensajes van a labelMensaje.
    /// </summary>
    public partial class Usuarios : Form
    {
        private DataGridView dataGridViewUsuarios;
        private TextBox textBoxUsuario;
        private TextBox textBoxNombre;
        private TextBox textBoxImpresora;
        private TextBox textBoxPass;
        private ComboBox comboBoxEstatus;
        private TreeView treeViewPermisos;
        private Label labelMensaje;
        private Usuarios_Modelo modelo = new Usuarios_Modelo();
        // Usuario cargado para editar; null mientras se captura uno nuevo.
        private string usuarioActual;

        public Usuarios()
        {
            InitializeComponent();
            // The grid is filled before nuevo runs, so the form opens with the list loaded and
            // empty fields.
            consultarUsuarios();
            nuevo();
        }

        public void consultarUsuarios()
        {
            dataGridViewUsuarios.DataSource = modelo.usuarios();
        }

        public void nuevo()
        {
            // A null user switches guardarUsuario to insert mode, and the user name becomes
            // editable again.
            usuarioActual = null;
            textBoxUsuario.ReadOnly = false;
            textBoxUsuario.Text = textBoxNombre.Text = textBoxImpresora.Text = textBoxPass.Text = "";
            // Index 0 is ACTIVO, which is saved as status 0.
            comboBoxEstatus.SelectedIndex = 0;
            treeViewPermisos.Nodes.Clear();
        }

        /// <summary>Carga los datos y los permisos del usuario para editarlos.</summary>
        public void cargarUsuario(string usuario)
        {
            DataTable dt = modelo.consultarDatosUsuario(usuario);
            // For an unknown user the method returns without changing anything, including the
            // previously loaded usuarioActual.
            if (dt.Rows.Count == 0) return;
            usuarioActual = usuario;
            textBoxUsuario.Text = usuario;
            // The name is read-only while editing because updates are keyed on usuarioActual, not
            // on the text box.
            textBoxUsuario.ReadOnly = true;
            textBoxNombre.Text = dt.Rows[0]["nombre"].ToString();
            textBoxImpresora.Text = dt.Rows[0]["impresora_ticket"].ToString();
            // Any nonzero status maps to BLOQUEADO; for example, a stored 2 shows as index 1 and
            // is saved back as 1.
            comboBoxEstatus.SelectedIndex = Convert.ToInt32(dt.Rows[0]["estatus"]) == 0 ? 0 : 1;
            textBoxPass.Text = "";
            treeViewPermisos.Nodes.Clear();
            // Builds one top-level node per module, with one child per permission; each child's
            // permisoid goes into its Tag, which guardarPermisos reads back.
            foreach (DataRow m in new Parametros_Modelo(Principal.string_conector).modulosSistema().Rows)
            {
                TreeNode nodo = treeViewPermisos.Nodes.Add(m["titulo"].ToString());
                foreach (DataRow p in modelo.permisosPorModulo(Convert.ToInt32(m["moduloid"]), usuario).Rows)
                {
                    TreeNode hijo = nodo.Nodes.Add(p["descripcion"].ToString());
                    hijo.Tag = Convert.ToInt32(p["permisoid"]);
                    // A permission shows as checked only when valor is exactly the string "true".
                    hijo.Checked = p["valor"].ToString() == "true";
                }
            }
            treeViewPermisos.ExpandAll();
        }

        private bool avisar(string texto, bool resultado)
        {
            labelMensaje.Text = texto;
            return resultado;
        }

        /// <summary>Da de alta el usuario capturado o guarda los cambios del cargado.</summary>
        public bool guardarUsuario()
        {
            string usuario = textBoxUsuario.Text.Trim(), nombre = textBoxNombre.Text.Trim(), impresora = textBoxImpresora.Text.Trim();
            int estatus = comboBoxEstatus.SelectedIndex == 1 ? 1 : 0;
            if (usuario == "" || nombre == "") return avisar("Escriba el usuario y su nombre", false);
            if (usuarioActual == null)
            {
                // Only the insert path rejects an existing user name and requires a password. The
                // update path never touches the password.
                if (modelo.consultarDatosUsuario(usuario).Rows.Count > 0) return avisar("El usuario " + usuario + " ya existe", false);
                if (textBoxPass.Text == "") return avisar("Escriba la contraseña del usuario nuevo", false);
                if (modelo.guardar(usuario, textBoxPass.Text, nombre, impresora, estatus) < 1) return avisar("No se pudo guardar", false);
            }
            else
            {
                modelo.actualizarUsuario(usuarioActual, nombre, impresora, estatus);
                // When users edit their own account, the session printer static is updated so
                // tickets go to the new printer right away.
                if (usuarioActual == Principal.usuario) Principal.IMPRESORA_TICKET = impresora;
            }
            consultarUsuarios();
            // Reloads by the typed name, so after an insert the form switches to edit mode for the
            // new user.
            cargarUsuario(usuario);
            return avisar("Usuario guardado", true);
        }

        public bool borrar()
        {
            if (usuarioActual == null) return avisar("Seleccione un usuario", false);
            modelo.borrarUsuario(usuarioActual);
            // Permission rows are removed in a separate call after the user row, using the escaped
            // name inside the SQL text.
            modelo.actualizarPermisos("DELETE FROM usuarios_permisos WHERE usuario='" + MySqlHelper.EscapeString(usuarioActual) + "'");
            consultarUsuarios();
            nuevo();
            return avisar("Usuario borrado", true);
        }

        public bool cambiarContrasena()
        {
            if (usuarioActual == null) return avisar("Seleccione un usuario", false);
            if (textBoxPass.Text == "") return avisar("Escriba la nueva contraseña", false);
            modelo.cambiarPass(usuarioActual, textBoxPass.Text);
            textBoxPass.Text = "";
            return avisar("Contraseña cambiada", true);
        }

        /// <summary>Reemplaza los permisos del usuario por los marcados en el arbol.</summary>
        public bool guardarPermisos()
        {
            if (usuarioActual == null) return avisar("Seleccione un usuario", false);
            // u is the quoted, escaped name, for example 'ana'. With permissions 3 and 7 checked,
            // valores becomes ('ana',3),('ana',7). Only child nodes are read, so a module node's
            // own check is never stored.
            string u = "'" + MySqlHelper.EscapeString(usuarioActual) + "'", valores = "";
            foreach (TreeNode m in treeViewPermisos.Nodes)
                foreach (TreeNode p in m.Nodes)
                    if (p.Checked) valores += (valores == "" ? "" : ",") + "(" + u + "," + (int)p.Tag + ")";
            // The delete and the insert run between begin and commit so the user's permission set
            // is replaced in one go. With nothing checked, only the delete runs and the user is
            // left with no permissions.
            modelo.actualizarPermisos("begin; DELETE FROM usuarios_permisos WHERE usuario=" + u + ";"
                + (valores == "" ? "" : "INSERT INTO usuarios_permisos (usuario,permisoid) VALUES " + valores + ";") + " commit;");
            return avisar("Permisos guardados", true);
        }

        private void dataGridViewUsuarios_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row. The grid must have a column named usuario.
            if (e.RowIndex >= 0) cargarUsuario(dataGridViewUsuarios.Rows[e.RowIndex].Cells["usuario"].Value.ToString());
        }

        private void treeViewPermisos_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Marcar un modulo marca o desmarca todos sus permisos.
            if (e.Action != TreeViewAction.Unknown)
                foreach (TreeNode hijo in e.Node.Nodes) hijo.Checked = e.Node.Checked;
        }

        private void buttonBorrar_Click(object sender, EventArgs e)
        {
            // The confirmation is asked only here; borrar itself deletes without asking.
            if (usuarioActual != null && MessageBox.Show("¿Borrar al usuario " + usuarioActual + "?", "Usuarios", MessageBoxButtons.YesNo) == DialogResult.Yes)
                borrar();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            dataGridViewUsuarios = Herramientas2.agregar(this, new DataGridView(), "", 12, 12, 470, 500);
            dataGridViewUsuarios.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            dataGridViewUsuarios.ReadOnly = true;
            dataGridViewUsuarios.AllowUserToAddRows = false;
            dataGridViewUsuarios.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridViewUsuarios.CellClick += dataGridViewUsuarios_CellClick;
            Herramientas2.agregar(this, new Label(), "Usuario", 500, 15, 90, 20);
            textBoxUsuario = Herramientas2.agregar(this, new TextBox(), "", 600, 12, 200, 20);
            Herramientas2.agregar(this, new Label(), "Nombre", 500, 45, 90, 20);
            textBoxNombre = Herramientas2.agregar(this, new TextBox(), "", 600, 42, 250, 20);
            Herramientas2.agregar(this, new Label(), "Impresora", 500, 75, 90, 20);
            textBoxImpresora = Herramientas2.agregar(this, new TextBox(), "", 600, 72, 250, 20);
            Herramientas2.agregar(this, new Label(), "Estatus", 500, 105, 90, 20);
            comboBoxEstatus = Herramientas2.agregar(this, new ComboBox(), "", 600, 102, 120, 21);
            comboBoxEstatus.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxEstatus.Items.AddRange(new object[] { "ACTIVO", "BLOQUEADO" });
            Herramientas2.agregar(this, new Button(), "Nuevo", 600, 132, 80, 28).Click += (s, e) => nuevo();
            Herramientas2.agregar(this, new Button(), "Guardar", 685, 132, 80, 28).Click += (s, e) => guardarUsuario();
            Herramientas2.agregar(this, new Button(), "Borrar", 770, 132, 80, 28).Click += buttonBorrar_Click;
            Herramientas2.agregar(this, new Label(), "Contraseña", 500, 173, 90, 20);
            textBoxPass = Herramientas2.agregar(this, new TextBox(), "", 600, 170, 165, 20);
            textBoxPass.UseSystemPasswordChar = true;
            Herramientas2.agregar(this, new Button(), "Cambiar", 770, 166, 80, 28).Click += (s, e) => cambiarContrasena();
            Herramientas2.agregar(this, new Label(), "Permisos", 500, 205, 90, 20);
            treeViewPermisos = Herramientas2.agregar(this, new TreeView(), "", 500, 225, 350, 250);
            treeViewPermisos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            treeViewPermisos.CheckBoxes = true;
            treeViewPermisos.AfterCheck += treeViewPermisos_AfterCheck;
            Button guardarPermisosBoton = Herramientas2.agregar(this, new Button(), "Guardar permisos", 500, 484, 140, 28);
            guardarPermisosBoton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            guardarPermisosBoton.Click += (s, e) => guardarPermisos();
            Button cerrar = Herramientas2.agregar(this, new Button(), "Cerrar", 770, 484, 80, 28);
            cerrar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cerrar.Click += (s, e) => Close();
            labelMensaje = Herramientas2.agregar(this, new Label(), "", 12, 520, 840, 20);
            labelMensaje.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelMensaje.ForeColor = Color.Red;
            this.ClientSize = new Size(870, 550);
            this.ForeColor = SystemColors.ControlText;
            this.Text = "Usuarios";
            this.ResumeLayout(false);
        }
    }
}
