/*
 * Runs a modal purchase dialog that adds stock to one product. The constructor loads the product's
 * cost, price and description, and pre-fills the new cost and price with the current values. When
 * the product's se_vende_por is 1 it also shows a scale panel. The quantity is typed or read from
 * a MonitorPesajeForm weighing dialog. aceptar validates the editable fields and sends one batch
 * that raises existencia, saves the cost and price and logs a compensaciones row. It sets
 * DialogResult.OK only when the write reports affected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FuncGen;
using WelroRia.Properties;
using WelroRia.lib;
using WelroRia.modelos;
using WelroRia.vistas.modales;

namespace WelroRia
{
  public class AgregarInventario : Form
  {
    /// <summary>
    /// Product key passed to the constructor; consultarProducto reads it, and the codigo text box
    /// shows it.
    /// </summary>
    private string codigo;
    private Extras clase_extra = new Extras();
    private IContainer components;
    private Label label11;
    private Label label1;
    public Button button_agregar;
    private TextBox textBox_cantidadAgregar;
    private Label label3;
    public TextBox TextBox_codigo;
    public TextBox textBox_descripcion;
    private TextBox textBox_costoNuevo;
    private Label label4;
    public TextBox textBox_costoActual;
    private Label label6;
    private Label label7;
    public TextBox textBox_precioActual;
    private TextBox textBox_precioNuevo;
    private Panel panelPesaje;
    private ComboBox comboBox_basculas;
    private Label label2;
    private Button buttonObtenerPeso;
    /// <summary>
    /// Database helper built from the shared connection string; it serves both the per-piece check
    /// and the final write.
    /// </summary>
    private FuncGen.ConsultasSQL sql = new FuncGen.ConsultasSQL(Principal.string_conector);
    private List<FuncGen.ItemBascula> listBasculas = new List<FuncGen.ItemBascula>();
    private Button buttonCerrar;

    public AgregarInventario(string codigo)
    {
      this.codigo = codigo;
      InitializeComponent();
      // Runs after InitializeComponent because it fills controls that method creates.
      consultarProducto();
      Usuarios_Modelo usuarios_Modelo = new Usuarios_Modelo();
      // Without permission 13 the new price stays read-only, so it keeps the pre-filled current
      // price.
      if (!usuarios_Modelo.comprobarPermiso(13, Principal.usuario))
      {
          textBox_precioNuevo.ReadOnly = true;
      }
    }

    /// <summary>
    /// Reads only the first row of the lookup result. Both the "current" and "new" boxes start from
    /// the same costo and precio.
    /// </summary>
    private void consultarProducto()
    {
      ProductosModelo productosModelo = new ProductosModelo();
      DataTable dataTable = productosModelo.buscarCodigo(codigo);
      this.TextBox_codigo.Text = codigo;
      this.textBox_costoActual.Text = dataTable.Rows[0]["costo"].ToString();
      this.textBox_costoNuevo.Text = dataTable.Rows[0]["costo"].ToString();
      this.textBox_precioActual.Text = dataTable.Rows[0]["precio"].ToString();
      this.textBox_precioNuevo.Text = dataTable.Rows[0]["precio"].ToString();
      this.textBox_descripcion.Text = dataTable.Rows[0]["descripcion"].ToString();
      // Only products whose se_vende_por equals 1 get the scale panel; every other value leaves it
      // hidden.
      if (Convert.ToInt32(dataTable.Rows[0]["se_vende_por"]) == 1)
      {
        panelPesaje.Visible = true;
        ConfigJsonModelo configJsonModelo = new ConfigJsonModelo();
        List<Basculas> modelos = configJsonModelo.getModelos();
        List<ItemBascula> dataSource = new List<ItemBascula>();
        // Flattens the items of every configured scale model into one list. Each combo entry shows
        // Nombre and yields Puerto as its value.
        foreach (Basculas basculas in modelos)
        foreach (ItemBascula itemBascula in basculas.listItem)
          dataSource.Add(itemBascula);
        this.comboBox_basculas.DataSource = dataSource;
        this.comboBox_basculas.DisplayMember = "Nombre";
        this.comboBox_basculas.ValueMember = "Puerto";
      }
    }

    private void textBox_cantidad_KeyPress(object sender, KeyPressEventArgs e)
    {
        clase_extra.solo_numeros(sender, e, textBox_cantidadAgregar.Text);
    }

    /// <summary>
    /// Fields are checked in order: cost, price, then quantity. The first one that is empty or just
    /// "." gets focus and nothing is saved.
    /// </summary>
    private void aceptar()
    {
      if (this.textBox_costoNuevo.Text == "" || this.textBox_costoNuevo.Text == ".")
      {
        this.textBox_costoNuevo.Focus();
      }
      else if (this.textBox_precioNuevo.Text == "" || this.textBox_precioNuevo.Text == ".")
      {
        this.textBox_precioNuevo.Focus();
      }
      else if (this.textBox_cantidadAgregar.Text == "" || this.textBox_cantidadAgregar.Text == ".")
      {
        this.textBox_cantidadAgregar.Focus();
      }
      else
      {
        if(!this.clase_extra.EsNumero(this.textBox_costoNuevo.Text))
        {
          MessageBox.Show("Ingrese un número correcto en el costo", "ERROR");
          return;
        }
        // A fractional quantity is rejected only when the product sells by piece. For example, 2.5
        // passes for a weighed product and fails for a per-piece one.
        if(!this.clase_extra.EsNumeroEntero(this.textBox_cantidadAgregar.Text) && this.sql.se_vende_por_pieza(this.TextBox_codigo.Text))
        {
          MessageBox.Show("El producto se vende por Unidad/Pieza, no se permite fracción", "ERROR");
        }
        else
        {
          // The begin/commit wrapper keeps the stock update and the movement log together. Values
          // travel as named parameters rather than spliced text.
          string consulta = "begin;";
          consulta += "UPDATE productos SET existencia=existencia+@cantidad,costo=@costo,precio=@precio WHERE productoid=@codigo;";
          consulta += "INSERT INTO compensaciones (tipo_movimientoid,productoid,se_agrego,cantidad,costo,fecha,usuario)" + " VALUES (1,@codigo,1,@cantidad,@costo,now(),@usuario);";
          consulta += "commit;";
          List<string[]> lst_parametros = new List<string[]>();
          lst_parametros.Add(new string[2] { "@codigo", this.TextBox_codigo.Text });
          lst_parametros.Add(new string[2] { "@cantidad", this.textBox_cantidadAgregar.Text });
          lst_parametros.Add(new string[2] { "@costo", this.textBox_costoNuevo.Text });
          lst_parametros.Add(new string[2] { "@precio", this.textBox_precioNuevo.Text });
          lst_parametros.Add(new string[2] { "@usuario", Convert.ToString(Principal.usuario) });
          if(this.sql.alterar2(consulta, lst_parametros) > 0)
          {
            // Setting DialogResult closes the modal form and reports success to the caller.
            this.DialogResult = DialogResult.OK;
          }
          else
          {
            MessageBox.Show("Vuelva a Intentar", "Error");
          }
        }
      }
    }

    private void button_agregar_Click(object sender, EventArgs e)
    {
      this.aceptar();
    }

    private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
    {
        clase_extra.solo_numeros(sender, e, textBox_costoNuevo.Text);
    }

    /// <summary>
    /// KeyPreview is on, so these keys work from any control: Escape closes, F12 saves and P opens
    /// the scale.
    /// </summary>
    private void AgregarInventario_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
        this.Close();
      else if (e.KeyCode == Keys.F12)
        this.aceptar();
      else if (e.KeyCode == Keys.P)
      {
        this.mostrarBascula();
      }
    }

    /// <summary>
    /// Does nothing unless the scale panel is visible. The selected scale's Puerto is passed to the
    /// monitor, and the quantity is overwritten only when that dialog returns OK.
    /// </summary>
    private void mostrarBascula()
    {
      if (!this.panelPesaje.Visible)
      {
        return;
      }
      MonitorPesajeForm monitorPesajeForm = new MonitorPesajeForm(Convert.ToInt32(this.comboBox_basculas.SelectedValue));
      if (monitorPesajeForm.ShowDialog() == DialogResult.OK)
        textBox_cantidadAgregar.Text = monitorPesajeForm.cantidad.ToString();
      // The monitor's UDP server is closed before disposing the form, whether the user accepted or
      // cancelled.
      if (monitorPesajeForm.udpServer != null)
        monitorPesajeForm.udpServer.Close();
      monitorPesajeForm.Dispose();
    }

    private void textBox_precioNuevo_KeyPress(object sender, KeyPressEventArgs e)
    {
        clase_extra.solo_numeros(sender, e, textBox_precioNuevo.Text);
    }

    /// <summary>
    /// Tab from the new price jumps focus to the quantity box. Marking it as an input key keeps
    /// default tab handling from moving focus again.
    /// </summary>
    private void textBox_precioNuevo_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode != Keys.Tab)
        return;
      this.textBox_cantidadAgregar.Focus();
      e.IsInputKey = true;
    }

    private void buttonObtenerPeso_Click(object sender, EventArgs e)
    {
      this.mostrarBascula();
    }

    /// <summary>
    /// Shared click handler for the cost, price and quantity boxes; it opens the numeric keyboard
    /// for the clicked box.
    /// </summary>
    private void textBox_costoNuevo_Click(object sender, EventArgs e)
    {
        Teclado.mostrarNumerico((TextBox)sender);
    }

    private void buttonCerrar_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Disposes designer components before the base form cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AgregarInventario));
      this.TextBox_codigo = new TextBox();
      this.label11 = new Label();
      this.textBox_descripcion = new TextBox();
      this.label1 = new Label();
      this.textBox_cantidadAgregar = new TextBox();
      this.label3 = new Label();
      this.textBox_costoNuevo = new TextBox();
      this.label4 = new Label();
      this.textBox_costoActual = new TextBox();
      this.label6 = new Label();
      this.label7 = new Label();
      this.textBox_precioActual = new TextBox();
      this.textBox_precioNuevo = new TextBox();
      this.button_agregar = new Button();
      this.panelPesaje = new Panel();
      this.buttonObtenerPeso = new Button();
      this.comboBox_basculas = new ComboBox();
      this.label2 = new Label();
      this.buttonCerrar = new Button();
      this.panelPesaje.SuspendLayout();
      this.SuspendLayout();
      this.TextBox_codigo.CharacterCasing = CharacterCasing.Upper;
      this.TextBox_codigo.Font = new Font("Microsoft Sans Serif", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TextBox_codigo.Location = new Point(149, 44);
      this.TextBox_codigo.Name = "TextBox_codigo";
      this.TextBox_codigo.ReadOnly = true;
      this.TextBox_codigo.Size = new Size(423, 27);
      this.TextBox_codigo.TabIndex = 187;
      this.label11.AutoSize = true;
      this.label11.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label11.ForeColor = Color.FromArgb(204, 1, 62);
      this.label11.Location = new Point(18, 49);
      this.label11.Name = "label11";
      this.label11.Size = new Size(131, 18);
      this.label11.TabIndex = 188;
      this.label11.Text = "Codigo de barras";
      this.textBox_descripcion.CharacterCasing = CharacterCasing.Upper;
      this.textBox_descripcion.Font = new Font("Microsoft Sans Serif", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.textBox_descripcion.Location = new Point(21, 102);
      this.textBox_descripcion.Multiline = true;
      this.textBox_descripcion.Name = "textBox_descripcion";
      this.textBox_descripcion.ReadOnly = true;
      this.textBox_descripcion.Size = new Size(551, 45);
      this.textBox_descripcion.TabIndex = 189;
      this.label1.AutoSize = true;
      this.label1.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label1.ForeColor = Color.FromArgb(204, 1, 62);
      this.label1.Location = new Point(18, 81);
      this.label1.Name = "label1";
      this.label1.Size = new Size(92, 18);
      this.label1.TabIndex = 190;
      this.label1.Text = "Descripcion";
      this.textBox_cantidadAgregar.CharacterCasing = CharacterCasing.Upper;
      this.textBox_cantidadAgregar.Font = new Font("Tahoma", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.textBox_cantidadAgregar.Location = new Point(336, 263);
      this.textBox_cantidadAgregar.Name = "textBox_cantidadAgregar";
      this.textBox_cantidadAgregar.Size = new Size(121, 33);
      this.textBox_cantidadAgregar.TabIndex = 0;
      this.textBox_cantidadAgregar.TextAlign = HorizontalAlignment.Right;
      this.textBox_cantidadAgregar.Click += new EventHandler(this.textBox_costoNuevo_Click);
      this.textBox_cantidadAgregar.KeyPress += new KeyPressEventHandler(this.textBox_cantidad_KeyPress);
      this.label3.AutoSize = true;
      this.label3.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label3.ForeColor = Color.FromArgb(204, 1, 62);
      this.label3.Location = new Point(359, 209);
      this.label3.Name = "label3";
      this.label3.Size = new Size(72, 18);
      this.label3.TabIndex = 195;
      this.label3.Text = "Cantidad";
      this.textBox_costoNuevo.CharacterCasing = CharacterCasing.Upper;
      this.textBox_costoNuevo.Font = new Font("Tahoma", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.textBox_costoNuevo.Location = new Point(81, 263);
      this.textBox_costoNuevo.Name = "textBox_costoNuevo";
      this.textBox_costoNuevo.Size = new Size(121, 33);
      this.textBox_costoNuevo.TabIndex = 1;
      this.textBox_costoNuevo.TextAlign = HorizontalAlignment.Right;
      this.textBox_costoNuevo.Click += new EventHandler(this.textBox_costoNuevo_Click);
      this.textBox_costoNuevo.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
      this.label4.AutoSize = true;
      this.label4.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label4.ForeColor = Color.FromArgb(204, 1, 62);
      this.label4.Location = new Point(100, 209);
      this.label4.Name = "label4";
      this.label4.Size = new Size(78, 18);
      this.label4.TabIndex = 197;
      this.label4.Text = "$ Compra";
      this.textBox_costoActual.CharacterCasing = CharacterCasing.Upper;
      this.textBox_costoActual.Font = new Font("Microsoft Sans Serif", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.textBox_costoActual.Location = new Point(82, 230);
      this.textBox_costoActual.Name = "textBox_costoActual";
      this.textBox_costoActual.ReadOnly = true;
      this.textBox_costoActual.Size = new Size(121, 27);
      this.textBox_costoActual.TabIndex = 199;
      this.textBox_costoActual.TextAlign = HorizontalAlignment.Right;
      this.label6.AutoSize = true;
      this.label6.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label6.ForeColor = Color.FromArgb(204, 1, 62);
      this.label6.Location = new Point(27, 233);
      this.label6.Name = "label6";
      this.label6.Size = new Size(51, 18);
      this.label6.TabIndex = 200;
      this.label6.Text = "Actual";
      this.label7.AutoSize = true;
      this.label7.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label7.ForeColor = Color.FromArgb(204, 1, 62);
      this.label7.Location = new Point(238, 209);
      this.label7.Name = "label7";
      this.label7.Size = new Size(61, 18);
      this.label7.TabIndex = 201;
      this.label7.Text = "$ Venta";
      this.textBox_precioActual.CharacterCasing = CharacterCasing.Upper;
      this.textBox_precioActual.Font = new Font("Microsoft Sans Serif", 12.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.textBox_precioActual.Location = new Point(208, 230);
      this.textBox_precioActual.Name = "textBox_precioActual";
      this.textBox_precioActual.ReadOnly = true;
      this.textBox_precioActual.Size = new Size(121, 27);
      this.textBox_precioActual.TabIndex = 205;
      this.textBox_precioActual.TextAlign = HorizontalAlignment.Right;
      this.textBox_precioNuevo.CharacterCasing = CharacterCasing.Upper;
      this.textBox_precioNuevo.Font = new Font("Tahoma", 15.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.textBox_precioNuevo.Location = new Point(208, 263);
      this.textBox_precioNuevo.Name = "textBox_precioNuevo";
      this.textBox_precioNuevo.Size = new Size(121, 33);
      this.textBox_precioNuevo.TabIndex = 2;
      this.textBox_precioNuevo.TextAlign = HorizontalAlignment.Right;
      this.textBox_precioNuevo.Click += new EventHandler(this.textBox_costoNuevo_Click);
      this.textBox_precioNuevo.KeyPress += new KeyPressEventHandler(this.textBox_precioNuevo_KeyPress);
      this.textBox_precioNuevo.PreviewKeyDown += new PreviewKeyDownEventHandler(this.textBox_precioNuevo_PreviewKeyDown);
      this.button_agregar.BackgroundImage = Resources._1_13;
      this.button_agregar.BackgroundImageLayout = ImageLayout.None;
      this.button_agregar.FlatAppearance.BorderSize = 0;
      this.button_agregar.FlatStyle = FlatStyle.Flat;
      this.button_agregar.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.button_agregar.ForeColor = Color.White;
      this.button_agregar.ImageAlign = ContentAlignment.MiddleLeft;
      this.button_agregar.Location = new Point(470, 239);
      this.button_agregar.Name = "button_agregar";
      this.button_agregar.Size = new Size(109, 57);
      this.button_agregar.TabIndex = 3;
      this.button_agregar.TextAlign = ContentAlignment.MiddleRight;
      this.button_agregar.UseVisualStyleBackColor = true;
      this.button_agregar.Click += new EventHandler(this.button_agregar_Click);
      this.panelPesaje.Controls.Add(this.buttonObtenerPeso);
      this.panelPesaje.Controls.Add(this.comboBox_basculas);
      this.panelPesaje.Controls.Add(this.label2);
      this.panelPesaje.Location = new Point(88, 153);
      this.panelPesaje.Name = "panelPesaje";
      this.panelPesaje.Size = new Size(491, 52);
      this.panelPesaje.TabIndex = 207;
      this.panelPesaje.Visible = false;
      this.buttonObtenerPeso.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.buttonObtenerPeso.Location = new Point(97, 12);
      this.buttonObtenerPeso.Name = "buttonObtenerPeso";
      this.buttonObtenerPeso.Size = new Size(114, 29);
      this.buttonObtenerPeso.TabIndex = 209;
      this.buttonObtenerPeso.Text = "(p) Peso";
      this.buttonObtenerPeso.UseVisualStyleBackColor = true;
      this.buttonObtenerPeso.Click += new EventHandler(this.buttonObtenerPeso_Click);
      this.comboBox_basculas.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.comboBox_basculas.BackColor = SystemColors.Window;
      this.comboBox_basculas.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBox_basculas.Font = new Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.comboBox_basculas.FormattingEnabled = true;
      this.comboBox_basculas.Location = new Point(251, 13);
      this.comboBox_basculas.Name = "comboBox_basculas";
      this.comboBox_basculas.Size = new Size(233, 27);
      this.comboBox_basculas.TabIndex = 208;
      this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.label2.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label2.ForeColor = Color.SteelBlue;
      this.label2.Image = Resources._1_62;
      this.label2.Location = new Point(209, 10);
      this.label2.Name = "label2";
      this.label2.RightToLeft = RightToLeft.No;
      this.label2.Size = new Size(39, 31);
      this.label2.TabIndex = 207;
      this.label2.TextAlign = ContentAlignment.MiddleCenter;
      this.buttonCerrar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonCerrar.BackColor = Color.White;
      this.buttonCerrar.BackgroundImage = Resources.cerrar;
      this.buttonCerrar.BackgroundImageLayout = ImageLayout.Zoom;
      this.buttonCerrar.DialogResult = DialogResult.Cancel;
      this.buttonCerrar.FlatStyle = FlatStyle.Flat;
      this.buttonCerrar.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.buttonCerrar.ForeColor = Color.White;
      this.buttonCerrar.Location = new Point(548, -2);
      this.buttonCerrar.Name = "buttonCerrar";
      this.buttonCerrar.Size = new Size(45, 43);
      this.buttonCerrar.TabIndex = 220;
      this.buttonCerrar.UseVisualStyleBackColor = false;
      this.buttonCerrar.Click += new EventHandler(this.buttonCerrar_Click);
      this.AutoScaleDimensions = new SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.White;
      this.ClientSize = new Size(591, 310);
      this.ControlBox = false;
      this.Controls.Add(this.buttonCerrar);
      this.Controls.Add(this.panelPesaje);
      this.Controls.Add(this.textBox_precioActual);
      this.Controls.Add(this.textBox_precioNuevo);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.textBox_costoActual);
      this.Controls.Add(this.textBox_costoNuevo);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.textBox_cantidadAgregar);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.button_agregar);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.textBox_descripcion);
      this.Controls.Add(this.TextBox_codigo);
      this.Controls.Add(this.label11);
      this.Icon = (Icon) resources.GetObject("$this.Icon");
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new Size(514, 230);
      this.Name = "AgregarInventario";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "COMPRA";
      this.KeyDown += new KeyEventHandler(this.AgregarInventario_KeyDown);
      this.panelPesaje.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
