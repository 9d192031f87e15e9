/*
 * Exercises product export and import through spreadsheet files, and the product search that reads
 * from the invoicing portal, with Python scripts from the stubs directory answering on local
 * ports. importar reproduces the Importar button: it opens the workbook and runs the private
 * worker_DoWork handler synchronously, so its exceptions reach the test. escribirLibro builds
 * input workbooks cell by cell. stub starts a script and waits until it accepts connections.
 * Changes to the current directory, PATH and DISPLAY are undone in a finally block, and the portal
 * process is killed and awaited the same way.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SpreadsheetLight;
using WelroRia;
using WelroRia.vistas;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shared bd collection keeps these tests from running in parallel with the other database
    /// tests.
    /// </summary>
    [Collection("bd")]
    public class StubsTests
    {
        /// <summary>Abre el libro y corre el trabajo del BackgroundWorker como lo arranca el boton Importar.</summary>
        static void importar(ImportarProductos f, string archivo)
        {
            f.abrirArchivo(archivo);
            // WorkerReportsProgress is set because BackgroundWorker.ReportProgress throws
            // InvalidOperationException otherwise. Called through reflection, an exception from
            // the handler arrives wrapped in TargetInvocationException.
            Entorno.llamar(f, "worker_DoWork", new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(null));
        }

        /// <summary>Guarda un libro con las filas dadas desde A1.</summary>
        static void escribirLibro(string archivo, string[][] filas)
        {
            SLDocument sl = new SLDocument();
            for (int i = 0; i < filas.Length; i++)
                for (int j = 0; j < filas[i].Length; j++) sl.SetCellValue((char)('A' + j) + (i + 1).ToString(), filas[i][j]);
            sl.SaveAs(archivo);
        }

        /// <summary>Arranca un sustituto de stubs/ en un puerto libre de 127.0.0.1 y espera a que escuche.</summary>
        public static Process stub(string archivo, out int puerto)
        {
            // Port 0 lets the system choose a free loopback port; the listener is stopped so the
            // script can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            puerto = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Process p = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Entorno.Raiz, "stubs", archivo) + "\" " + puerto) { UseShellExecute = false });
            // Polls up to 100 times with 100 ms pauses, about 10 seconds, until a connection
            // succeeds; otherwise the process is killed and an exception ends the test.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", puerto).Close(); return p; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            p.Kill();
            throw new Exception(archivo + " no escucha");
        }

        [Fact]
        public void ExportarCambiarPrecioEImportarLoDevuelveEnAltaProductos()
        {
            Entorno.comoAdmin();
            Entorno.mysql("INSERT INTO departamentos VALUES ('LACTEOS'); INSERT INTO productos (productoid,descripcion,se_vende_por,"
                + "costo,precio,utiliza_inventario,stock,departamento,existencia,fecha_alta) VALUES ('7501','LECHE',0,15,18.5,1,2,'LACTEOS',7,CURDATE());");
            string archivo = Path.GetTempFileName() + ".xlsx";
            using (ImportarProductos f = new ImportarProductos()) Assert.True(f.exportarCatalogo(archivo));

            SLDocument sl = new SLDocument(archivo, "Sheet1");
            // Row 1 holds the headers, row 2 the product and row 3 is empty, so exactly one
            // product was exported.
            Assert.Equal("7501", sl.GetCellValueAsString(2, 1));
            Assert.Equal("", sl.GetCellValueAsString(3, 1));
            // Column E is precio in the exported layout; this new price is what must come back
            // after the import.
            sl.SetCellValue("E2", "21.75");
            sl.SaveAs(archivo);
            // Deleting the product and its department means the import has to recreate both.
            Entorno.mysql("DELETE FROM productos WHERE productoid='7501'; DELETE FROM departamentos WHERE departamento='LACTEOS';");

            using (ImportarProductos f = new ImportarProductos()) importar(f, archivo);
            using (Productos p = new Productos())
            {
                p.Show();
                Entorno.campo<TextBox>(p, "textBox_codigo").Text = "7501";
                Entorno.llamar(p, "consultar_codigo");
                // The values are read back through the Productos form, which shows existencia with
                // three decimals.
                Assert.Equal("21.75", Entorno.campo<TextBox>(p, "textBox_precio").Text);
                Assert.Equal("7.000", Entorno.campo<TextBox>(p, "textBox_existencia").Text);
                Assert.Equal("LACTEOS", Entorno.campo<ComboBox>(p, "comboBox_departamento").Text);
            }
        }

        [Fact]
        public void UnaFilaIncompletaSeRechazaYLasDemasEntran()
        {
            Entorno.comoAdmin();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), archivo = Path.Combine(dir, "c.xlsx");
            Directory.CreateDirectory(dir);
            // Row B2 lacks precio; A1 and C3 are complete, and C3 has a fractional existencia.
            escribirLibro(archivo, new[] {
                new[] { "codigo_barras", "descripcion", "se_vende_por", "costo", "precio", "utiliza_inventario", "stock", "departamento", "existencia" },
                new[] { "A1", "ARROZ", "0", "10", "13", "1", "1", "ABARROTES", "5" },
                new[] { "B2", "FRIJOL", "0", "12", "", "1", "1", "ABARROTES", "5" },
                new[] { "C3", "AZUCAR", "1", "20", "26", "1", "1", "ABARROTES", "9.5" } });

            // Errores.txt se escribe en el directorio actual y notepad.exe es el sustituto de stubs/bin (en la consola).
            string cwd = Environment.CurrentDirectory, path = Environment.GetEnvironmentVariable("PATH"), display = Environment.GetEnvironmentVariable("DISPLAY");
            // These settings are process-wide, so they are restored in finally for whatever runs
            // next.
            Environment.CurrentDirectory = dir;
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Entorno.Raiz, "stubs/bin") + ":" + path);
            Environment.SetEnvironmentVariable("DISPLAY", "");
            try
            {
                using (ImportarProductos f = new ImportarProductos())
                {
                    importar(f, archivo);
                    // error names the worksheet row of the rejected line, row 3 counting the
                    // header as row 1.
                    Assert.Equal("3 ,", Entorno.campo<string>(f, "error"));
                }
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("DISPLAY", display);
            }
            Assert.Contains("codigo: B2 - FRIJOL", File.ReadAllText(Path.Combine(dir, "Errores.txt")));
            // Only the complete rows were inserted, and C3 keeps its 9.5 units.
            Assert.Equal("A1\t13.00\t5.000\nC3\t26.00\t9.500", Entorno.mysql("SELECT productoid,precio,existencia FROM productos WHERE departamento='ABARROTES' ORDER BY 1"));
        }

        [Fact]
        public void TextoEnUnaColumnaNumericaDetieneLaImportacionYLoDice()
        {
            Entorno.comoAdmin();
            string archivo = Path.GetTempFileName() + ".xlsx";
            escribirLibro(archivo, new[] {
                new[] { "codigo_barras", "descripcion", "se_vende_por", "costo", "precio", "utiliza_inventario", "stock", "departamento", "existencia" },
                new[] { "A1", "ARROZ", "0", "DIEZ", "13", "1", "1", "ABARROTES", "5" } });
            int avisos = 0;
            // cerrarAvisos closes message boxes as they appear and counts them; the timer is
            // stopped once the form is disposed.
            System.Windows.Forms.Timer t = Entorno.cerrarAvisos(() => avisos++);
            using (ImportarProductos f = new ImportarProductos())
            {
                // Text in costo makes worker_DoWork throw; the inner exception is the handler's
                // own.
                Exception error = Assert.Throws<TargetInvocationException>(() => importar(f, archivo)).InnerException;
                // El BackgroundWorker entrega asi el error de worker_DoWork.
                Entorno.llamar(f, "worker_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(null, error, false));
                // The completion handler sets label1 to Error and shows exactly one notice.
                Assert.Equal("Error", Entorno.campo<Label>(f, "label1").Text);
            }
            t.Stop();
            Assert.Equal(1, avisos);
            // Nothing from the file was stored, since its only row failed.
            Assert.Equal("0", Entorno.mysql("SELECT COUNT(*) FROM productos WHERE productoid='A1'"));
        }

        [Fact]
        public void BuscarProductosListaLosTiposDelPortalYFiltraPorDivisionYGrupo()
        {
            Entorno.comoAdmin();
            int puerto;
            Process portal = stub("portal_facturacion.py", out puerto);
            try
            {
                // Points the web service URL at the local script.
                Entorno.mysql("UPDATE parametros_comercio SET urlWS='http://127.0.0.1:" + puerto + "'");
                using (BuscarProductos b = new BuscarProductos(1))
                {
                    b.Show();
                    DataGridView grid = Entorno.campo<DataGridView>(b, "dataGridView_productos");
                    // Unfiltered, the grid lists the 6 entries the script returns.
                    Assert.Equal(6, grid.Rows.Count);
                    Entorno.campo<CheckBox>(b, "checkBox_busqueda").Checked = true;
                    ComboBox division = Entorno.campo<ComboBox>(b, "comboBox_division_producto"), grupo = Entorno.campo<ComboBox>(b, "comboBox_grupo_producto");
                    division.SelectedValue = 50;
                    // SelectionChangeCommitted is raised only by user interaction, so the handler
                    // is called by hand after setting the value; the group combo is handled the
                    // same way.
                    Entorno.llamar(b, "comboBox_division_producto_SelectionChangeCommitted", division, EventArgs.Empty);
                    Assert.Equal(2, grupo.Items.Count);
                    grupo.SelectedValue = 5020;
                    Entorno.llamar(b, "comboBox_grupo_producto_SelectionChangeCommitted", grupo, EventArgs.Empty);
                    Assert.Equal(2, grid.Rows.Count);
                    Assert.Equal("50202306", grid.Rows[1].Cells["pkProductos"].Value);
                    Assert.Equal("Refrescos", grid.Rows[1].Cells["nombre"].Value);
                    TextBox texto = Entorno.campo<TextBox>(b, "TextBox_codigo");
                    texto.Text = "50";
                    // 50 keeps both rows, while 5%0 matches none, so % is taken as ordinary text
                    // by the filter.
                    Assert.Equal(2, grid.Rows.Count);
                    texto.Text = "5%0";
                    Assert.Equal(0, grid.Rows.Count);
                }
            }
            finally
            {
                // Killing and awaiting the script in finally keeps it from outliving a failed
                // test.
                portal.Kill();
                portal.WaitForExit();
            }
        }
    }
}
