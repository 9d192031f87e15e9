/*
 * Exercises settings screens and the notification alarm against the shared test database: scale
 * setup feeding the inventory form, the saved scale label, the database backup, per-user reading
 * of notifications, and the button blink started from a worker thread. Each test prepares the
 * database through Entorno, builds a form, drives its controls or public methods, and then checks
 * the controls or the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FuncGen;
using WelroRia;
using WelroRia.modelos;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, and these tests all share one
    /// database.
    /// </summary>
    [Collection("bd")]
    public class AjustesDosTests
    {
        [Fact]
        public void BasculaGuardadaLaOfreceAgregarInventario()
        {
            Entorno.comoAdmin();
            // Q1 has to exist because AgregarInventario is opened for that code below.
            Entorno.mysql("INSERT INTO productos (productoid,descripcion,se_vende_por,tipo_producto,tipo_unidad,departamento) VALUES ('Q1','QUESO',1,1010101,'KGM','OTRO')");
            using (WelroRia.vistas.Basculas f = new WelroRia.vistas.Basculas())
            {
                DataGridView g = Entorno.campo<DataGridView>(f, "dataGridViewBasculas");
                // A numeric port saves and guardar returns 1; after a second row whose port is the
                // text puerto, guardar returns -1.
                g.Rows.Add("TORREY", "Mostrador", "9101");
                Assert.Equal(1, f.guardar());
                g.Rows.Add("TORREY", "Otra", "puerto");
                Assert.Equal(-1, f.guardar());
            }
            using (AgregarInventario a = new AgregarInventario("Q1"))
            {
                ComboBox c = Entorno.campo<ComboBox>(a, "comboBox_basculas");
                // The scale saved above is the first choice offered, and its port 9101 is the
                // selected value.
                Assert.Equal("Mostrador", ((ItemBascula)c.Items[0]).Nombre);
                Assert.Equal(9101, Convert.ToInt32(c.SelectedValue));
            }
        }

        [Fact]
        public void EtiquetaSeGuardaYSeMuestraAlVolver()
        {
            // Starts from a fresh database, so the text read back can only come from the save
            // below.
            Entorno.baseNueva();
            using (WelroRia.vistas.EtiquetaBascula f = new WelroRia.vistas.EtiquetaBascula())
            {
                Entorno.campo<TextBox>(f, "textBoxEtiqueta").Text = "PLU-40x30";
                f.guardar();
            }
            // A second, separate instance shows the label is loaded from storage and not kept in
            // the first form.
            using (WelroRia.vistas.EtiquetaBascula f = new WelroRia.vistas.EtiquetaBascula())
            {
                Assert.Equal("PLU-40x30", Entorno.campo<TextBox>(f, "textBoxEtiqueta").Text);
            }
        }

        [Fact]
        public void RespaldoContieneLasTablasYUnErrorSeExplica()
        {
            Entorno.comoAdmin();
            string archivo = Path.GetTempFileName();
            using (WelroRia.vistas.BaseDeDatos f = new WelroRia.vistas.BaseDeDatos())
            {
                Assert.True(f.respaldar(archivo));
                string texto = File.ReadAllText(archivo);
                Assert.Contains("CREATE TABLE `ventas`", texto);
                Assert.Contains("INSERT INTO `usuarios`", texto);
                // A directory that does not exist makes respaldar return false and leave an
                // explanation in labelMensaje.
                Assert.False(f.respaldar("/no/existe/respaldo.sql"));
                Assert.StartsWith("No se pudo respaldar", Entorno.campo<Label>(f, "labelMensaje").Text);
            }
        }

        [Fact]
        public void LeerNotificacionesLasQuitaSoloParaEseUsuario()
        {
            Entorno.comoAdmin();
            // A second user is needed to show that marking notifications as read is done per user.
            new Usuarios_Modelo().guardar("cajero", "cajero", "Cajero", "/tmp/t.txt", 0);
            NotificacionesModelo m = new NotificacionesModelo();
            // The message is stored with its <b> markup, and the grid below shows it with the tags
            // removed.
            m.insertarFechaActual("Producto bajo en inventario: <b>P1</b> PAN", 1);
            Assert.True(m.getExistenNuevas("admin"));
            // Opening and closing this form as admin makes getExistenNuevas false for admin, while
            // cajero still has the message unread.
            using (NotificacionesFrm f = new NotificacionesFrm())
            {
                DataGridView g = Entorno.campo<DataGridView>(f, "dataGridViewNotificaciones");
                Assert.Equal("Producto bajo en inventario: P1 PAN", g.Rows[0].Cells[1].Value);
            }
            Assert.False(m.getExistenNuevas("admin"));
            Assert.True(m.getExistenNuevas("cajero"));
        }

        [Fact]
        public void AlarmaDeNotificacionesParpadeaElBotonDesdeSuHilo()
        {
            Entorno.comoAdmin();
            using (Principal p = new Principal())
            {
                p.Show();
                Button boton = Entorno.campo<Button>(p, "buttonNotificacion");
                System.Drawing.Image antes = boton.BackgroundImage;
                // alarmaEncendida is private, so it is set through reflection to put the form in
                // the alarm state.
                System.Reflection.FieldInfo alarma = typeof(Principal).GetField("alarmaEncendida", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                alarma.SetValue(p, true);
                Exception error = null;
                // With this check on, touching a control from the worker thread throws
                // InvalidOperationException, and the lambda stores that exception in error.
                Control.CheckForIllegalCrossThreadCalls = true;
                System.Threading.Thread hilo = new System.Threading.Thread(() => { try { Entorno.llamar(p, "encenderAlarma"); } catch (Exception ex) { error = ex; } });
                hilo.Start();
                // Pumps messages on the UI thread for about 15 × 50 = 750 ms, so any work that
                // encenderAlarma passes to the UI thread can run. A plain Join here could block
                // forever if the worker waits on Invoke.
                for (int i = 0; i < 15; i++) { System.Threading.Thread.Sleep(50); Application.DoEvents(); }
                // Clearing the flag ends the alarm, and the loop keeps pumping messages until the
                // worker thread exits.
                alarma.SetValue(p, false);
                while (hilo.IsAlive) Application.DoEvents();
                // Reset before the asserts, so a failing assertion cannot leave the check switched
                // on.
                Control.CheckForIllegalCrossThreadCalls = false;
                Assert.Null(error);
                // A different image object shows that the blink reached the button.
                Assert.NotSame(antes, boton.BackgroundImage);
            }
        }
    }
}
