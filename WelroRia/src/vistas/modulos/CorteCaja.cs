/*
 * Fills three fixed groups of amount labels and a detail grid for one shift at a time. cargar
 * takes the shift header into datos and ten detail lists into listas. It then computes every
 * concept into importes from those lists and the cash breakdown row, and writes each amount into
 * the label registered under the same concept name. limpiar undoes this when no shift is found,
 * and corteid and datos are the state that printing and closing check before acting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;

namespace WelroRia.vistas.modulos
{
    /// <summary>
    /// Shift close (CORTE DE CAJA): the cashier's open shift or any shift by number, with its sales,
    /// payments on account, cash in and out, the cash that must be in the drawer and the split of
    /// cash payments into cash, cards and vouchers. Prints the slip and closes the shift.
    /// </summary>
    public class CorteCaja : Form
    {
        /// <summary>
        /// Concept names are shared keys. grupo registers one value label per name in etiquetas,
        /// and cargar must store an amount under each name in importes, or its label loop throws
        /// KeyNotFoundException. The three arrays hold 5, 9 and 4 names, all 18 distinct.
        /// </summary>
        static readonly string[] VENTAS = { "De contado", "A crédito", "Canceladas", "Devoluciones", "Total ventas" };
        static readonly string[] CAJA = { "Ventas de contado", "Contado canceladas", "Contado devoluciones", "Abonos",
            "Abonos cancelados", "Abonos devueltos", "Entradas de efectivo", "Salidas de efectivo", "Saldo en caja" };
        static readonly string[] CONTADO = { "Efectivo", "Tarjetas", "Vales", "Total contado" };

        private TextBox textBoxCorte;
        private Label labelDatos;
        private ComboBox comboBoxDetalle;
        private DataGridView dataGridViewDetalle;
        /// <summary>
        /// The value label for each concept name, filled by grupo.
        /// </summary>
        private Dictionary<string, Label> etiquetas = new Dictionary<string, Label>();
        private Dictionary<string, double> importes = new Dictionary<string, double>();
        /// <summary>
        /// Detail lists keyed by the item texts of comboBoxDetalle, so choosing an item shows the
        /// matching list. The dictionary is empty after limpiar.
        /// </summary>
        private Dictionary<string, DataTable> listas = new Dictionary<string, DataTable>();
        private Ventas_Modelo ventas = new Ventas_Modelo();
        private Corte_Modelo cortes = new Corte_Modelo();
        /// <summary>
        /// Header row of the loaded shift, where estado 0 marks an open shift. Null when none is
        /// loaded.
        /// </summary>
        private DataRow datos;
        /// <summary>The shift on screen; 0 when none is loaded.</summary>
        public int corteid { get; private set; }

        public CorteCaja()
        {
            // The controls must exist before loading, because cargar writes into the labels and
            // the detail grid.
            InitializeComponent();
            cargarCorteAbierto();
        }

        /// <summary>Loads the logged-in cashier's open shift; false when the cashier has none.</summary>
        public bool cargarCorteAbierto()
        {
            DataTable t = ventas.ObtenerCorteAbierto(Principal.usuario);
            if (t.Rows.Count == 0)
            {
                limpiar("El usuario " + Principal.usuario + " no tiene un corte abierto; escriba un número de corte.");
                return false;
            }
            // If the lookup returns several rows, only the first row's corteid is used.
            return cargar(Convert.ToInt32(t.Rows[0]["corteid"]));
        }

        /// <summary>Loads a shift by number and computes its amounts; false when it does not exist.</summary>
        public bool cargar(int id)
        {
            DataTable t = ventas.datosCorte(id);
            if (t.Rows.Count == 0)
            {
                limpiar("No existe el corte " + id + ".");
                return false;
            }
            // corteid and datos are set only once the shift is found, so a failed lookup leaves
            // them as limpiar cleared them.
            corteid = id;
            datos = t.Rows[0];
            textBoxCorte.Text = id.ToString();
            labelDatos.Text = "Corte " + id + "   Cajero: " + datos["usuario"] + " - " + datos["nombreCajero"]
                + "   Apertura: " + datos["fecha_apertura"] + "   Cierre: " + datos["fecha_cierre"]
                + (Convert.ToInt32(datos["estado"]) == 0 ? "   ABIERTO" : "   CERRADO por " + datos["usuarioCerro"])
                + "\nConsulta: " + datos["fecha_consulta"];
            // Every list is loaded before any sum, because suma reads them from listas.
            listas["Ventas"] = ventas.ventasCorte(id);
            listas["Canceladas"] = ventas.ventasCanceladasCorte(id);
            listas["Devoluciones"] = ventas.ventasDevolucionesCorte(id);
            listas["Abonos"] = cortes.abonosCorte(id);
            listas["Abonos cancelados"] = cortes.abonosCanceladosCorte(id);
            listas["Abonos devueltos"] = cortes.abonosDevolucionesCorte(id);
            listas["Entradas de efectivo"] = new EntradaCajaModelo().getPorCorte(id);
            listas["Salidas de efectivo"] = new SalidaCajaModelo().getPorCorte(id);
            listas["Tarjetas"] = cortes.getListaTarjetas(id);
            listas["Vales"] = cortes.getListaVales(id);
            DataTable contado = cortes.detalleMontosContado(id);

            // Both concepts get the same amount, shown once in VENTAS and once in the cash group.
            importes["De contado"] = importes["Ventas de contado"] = suma("Ventas", "total", 0);
            importes["A crédito"] = suma("Ventas", "total", 1);
            // Cancellations and returns pass -1, so they include cash and credit sales alike.
            importes["Canceladas"] = suma("Canceladas", "Total", -1);
            importes["Devoluciones"] = suma("Devoluciones", "Total", -1);
            // For example, 1000 cash plus 400 credit, less 150 cancelled and 50 returned, gives
            // 1200.
            importes["Total ventas"] = importes["De contado"] + importes["A crédito"] - importes["Canceladas"] - importes["Devoluciones"];
            // Here only the cash share (credito 0) counts, and it is subtracted in the drawer
            // balance below.
            importes["Contado canceladas"] = suma("Canceladas", "Total", 0);
            importes["Contado devoluciones"] = suma("Devoluciones", "Total", 0);
            importes["Abonos"] = suma("Abonos", "total", -1);
            importes["Abonos cancelados"] = suma("Abonos cancelados", "total", -1);
            importes["Abonos devueltos"] = suma("Abonos devueltos", "total", -1);
            importes["Entradas de efectivo"] = suma("Entradas de efectivo", "cantidad", -1);
            // The drawer balance below then works out, for instance, as 1000 cash sales − 100
            // cancelled − 50 returned + 200 payments + 300 cash in − 150 cash out = 1200.
            importes["Salidas de efectivo"] = suma("Salidas de efectivo", "cantidad", -1);
            // The rule of ConsultarCortes' Saldo (original amounts, less cancellations and returns
            // made in this shift, plus payments under the same rule) over the cash that reaches
            // the drawer: cash sales only, since a credit sale brings no money; then cash in and out.
            importes["Saldo en caja"] = importes["Ventas de contado"] - importes["Contado canceladas"] - importes["Contado devoluciones"]
                + importes["Abonos"] - importes["Abonos cancelados"] - importes["Abonos devueltos"]
                + importes["Entradas de efectivo"] - importes["Salidas de efectivo"];
            // The split into cash, cards and vouchers comes straight from the first row of
            // detalleMontosContado, not from the lists.
            importes["Efectivo"] = numero(contado.Rows[0]["efectivo"]);
            importes["Tarjetas"] = numero(contado.Rows[0]["tarjetas"]);
            importes["Vales"] = numero(contado.Rows[0]["vales"]);
            importes["Total contado"] = numero(contado.Rows[0]["total"]);
            // Each label shows the amount stored under its concept name.
            foreach (KeyValuePair<string, Label> e in etiquetas) e.Value.Text = texto(importes[e.Key]);
            // Refreshes the detail grid with the currently chosen list of the new shift. The
            // handler does not use its null arguments.
            comboBoxDetalle_SelectedIndexChanged(null, null);
            return true;
        }

        private void limpiar(string mensaje)
        {
            // imprimir, cerrarCorte and the close button read corteid 0 or datos null as no shift
            // loaded. importes keeps its old values, but the labels are blanked and nothing is
            // printed until cargar refills it.
            corteid = 0;
            datos = null;
            labelDatos.Text = mensaje;
            listas.Clear();
            foreach (Label l in etiquetas.Values) l.Text = "";
            dataGridViewDetalle.DataSource = null;
        }

        /// <summary>Sum of a column of a loaded list; credito 0 or 1 keeps only cash or credit sales, -1 all rows.</summary>
        private double suma(string lista, string columna, int credito)
        {
            double s = 0;
            foreach (DataRow r in listas[lista].Rows)
            {
                // credito is read only when filtering, so a list without that column can still be
                // summed with -1. For example, credito 0 over rows of 100 (cash), 40 (credit) and
                // 60 (cash) gives 160.
                if (credito < 0 || Convert.ToInt32(r["credito"]) == credito) s += numero(r[columna]);
            }
            return s;
        }

        private static double numero(object o)
        {
            // DBNull and null both count as 0.
            return o == null || o == DBNull.Value ? 0 : Convert.ToDouble(o);
        }

        private static string texto(double d)
        {
            // Two decimals, a point and no thousands separator, so 1234.5 gives 1234.50.
            return d.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Prints the slip of the shift on screen; false when none is loaded.</summary>
        public bool imprimir()
        {
            if (corteid == 0) return false;
            // The values reach imprimirCorteCaja by position, so their order must follow its
            // parameters.
            Func<string, string> t = k => texto(importes[k]);
            new Ticket_Modelo().imprimirCorteCaja(corteid.ToString(), datos["usuario"] + " - " + datos["nombreCajero"],
                datos["fecha_apertura"].ToString(), datos["fecha_cierre"].ToString(), t("De contado"), t("A crédito"),
                t("Canceladas"), t("Devoluciones"), t("Total ventas"), t("Ventas de contado"), t("Contado canceladas"),
                t("Contado devoluciones"), t("Abonos"), t("Abonos cancelados"), t("Abonos devueltos"), t("Entradas de efectivo"),
                t("Salidas de efectivo"), t("Saldo en caja"), datos["fecha_consulta"].ToString(), t("Total contado"),
                t("Efectivo"), t("Tarjetas"), t("Vales"));
            return true;
        }

        /// <summary>
        /// Closes the shift on screen, recording the logged-in user as the one who closed it, and
        /// reloads it; the cashier's next sale opens a new shift. False when it is not open.
        /// </summary>
        public bool cerrarCorte()
        {
            if (datos == null || Convert.ToInt32(datos["estado"]) != 0) return false;
            // CerrarCorte gets the cashier of the shift, not its number, along with the logged-in
            // user who closes it. A result of 0 counts as a failure.
            if (ventas.CerrarCorte(datos["usuario"].ToString(), Principal.usuario) == 0) return false;
            // Reloading refreshes datos and the header, so they show the shift's stored state
            // after closing.
            return cargar(corteid);
        }

        private void buttonConsultar_Click(object sender, EventArgs e)
        {
            int id;
            // Text that is not a whole number, including an empty box, falls back to the user's
            // open shift.
            if (int.TryParse(textBoxCorte.Text, out id)) cargar(id);
            else cargarCorteAbierto();
        }

        private void buttonActual_Click(object sender, EventArgs e)
        {
            cargarCorteAbierto();
        }

        private void buttonImprimir_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from printing are shown in a message instead of leaving the click
                // handler.
                if (!imprimir()) MessageBox.Show("No hay un corte que imprimir", "Atención");
            }
            catch (Exception ex)
            {
                MessageBox.Show("No se pudo imprimir: " + ex.Message, "Atención");
            }
        }

        private void buttonCerrarCorte_Click(object sender, EventArgs e)
        {
            // Repeats cerrarCorte's own check so the user gets a specific message before being
            // asked to confirm.
            if (datos == null || Convert.ToInt32(datos["estado"]) != 0)
            {
                MessageBox.Show("El corte no está abierto", "Atención");
                return;
            }
            if (MessageBox.Show("¿Cerrar el corte " + corteid + " de " + datos["usuario"] + "?", "Cerrar corte",
                MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            MessageBox.Show(cerrarCorte() ? "Corte cerrado" : "No se pudo cerrar el corte", "Corte de caja");
        }

        private void comboBoxDetalle_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataTable t;
            // TryGetValue leaves the grid empty when listas has been cleared or lacks the chosen
            // item.
            dataGridViewDetalle.DataSource = listas.TryGetValue(comboBoxDetalle.Text, out t) ? t : null;
        }

        private GroupBox grupo(string titulo, string[] conceptos, int x)
        {
            // The box grows 24 px per concept plus 30 for the title and margins. CAJA's 9 concepts
            // give 246 px, with rows at 22, 46, 70 and so on.
            GroupBox g = new GroupBox { Text = titulo, Location = new Point(x, 80), Size = new Size(300, 30 + 24 * conceptos.Length) };
            for (int i = 0; i < conceptos.Length; i++)
            {
                g.Controls.Add(new Label { Text = conceptos[i], Location = new Point(10, 22 + 24 * i), Size = new Size(170, 20) });
                Label l = new Label { Location = new Point(180, 22 + 24 * i), Size = new Size(110, 20), TextAlign = ContentAlignment.MiddleRight };
                // A concept name repeated across groups would overwrite its entry here, and the
                // first label would never be filled.
                etiquetas[conceptos[i]] = l;
                g.Controls.Add(l);
            }
            return g;
        }

        /// <summary>
        /// SelectedIndex is set before the handler is attached because the handler uses
        /// dataGridViewDetalle, which is created only afterwards. Pressing Enter on the form runs
        /// Consultar through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxCorte = new TextBox { Location = new Point(100, 12), Size = new Size(80, 20) };
            this.labelDatos = new Label { Location = new Point(12, 40), Size = new Size(940, 34) };
            this.comboBoxDetalle = new ComboBox { Location = new Point(70, 340), Size = new Size(220, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            this.comboBoxDetalle.Items.AddRange(new object[] { "Ventas", "Canceladas", "Devoluciones", "Abonos", "Abonos cancelados",
                "Abonos devueltos", "Entradas de efectivo", "Salidas de efectivo", "Tarjetas", "Vales" });
            this.comboBoxDetalle.SelectedIndex = 0;
            this.comboBoxDetalle.SelectedIndexChanged += new EventHandler(this.comboBoxDetalle_SelectedIndexChanged);
            this.dataGridViewDetalle = new DataGridView
            {
                Location = new Point(12, 368), Size = new Size(940, 200), ReadOnly = true, AllowUserToAddRows = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            Button buttonConsultar = new Button { Text = "Consultar", Location = new Point(190, 10), Size = new Size(90, 24) };
            buttonConsultar.Click += new EventHandler(this.buttonConsultar_Click);
            Button buttonActual = new Button { Text = "Mi corte abierto", Location = new Point(290, 10), Size = new Size(120, 24) };
            buttonActual.Click += new EventHandler(this.buttonActual_Click);
            Button buttonImprimir = new Button { Text = "Imprimir", Location = new Point(660, 10), Size = new Size(90, 24) };
            buttonImprimir.Click += new EventHandler(this.buttonImprimir_Click);
            Button buttonCerrarCorte = new Button { Text = "Cerrar corte", Location = new Point(760, 10), Size = new Size(100, 24) };
            buttonCerrarCorte.Click += new EventHandler(this.buttonCerrarCorte_Click);
            Button buttonSalir = new Button { Text = "Salir", Location = new Point(870, 10), Size = new Size(80, 24) };
            buttonSalir.Click += (s, e) => Close();
            this.SuspendLayout();
            this.AcceptButton = buttonConsultar;
            this.Controls.AddRange(new Control[] { new Label { Text = "No. de corte", Location = new Point(12, 15), AutoSize = true },
                this.textBoxCorte, buttonConsultar, buttonActual, buttonImprimir, buttonCerrarCorte, buttonSalir, this.labelDatos,
                grupo("VENTAS", VENTAS, 12), grupo("DINERO EN CAJA", CAJA, 332), grupo("PAGOS DE CONTADO", CONTADO, 652),
                new Label { Text = "Detalle", Location = new Point(12, 343), AutoSize = true }, this.comboBoxDetalle, this.dataGridViewDetalle });
            this.ClientSize = new Size(964, 580);
            this.ForeColor = SystemColors.ControlText;
            this.Text = "Corte de Caja";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
