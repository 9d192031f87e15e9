/*
 * Edits the scale list in config.json through ConfigJsonModelo. The constructor turns each model's
 * listItem into rows of model, name and port. guardar rebuilds the models by grouping rows on the
 * model name in the order each name first appears, then writes them all with updateBasculas. A bad
 * port aborts the save, returns -1 and writes nothing, and the Guardar button then keeps the form
 * open with a message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FuncGen;
using WelroRia.modelos;

namespace WelroRia.vistas
{
    /// <summary>
    /// Basculas de config.json: un renglon por bascula con su modelo, nombre y puerto UDP. Se
    /// agregan, editan y quitan en la tabla.
    /// </summary>
    public class Basculas : Form
    {
        private DataGridView dataGridViewBasculas;
        private Button buttonGuardar;

        public Basculas()
        {
            InitializeComponent();
            // A null from getModelos is treated as an empty list, so the grid simply starts empty.
            foreach (FuncGen.Basculas modelo in new ConfigJsonModelo().getModelos() ?? new List<FuncGen.Basculas>())
            {
                foreach (ItemBascula item in modelo.listItem)
                {
                    dataGridViewBasculas.Rows.Add(modelo.Nombre, item.Nombre, item.Puerto);
                }
            }
        }

        /// <summary>
        /// Guarda los renglones completos agrupados por modelo; devuelve cuantas basculas quedaron.
        /// Un puerto que no es numero entero se rechaza.
        /// </summary>
        public int guardar()
        {
            List<FuncGen.Basculas> modelos = new List<FuncGen.Basculas>();
            int puerto;
            foreach (DataGridViewRow row in dataGridViewBasculas.Rows)
            {
                // The blank new-entry row is skipped, and so is any row without a scale name. A
                // row with no model gets Convert.ToString's "" and is grouped under that empty
                // name.
                if (row.IsNewRow || row.Cells[1].Value == null)
                    continue;
                // Any port that is not an integer from 1 to 65535 ends the method before
                // updateBasculas. For example, "abc", "0" or "70000" each return -1.
                if (!int.TryParse(Convert.ToString(row.Cells[2].Value), out puerto) || puerto < 1 || puerto > 65535)
                    return -1;
                string nombreModelo = Convert.ToString(row.Cells[0].Value);
                // Names are compared exactly, so "A" and "a" form two models. Rows A/1, B/2, A/3
                // become A with 1 and 3, then B with 2.
                FuncGen.Basculas modelo = modelos.FirstOrDefault(m => m.Nombre == nombreModelo);
                if (modelo == null)
                {
                    modelo = new FuncGen.Basculas { Nombre = nombreModelo, listItem = new List<ItemBascula>() };
                    modelos.Add(modelo);
                }
                modelo.listItem.Add(new ItemBascula { Nombre = row.Cells[1].Value.ToString(), Puerto = puerto });
            }
            new ConfigJsonModelo().updateBasculas(modelos);
            // This is the count of scales written. It is 0 when every row was skipped, and in that
            // case an empty list is still written.
            return modelos.Sum(m => m.listItem.Count);
        }

        private void buttonGuardar_Click(object sender, EventArgs e)
        {
            if (guardar() < 0)
            {
                MessageBox.Show("El puerto debe ser un número entero de 1 a 65535", "Atención");
                return;
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.dataGridViewBasculas = new DataGridView { Location = new Point(12, 12), Size = new Size(420, 200), AllowUserToAddRows = true };
            this.dataGridViewBasculas.Columns.Add("modelo", "Modelo");
            this.dataGridViewBasculas.Columns.Add("nombre", "Nombre");
            this.dataGridViewBasculas.Columns.Add("puerto", "Puerto UDP");
            this.buttonGuardar = new Button { Text = "Guardar", Location = new Point(342, 220), Size = new Size(90, 28) };
            this.buttonGuardar.Click += new EventHandler(this.buttonGuardar_Click);
            this.Controls.AddRange(new Control[] { this.dataGridViewBasculas, this.buttonGuardar });
            this.ClientSize = new Size(445, 260);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Básculas";
        }
    }
}
