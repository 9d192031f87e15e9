/*
 * Imports a product catalogue from an .xlsx sheet into the database, and exports products with
 * estatus 1 to a sheet with the same column order. An import goes through several steps:
 * button_guardar_Click asks for confirmation, importarProductosExcel picks the file, loads it
 * through abrirArchivo, checks permission 11, then starts a BackgroundWorker whose DoWork reads
 * each row and calls insertarProducto for valid ones. The fields sl, stats, iStartColumnIndex,
 * row, error, codigo_barras and esRegistroInvalido are shared by the UI thread and the worker, so
 * abrirArchivo must run before the worker starts. The progress and completion handlers update the
 * bar, label and messages on the UI thread.
 */
using FuncGen;
using SpreadsheetLight;
using WelroRia.modelos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace WelroRia.vistas
{
    public partial class ImportarProductos : Form
    {
        /// <summary>
        /// Shared by the import's upserts and the export's query, built from the application-wide
        /// connection string.
        /// </summary>
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
        /// <summary>
        /// Built anew on each import that gets past both confirmations; its handlers are the three
        /// worker_ methods below.
        /// </summary>
        private BackgroundWorker worker = null;
        private SLWorksheetStatistics stats;
        private SLDocument sl;
        /// <summary>
        /// Column of the first used cell, the base for every positional read. If the data starts in
        /// column B, then B is read as the code, C as the description, and so on.
        /// </summary>
        private int iStartColumnIndex;
        
        ParametrosModelo modeloParametros = new ParametrosModelo();
        /// <summary>
        /// Accumulates the row numbers of rejected rows as "3 ,7 ,", shown in the final message.
        /// </summary>
        string error = "";
        /// <summary>
        /// Set by DoWork when any row fails the required-cells check. It decides both whether
        /// Errores.txt is written and which completion message appears.
        /// </summary>
        bool esRegistroInvalido = false;

        /// <summary>
        /// Current sheet row. It is a field so that RunWorkerCompleted can name the row where an
        /// exception stopped the loop.
        /// </summary>
        int row = 0;
        /// <summary>
        /// Code and description of each rejected row, comma-separated, later split into lines of
        /// Errores.txt.
        /// </summary>
        string codigo_barras = "";
        public ImportarProductos()
        {
            InitializeComponent();
        }

        private void button_guardar_Click(object sender, EventArgs e)
        {
            // Answering No closes the whole form, not just the dialog.
            DialogResult result1 = MessageBox.Show("¿Desea continuar?", "La importación puede tardar varios minutos", MessageBoxButtons.YesNo);
            if (result1 == DialogResult.Yes)
            {
                importarProductosExcel();
            }
            else if (result1 == DialogResult.No)
            {
                this.Close();
            }
        }

        private void importarProductosExcel()
        {
            //abrimos UN FormDialog que nos de la opcion de abrir un archivo
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "Fichero Excel (*.xlsx)|*.xlsx";
            openFileDialog1.FileName = "*.xlsx";
            openFileDialog1.Title = "Generar Plantilla";
            // Cleared per run so that a previous import's rejections do not change this run's
            // messages.
            esRegistroInvalido = false;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {

                try
                {
                    // Runs before the permission check, so an unreadable or locked file shows the
                    // file error even for users without permission 11.
                    abrirArchivo(openFileDialog1.FileName);

                    Console.WriteLine("antes de  " + Principal.usuario);
                    Console.WriteLine("archivo " + openFileDialog1.FileName);
                    Usuarios_Modelo modeloU = new Usuarios_Modelo();
                    if (modeloU.comprobarPermiso(11, Principal.usuario))
                    {
                        //pedirle confirmacion
                        DialogResult result1 = MessageBox.Show("Verifique que los campos en el Excel tengan las siguiente columnas: \n \n- codigo_barras\n- descripcion\n- se vende por (0 pieza, 1 a granel)\n- costo\n- precio\n- utiliza inventario (0 no, 1 si)\n- stock\n- departamento\n- existencia", "Mensaje", MessageBoxButtons.YesNo);
                        if (result1 == DialogResult.Yes)
                        {
                            // stats is already filled by abrirArchivo at this point; the worker
                            // and its handlers read it from here on.
                            Console.WriteLine("en if " + stats.StartRowIndex + "  " + stats.EndRowIndex);
                            worker = new BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);

                            // Specify that the background operation reports progress while it proceeds and can be cancelled.
                            worker.WorkerReportsProgress = true;
                            worker.WorkerSupportsCancellation = true;


                            int end_row = stats.EndRowIndex;

                            int total_column = stats.NumberOfColumns;

                            // The bar runs from 1 to the sheet's last row number because DoWork
                            // reports row numbers, not percentages.
                            progressBar1.Minimum = 1;
                            // The code treats an EndRowIndex of -1 as a sheet with no data. The
                            // form then closes and the worker never runs.
                            if (end_row == -1)
                            {
                                MessageBox.Show("No hay registros en el archivo");
                                this.Close();
                            }
                            else
                            {
                                progressBar1.Maximum = end_row;
                                this.label1.Text = "Iniciando...";
                                //Ejecución asíncrona:
                                worker.RunWorkerAsync(end_row);
                            }

                        }
                        else if (result1 == DialogResult.No)
                        {

                            this.Close();
                        }
                    }
                    else
                    {
                        Principal.mensajeError();
                    }

                }
                catch (Exception ex)
                {
                    // Every exception in the try block lands here, including ones from the
                    // permission check or worker setup. All of them show the same file message.
                    MessageBox.Show("Error intentando abrir archivo verifique que el archivo no este abierto, cierre su archivo y vuelva a intentarlo.", "Error en archivo");
                }


            }
        }

        /// <summary>
        /// Opens the sheet "Sheet1" of the workbook that the import reads.
        /// </summary>
        public void abrirArchivo(string archivo)
        {
            sl = new SLDocument(archivo, "Sheet1");
            // Statistics are taken once, when the file is opened. DoWork's loop bounds and the
            // progress label depend on them.
            stats = sl.GetWorksheetStatistics();
            iStartColumnIndex = stats.StartColumnIndex;
        }

        /// <summary>
        /// Makes sure the department exists, then inserts the product or overwrites it. Text fields
        /// go in as parameters, while numeric ones are written into the SQL text.
        /// </summary>
        private void insertarProducto(string codigo, string descripcion, int se_vende_a_granel, decimal costo, decimal precio, int utiliza_inventario, decimal stock,
                                      string departamento, decimal existencia, string tipo_producto, string tipo_unidad)
        {
            // INSERTA EL DEPARTAMENTO
            List<string[]> campos_departamento = new List<string[]>();
            campos_departamento.Add(new string[] { "@departamento", departamento });
            // If the department is already there, the upsert sets it to the same value. Either way
            // the product can then reference it.
            sql.consulta2("INSERT INTO departamentos (departamento) " +
                        "VALUES (@departamento) " +
                        "ON DUPLICATE KEY UPDATE departamento = VALUES(departamento);", campos_departamento);


            //actualizamos o insertamos el producto
            string consultaSQL = "begin;";
            consultaSQL += "INSERT INTO productos (productoid,descripcion,se_vende_por,costo,precio,utiliza_inventario,stock,departamento,existencia,fecha_alta,tipo_producto,tipo_unidad)";
            consultaSQL += " VALUES (@codigo,@descripcion,'" + se_vende_a_granel + "'";
            // fecha_alta is always CURDATE(). Because the update branch copies VALUES(fecha_alta),
            // re-importing an existing product also resets its date to today.
            consultaSQL += ",'" + costo + "','" + precio + "'," + utiliza_inventario + ",'" + stock + "',@departamento,'" + existencia + "',CURDATE(),@tipo_producto,@tipo_unidad) ";
            consultaSQL += "ON DUPLICATE KEY UPDATE ";
            consultaSQL += "productoid = VALUES(productoid), ";
            consultaSQL += "descripcion = VALUES(descripcion), ";
            consultaSQL += "se_vende_por = VALUES(se_vende_por), ";
            consultaSQL += "costo = VALUES(costo), ";
            consultaSQL += "precio = VALUES(precio), ";
            consultaSQL += "utiliza_inventario = VALUES(utiliza_inventario), ";
            consultaSQL += "stock = VALUES(stock), ";
            consultaSQL += "departamento = VALUES(departamento), ";
            consultaSQL += "existencia = VALUES(existencia), ";
            consultaSQL += "fecha_alta = VALUES(fecha_alta), ";
            consultaSQL += "tipo_producto = VALUES(tipo_producto), ";
            consultaSQL += "tipo_unidad = VALUES(tipo_unidad);";
            consultaSQL += "commit;";
            Console.WriteLine("consulta opt: " + consultaSQL);
            // Each entry pairs a parameter name with its value. @departamento repeats the value
            // used by the department insert above.
            List<string[]> campos_valores = new List<string[]>();
            campos_valores.Add(new string[] { "@codigo", codigo });
            campos_valores.Add(new string[] { "@descripcion", descripcion });
            campos_valores.Add(new string[] { "@departamento", departamento });
            campos_valores.Add(new string[] { "@tipo_producto", tipo_producto });
            campos_valores.Add(new string[] { "@tipo_unidad", tipo_unidad });
            sql.consulta2(consultaSQL, campos_valores);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            exportarPlantillaExcel();
        }

        private void exportarPlantillaExcel()
        {
            //abrimos UN FormDialog que nos de la opcion de guardar un archivo
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Fichero Excel (*.xlsx)|*.xlsx";
            saveFileDialog1.FileName = "catalogo_productos.xlsx";
            saveFileDialog1.Title = "Generar Plantilla";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The Boolean result selects the message. Only IOException comes back as false;
                // any other exception from exportarCatalogo reaches this handler.
                if (exportarCatalogo(saveFileDialog1.FileName))
                    MessageBox.Show("EL CATALOGO FUE EXPORTADO EXITOSAMENTE", "PROCESO TERMINADO");
                else
                    MessageBox.Show("Error intentando guardar archivo, verifique que el archivo no este abierto por otro programa", "Error en archivo", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Writes the catalogue to the file; false when it cannot be saved.
        /// </summary>
        public bool exportarCatalogo(string archivo)
        {
            {
                //creamos nueva plantilla
                SLDocument sl = new SLDocument();
                // Row 1 holds bold headers in A–K. Their order matches the positional order DoWork
                // reads, so an exported file can be imported again, because its first used column
                // is A.
                SLStyle headerStyle = sl.CreateStyle();
                headerStyle.Font.Bold = true;
                sl.SetColumnWidth(1, 15);
                sl.SetColumnWidth(2, 25);
                sl.SetColumnWidth(3, 15);
                sl.SetColumnWidth(4, 15);
                sl.SetColumnWidth(5, 15);
                sl.SetColumnWidth(6, 15);
                sl.SetColumnWidth(7, 15);
                sl.SetColumnWidth(8, 15);
                sl.SetColumnWidth(9, 15);
                sl.SetColumnWidth(10, 15);
                sl.SetColumnWidth(11, 15);
                sl.SetCellStyle("A1", headerStyle);
                sl.SetCellStyle("B1", headerStyle);
                sl.SetCellStyle("C1", headerStyle);
                sl.SetCellStyle("D1", headerStyle);
                sl.SetCellStyle("E1", headerStyle);
                sl.SetCellStyle("F1", headerStyle);
                sl.SetCellStyle("G1", headerStyle);
                sl.SetCellStyle("H1", headerStyle);
                sl.SetCellStyle("I1", headerStyle);
                sl.SetCellStyle("J1", headerStyle);
                sl.SetCellStyle("K1", headerStyle);
                sl.SetCellValue("A1", "codigo_barras");
                sl.SetCellValue("B1", "descripcion");
                sl.SetCellValue("C1", "se_vende_por");
                sl.SetCellValue("D1", "costo");
                sl.SetCellValue("E1", "precio");
                sl.SetCellValue("F1", "utiliza_inventario");
                // The header says stock_min, but the cell below it holds the stock column from the
                // query.
                sl.SetCellValue("G1", "stock_min");
                sl.SetCellValue("H1", "departamento");
                sl.SetCellValue("I1", "existencia");
                sl.SetCellValue("J1", "tipo_producto");
                sl.SetCellValue("K1", "tipo_unidad");

                // inserta los prodductos
                DataTable dt = sql.consulta("SELECT productoid,descripcion,se_vende_por ,costo ,precio,utiliza_inventario, stock, departamento, existencia, tipo_producto, tipo_unidad FROM productos WHERE  estatus=1 AND productoid NOT IN ('REC')");

                // Data starts under the header. With three products, rows 2, 3 and 4 are filled.
                int i = 2;
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        Console.WriteLine(r.ToString());
                        // Each value is turned into a string, so cells are written as text. A NULL
                        // field becomes an empty cell, and on re-import that row would fail the
                        // required-cells check if it falls in the first nine columns.
                        sl.SetCellValue("A" + i, r.ItemArray.ElementAt(0) + "");
                        sl.SetCellValue("B" + i, r.ItemArray.ElementAt(1) + "");
                        sl.SetCellValue("C" + i, r.ItemArray.ElementAt(2) + "");
                        sl.SetCellValue("D" + i, r.ItemArray.ElementAt(3) + "");
                        sl.SetCellValue("E" + i, r.ItemArray.ElementAt(4) + "");
                        sl.SetCellValue("F" + i, r.ItemArray.ElementAt(5) + "");
                        sl.SetCellValue("G" + i, r.ItemArray.ElementAt(6) + "");
                        sl.SetCellValue("H" + i, r.ItemArray.ElementAt(7) + "");
                        sl.SetCellValue("I" + i, r.ItemArray.ElementAt(8) + "");
                        sl.SetCellValue("J" + i, r.ItemArray.ElementAt(9) + "");
                        sl.SetCellValue("K" + i, r.ItemArray.ElementAt(10) + "");
                        i++;
                    }
                }

                try
                {
                    sl.SaveAs(archivo);
                    return true;
                }
                catch (IOException ex)
                {
                    return false;
                }
            }
        }

        private void buttonCerrar_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // This event handler is where the actual work is done.
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the BackgroundWorker object that raised this event.
            BackgroundWorker worker = sender as BackgroundWorker;
            // Reads the first row of the parameters table. If that table is empty, Rows[0] throws
            // and the run ends in RunWorkerCompleted's error branch.
            double porcentaje_utilidad = Convert.ToDouble(modeloParametros.listarTodos().Rows[0]["porcentaje_utilidad"].ToString());
            // Skips the header row. With StartRowIndex 1, processing starts at row 2, which
            // matches the export layout.
            row = stats.StartRowIndex + 1;
            while (row <= stats.EndRowIndex)

            {
                Console.WriteLine("row " + row);


                // The first blank code cell ends the whole import. If rows 2–10 are filled, row 11
                // is blank and row 12 is filled, only rows 2–10 are processed, and row 11 is never
                // reported as progress.
                if (sl.GetCellValueAsString(row, iStartColumnIndex) == null || sl.GetCellValueAsString(row, iStartColumnIndex).Equals(""))
                {
                    Console.WriteLine("el valor es null");
                    break;
                }
                // The first nine columns, code through existencia, must all be non-empty. Columns
                // 9 and 10 may be blank and fall back to fixed defaults in the call below.
                if (sl.GetCellValueAsString(row, iStartColumnIndex)            != null && !sl.GetCellValueAsString(row, iStartColumnIndex).Equals("") // CODIGO
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 1) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 1).Equals("") // DESCRIPCION
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 2) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 2).Equals("") // SE VENDE
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 3) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 3).Equals("") // COSTO
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 4) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 4).Equals("") // PRECIO
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 5) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 5).Equals("") // UTILIZA INVENTARIO
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 6) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 6).Equals("") // STOCK
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 7) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 7).Equals("") // DEPARTAMENTO
                    && sl.GetCellValueAsString(row, iStartColumnIndex + 8) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 8).Equals("") // EXISTENCIA
                )
                {
                    double utilidad = double.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 3)) * (porcentaje_utilidad * 0.01);
                    double costo = double.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 3));

                    // Columns are read by position from the sheet's first used column: code,
                    // description, se vende por, cost, price, uses inventory, stock, department,
                    // existencia, tipo_producto, tipo_unidad. A non-numeric cell makes Parse
                    // throw, which ends the loop and is reported as an error. Rows already written stay in the database
                    // because each row is committed on its own.
                    insertarProducto(sl.GetCellValueAsString(row, iStartColumnIndex),
                                     sl.GetCellValueAsString(row, iStartColumnIndex + 1),
                                     int.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 2)),
                                     decimal.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 3)),
                                     decimal.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 4)),
                                     int.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 5)),
                                     decimal.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 6)),
                                     sl.GetCellValueAsString(row, iStartColumnIndex + 7) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 7).Equals("") ? sl.GetCellValueAsString(row, iStartColumnIndex + 7) : "OTRO",
                                     decimal.Parse(sl.GetCellValueAsString(row, iStartColumnIndex + 8)),
                                     sl.GetCellValueAsString(row, iStartColumnIndex + 9) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 9).Equals("") ? sl.GetCellValueAsString(row, iStartColumnIndex + 9) : "01010101",
                                     sl.GetCellValueAsString(row, iStartColumnIndex + 10) != null && !sl.GetCellValueAsString(row, iStartColumnIndex + 10).Equals("") ? sl.GetCellValueAsString(row, iStartColumnIndex + 10) : "H87");
                }
                else
                {
                    // A rejected row is not written. It is logged by row number and by code plus
                    // description, and the loop goes on.
                    esRegistroInvalido = true;
                    error += row + " ,";
                    codigo_barras += "codigo: " + sl.GetCellValueAsString(row, iStartColumnIndex) + " - " + sl.GetCellValueAsString(row, iStartColumnIndex + 1) + " ,";
                }

                // Checked once per row, after the row is written or rejected. When it is set, the
                // row in progress is kept and RunWorkerCompleted takes the Cancelled branch.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
                else
                {
                    // Adds 200 ms per row, so a 500-row sheet takes at least 100 seconds. The row
                    // number goes to ReportProgress as the progress value.
                    Thread.Sleep(200);
                    worker.ReportProgress(row);
                    row++;
                }
            }

            // This runs only if the loop ended without an exception. A Parse failure skips the
            // file, even for rows already rejected.
            if (esRegistroInvalido == true)
            {

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Each comma separates one entry, so a comma inside a code or description also
                // splits that entry across lines, and the trailing comma leaves an empty last
                // line.
                string[] lines = codigo_barras.Split(',');
                sb.AppendLine("Error de validacion en los siguientes registros: ");
                foreach (string strCode in lines)
                {
                    sb.AppendLine(strCode);
                }
                // The path is relative to the process's working directory. The file is overwritten
                // on each run and opened in Notepad from the worker thread, before the completion
                // messages appear.
                string path = ".\\Errores.txt";
                File.WriteAllText(path, sb.ToString());
                Process.Start("notepad.exe", path);
            }


        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error carries any exception thrown in DoWork, such as a Parse failure. row still
            // holds the row being processed at that moment.
            if (e.Error != null)
            {
                this.label1.Text = "Error";
                MessageBox.Show("Importación detenida en la fila " + row + ": " + e.Error.Message);
            }
            else if (e.Cancelled)
            {
                this.label1.Text = "Cancelled";
            }
            else
            {
                // The form closes first, and the messages are then shown without it. The list of
                // rejected rows comes from error, for example "3 ,7 ,".
                this.label1.Text = "Completado";
                this.Close();
                if (esRegistroInvalido) MessageBox.Show("EL CATALOGO FUE ACTUALIZADO PERO ALGUNOS REGISTROS FUERON IGNORADOS, DATOS INVALIDOS EN LAS FILAS: " + error, "PROCESO TERMINADO");
                MessageBox.Show("El proceso de importación ha finalizado");

            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

            // Both buttons are disabled at every report, so once the first row is processed no new
            // import or export can start from this form. Nothing here turns them back on.
            this.button1.Enabled = false;
            this.button_guardar.Enabled = false;
            // ProgressPercentage carries the sheet row number, which fits the bar's 1..end_row
            // range. For a sheet whose rows run 1..120, it climbs from 2 to 120, and the label
            // reads "Procesando 2 de 120 registros".
            this.progressBar1.Value = e.ProgressPercentage;

            this.label1.Text = "Procesando " + e.ProgressPercentage + " de " + stats.EndRowIndex + " registros";

        }
    }
}
