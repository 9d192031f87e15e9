/*
 * Shows a touch-screen product picker as tiles in one FlowLayoutPanel, which is cleared and
 * refilled for each view. mostrarDepartamentos fills it with one tile per department, and pressing
 * one calls mostrarProductos, which fills it with that department's products. Pressing a product
 * tile calls elegirProducto, which writes the code into the caller's text box, runs the caller's
 * action and, if requested, closes with OK. cambiarVista turns the image search off in config.json
 * and in Principal, then closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FuncGen;
using WelroRia.lib;
using WelroRia.modelos;

namespace WelroRia
{
    /// <summary>
    /// Busqueda de productos con imagenes para pantallas tactiles, gemela de CajaProductos: primero
    /// los departamentos, luego los productos del elegido como mosaicos. Elegir uno escribe su codigo
    /// en la caja recibida y ejecuta la accion; "(F8) Modo Texto" vuelve a la busqueda por texto.
    /// </summary>
    public class FindImgProdForm : Form
    {
        private ProductosModelo modelo = new ProductosModelo();
        private TextBox codigo;
        private Action alEncontrar;
        private bool cerrarAlElegir;
        private FlowLayoutPanel flowLayoutPanelMosaicos;
        private Label labelDepartamento;
        private Button buttonDepartamentos;
        private Button buttonModoTexto;
        private Button buttonCerrar;

        public FindImgProdForm(TextBox codigo, Action alEncontrar, int ancho, int alto, bool cerrarAlElegir)
        {
            this.codigo = codigo;
            this.alEncontrar = alEncontrar;
            this.cerrarAlElegir = cerrarAlElegir;
            // The controls must exist before the size and tiles are set. With 1024 x 768 the form
            // becomes 984 x 728; with 600 x 400 it becomes 560 x 400 because of the minimum
            // height.
            InitializeComponent();
            // Takes the caller's size, a little smaller, so the tiles use the whole screen.
            this.Size = new Size(Math.Max(ancho - 40, 500), Math.Max(alto - 40, 400));
            mostrarDepartamentos();
        }

        public void mostrarDepartamentos()
        {
            flowLayoutPanelMosaicos.Controls.Clear();
            labelDepartamento.Text = "Departamentos";
            // Backslashes in the configured path become the platform separator before it is
            // combined with the startup folder.
            string carpeta = Path.Combine(Application.StartupPath, Principal.rutaImagenDepartamento.Replace('\\', Path.DirectorySeparatorChar));
            foreach (DataRow fila in modelo.departamentos().Rows)
            {
                string departamento = fila["departamento"].ToString();
                // A department's picture is an optional file img/departamentos/<name>.jpg.
                string archivo = Path.Combine(carpeta, departamento + ".jpg");
                Image imagen = File.Exists(archivo) ? Image.FromFile(archivo) : null;
                // The department name is a new local on each iteration, so each tile's handler
                // opens its own department.
                agregarMosaico(departamento, imagen, (s, e) => mostrarProductos(departamento));
            }
        }

        public void mostrarProductos(string departamento)
        {
            flowLayoutPanelMosaicos.Controls.Clear();
            labelDepartamento.Text = departamento;
            foreach (DataRow fila in modelo.porDepartamento(departamento).Rows)
            {
                string productoid = fila["productoid"].ToString();
                // Like CajaProductos, the top-up product is hidden while top-ups are off.
                if (!Principal.RECARGAS_DISPONIBLES && productoid == Principal.CODIGO_RECARGAS)
                {
                    continue;
                }
                Image imagen = null;
                // The imagen column holds base64 text; an empty value or one that fails to decode
                // leaves the tile with text only.
                string base64 = fila["imagen"].ToString();
                if (base64 != "")
                {
                    try
                    {
                        imagen = Imagen.byteArrayToImage(Convert.FromBase64String(base64));
                    }
                    catch (Exception)
                    {
                        imagen = null;
                    }
                }
                // The price is formatted in the current culture with two decimals, e.g. 1234.5 as
                // "1,234.50" under en-US.
                string texto = fila["descripcion"] + "\n$" + Convert.ToDouble(fila["precio"]).ToString("N2");
                Button mosaico = agregarMosaico(texto, imagen, (s, e) => elegirProducto(productoid));
                // The tile's Tag carries the product code.
                mosaico.Tag = productoid;
            }
        }

        private Button agregarMosaico(string texto, Image imagen, EventHandler alPulsar)
        {
            Button mosaico = new Button();
            mosaico.Size = new Size(150, 150);
            mosaico.Text = texto;
            if (imagen != null)
            {
                // Tiles keep the image's proportions inside a 140 x 100 box, above the text.
                double escala = Math.Min(140.0 / imagen.Width, 100.0 / imagen.Height);
                // A 280 x 200 image gets scale 0.5 and becomes 140 x 100, and a 70 x 50 one gets
                // scale 2 and is enlarged to the same size; Math.Max keeps each side at least 1
                // pixel for very thin images.
                mosaico.Image = new Bitmap(imagen, Math.Max(1, (int)(imagen.Width * escala)), Math.Max(1, (int)(imagen.Height * escala)));
                mosaico.TextImageRelation = TextImageRelation.ImageAboveText;
            }
            mosaico.Click += alPulsar;
            flowLayoutPanelMosaicos.Controls.Add(mosaico);
            return mosaico;
        }

        /// <summary>
        /// Writes the product's code into the caller's box and runs its action.
        /// </summary>
        public void elegirProducto(string productoid)
        {
            codigo.Text = productoid;
            if (alEncontrar != null)
            {
                alEncontrar();
            }
            if (cerrarAlElegir)
            {
                // Setting DialogResult closes a form shown with ShowDialog; when cerrarAlElegir is
                // false the picker stays open for more choices.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Back to the text search: the opposite of CajaProductos.cambiarVista, saved in config.json.
        /// </summary>
        public void cambiarVista()
        {
            ConfigJsonModelo configModelo = new ConfigJsonModelo();
            Json jsonObject = configModelo.jsonObject;
            // The chained assignment sets both the saved setting and the static flag to false
            // before the file is written.
            Principal.BUSQUEDA_CON_IMAGENES = jsonObject.config.busquedaModoTouch = false;
            configModelo.update(jsonObject);
            this.Close();
        }

        private void FindImgProdForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets these keys reach the form even while a tile has focus.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
            else if (e.KeyCode == Keys.F8)
            {
                cambiarVista();
            }
        }

        /// <summary>
        /// The fill panel is added before the top bar so the bar docks first and the tiles take
        /// only the space below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanelMosaicos = new FlowLayoutPanel();
            this.labelDepartamento = new Label();
            this.buttonDepartamentos = new Button();
            this.buttonModoTexto = new Button();
            this.buttonCerrar = new Button();
            Panel panelSuperior = new Panel();
            this.SuspendLayout();
            panelSuperior.Dock = DockStyle.Top;
            panelSuperior.Height = 50;
            this.buttonDepartamentos.Text = "Departamentos";
            this.buttonDepartamentos.Location = new Point(10, 8);
            this.buttonDepartamentos.Size = new Size(130, 34);
            this.buttonDepartamentos.Click += (s, e) => mostrarDepartamentos();
            this.buttonModoTexto.Text = "(F8) Modo Texto";
            this.buttonModoTexto.Location = new Point(150, 8);
            this.buttonModoTexto.Size = new Size(130, 34);
            this.buttonModoTexto.Click += (s, e) => cambiarVista();
            this.labelDepartamento.Location = new Point(295, 16);
            this.labelDepartamento.AutoSize = true;
            this.buttonCerrar.Text = "Cerrar";
            this.buttonCerrar.Dock = DockStyle.Right;
            this.buttonCerrar.Width = 90;
            this.buttonCerrar.DialogResult = DialogResult.Cancel;
            panelSuperior.Controls.AddRange(new Control[] { this.buttonDepartamentos, this.buttonModoTexto, this.labelDepartamento, this.buttonCerrar });
            this.flowLayoutPanelMosaicos.Dock = DockStyle.Fill;
            this.flowLayoutPanelMosaicos.AutoScroll = true;
            this.Controls.Add(this.flowLayoutPanelMosaicos);
            this.Controls.Add(panelSuperior);
            this.CancelButton = this.buttonCerrar;
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.FindImgProdForm_KeyDown);
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Buscar producto";
            this.ResumeLayout(false);
        }
    }
}
