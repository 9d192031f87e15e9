/*
 * Edits the sale parameters kept in the first row returned by ParametrosModelo.listarTodos. The
 * constructor turns the integer flags into checkboxes and loads the default profit percentage into
 * a numeric box. guardar writes everything back as column and value pairs. Only when that update
 * reports at least one row does it copy the values into the Principal statics that the rest of the
 * program reads. agregar stacks controls in a single column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WelroRia.modelos;

namespace WelroRia.vistas
{
    /// <summary>
    /// Parametros de venta de la fila de parametros; al guardar, los estaticos de Principal que el
    /// programa lee los siguen.
    /// </summary>
    public partial class ParametrosGenerales : Form
    {
        private CheckBox checkBoxVentaSinExistencia;
        private CheckBox checkBoxTresDigitos;
        private CheckBox checkBoxCambioTarjeta;
        private CheckBox checkBoxCambioVales;
        private CheckBox checkBoxRedondear;
        private CheckBox checkBoxPesajeAvanzado;
        private NumericUpDown numericUpDownUtilidad;
        private ParametrosModelo modelo = new ParametrosModelo();

        public ParametrosGenerales()
        {
            InitializeComponent();
            // An empty table makes Rows[0] throw, so the form cannot open without a parameters
            // row.
            DataRow p = modelo.listarTodos().Rows[0];
            // Most flags count as checked only when the value is exactly 1, but tres_digitos and
            // pesaje_avanzado count any nonzero value; for example, a stored 2 checks tres_digitos
            // but not venta_sin_existencia.
            checkBoxVentaSinExistencia.Checked = Convert.ToInt32(p["venta_sin_existencia"]) == 1;
            checkBoxTresDigitos.Checked = Convert.ToInt32(p["tres_digitos"]) != 0;
            checkBoxCambioTarjeta.Checked = Convert.ToInt32(p["cambio_en_tarjeta"]) == 1;
            checkBoxCambioVales.Checked = Convert.ToInt32(p["cambio_en_vales"]) == 1;
            checkBoxRedondear.Checked = Convert.ToInt32(p["redondear_50_cent"]) == 1;
            checkBoxPesajeAvanzado.Checked = Convert.ToInt32(p["pesaje_avanzado"]) != 0;
            // The NumericUpDown setter throws if the stored value is outside its range (minimum 0,
            // maximum 999.99 set below).
            numericUpDownUtilidad.Value = Convert.ToDecimal(p["porcentaje_utilidad"]);
        }

        private static string valor(CheckBox c)
        {
            // Produces "1" or "0", the same integer flags the constructor reads back.
            return c.Checked ? "1" : "0";
        }

        public bool guardar()
        {
            List<string[]> valores = new List<string[]>();
            valores.Add(new string[] { "venta_sin_existencia", valor(checkBoxVentaSinExistencia) });
            valores.Add(new string[] { "tres_digitos", valor(checkBoxTresDigitos) });
            valores.Add(new string[] { "cambio_en_tarjeta", valor(checkBoxCambioTarjeta) });
            valores.Add(new string[] { "cambio_en_vales", valor(checkBoxCambioVales) });
            valores.Add(new string[] { "redondear_50_cent", valor(checkBoxRedondear) });
            valores.Add(new string[] { "pesaje_avanzado", valor(checkBoxPesajeAvanzado) });
            // Formatted with the invariant culture so the decimal separator is a point, for
            // example 12.5 rather than 12,5 under a comma culture.
            valores.Add(new string[] { "porcentaje_utilidad", numericUpDownUtilidad.Value.ToString(CultureInfo.InvariantCulture) });
            // A result below 1 means no row was updated. In that case the statics keep their old
            // values and the click handler leaves the form open.
            if (modelo.actualizar(null, valores) < 1) return false;
            Principal.VENDER_SIN_INVENTARIO = checkBoxVentaSinExistencia.Checked;
            // The format string for quantities elsewhere: with three digits, 1.5 shows as "1.500";
            // otherwise it shows as "1.50".
            Principal.FORMATO_STRING_DECIMALES = checkBoxTresDigitos.Checked ? "0.000" : "0.00";
            Principal.CAMBIO_EN_TARJETA = checkBoxCambioTarjeta.Checked;
            Principal.CAMBIO_EN_VALES = checkBoxCambioVales.Checked;
            Principal.REDONDEAR_50_CENT = checkBoxRedondear.Checked;
            // This static is an int, not a bool, so it gets 1 or 0.
            Principal.PESAJE_AVANZADO = checkBoxPesajeAvanzado.Checked ? 1 : 0;
            return true;
        }

        /// <summary>
        /// Puts the control at x 12 and the given y, 330 by 22 pixels; callers change the width
        /// afterwards where needed.
        /// </summary>
        private T agregar<T>(T c, string texto, int y) where T : Control
        {
            c.Text = texto;
            c.Location = new Point(12, y);
            c.Size = new Size(330, 22);
            this.Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            checkBoxVentaSinExistencia = agregar(new CheckBox(), "Vender sin existencia", 12);
            checkBoxTresDigitos = agregar(new CheckBox(), "Cantidades con tres decimales", 38);
            checkBoxCambioTarjeta = agregar(new CheckBox(), "Dar cambio en pagos con tarjeta", 64);
            checkBoxCambioVales = agregar(new CheckBox(), "Dar cambio en pagos con vales", 90);
            checkBoxRedondear = agregar(new CheckBox(), "Redondear el total a 50 centavos", 116);
            checkBoxPesajeAvanzado = agregar(new CheckBox(), "Pesaje avanzado", 142);
            agregar(new Label(), "Porcentaje de utilidad por omisión", 171).Width = 200;
            numericUpDownUtilidad = new NumericUpDown { Location = new Point(220, 168), Size = new Size(80, 20), DecimalPlaces = 2, Maximum = 999.99M };
            this.Controls.Add(numericUpDownUtilidad);
            Button guardarBoton = new Button { Text = "Guardar", Location = new Point(160, 202), Size = new Size(85, 28) };
            guardarBoton.Click += (s, e) => { if (guardar()) this.DialogResult = DialogResult.OK; };
            Button cancelar = new Button { Text = "Cancelar", Location = new Point(255, 202), Size = new Size(85, 28), DialogResult = DialogResult.Cancel };
            this.Controls.Add(guardarBoton);
            this.Controls.Add(cancelar);
            this.CancelButton = cancelar;
            this.ClientSize = new Size(355, 240);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Parámetros de venta";
            this.ResumeLayout(false);
        }
    }
}
