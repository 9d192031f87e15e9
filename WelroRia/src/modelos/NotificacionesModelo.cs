/*
 * Keeps the notifications feed. Rows go into notificaciones with the server time, and each user's
 * read position is the id stored in usuarios.ultima_notifi_leida. getUltimas and getExistenNuevas
 * compare notification ids against that marker, and actualizarUltimaDeUsuario moves it.
 * comprobarInsercionNotificacion turns the low-stock rows from ProductosModelo into type 1
 * notifications. All queries run through the inherited sqlEjecutar.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace WelroRia.modelos
{
    class NotificacionesModelo : GenericoModelo
    {
        public NotificacionesModelo()
        {
            this.tabla = "notificaciones";
            this.nombrePk = "id";
        }

        public DataTable getUltimas(string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            // Returns only ids above the user's marker, newest first. An unknown user makes the
            // subquery NULL, so no rows come back.
            return this.sqlEjecutar.consulta2("select *\r\n" +
                "                from notificaciones n\r\n" +
                "                where n.id > (select u.ultima_notifi_leida from usuarios u where u.usuario = @usuario)\r\n" +
                "                ORDER BY n.id DESC", parametros);
        }

        public DataTable getUltimasRecibidas()
        {
            // Ignores read markers and returns at most the 30 highest ids.
            return this.sqlEjecutar.consulta2("select *\r\n" +
                "                from notificaciones n\r\n" +
                "                ORDER BY n.id DESC\r\n" +
                "                LIMIT 30", null);
        }

        public int actualizarUltimaDeUsuario(int id, string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@id", id.ToString() });
            parametros.Add(new string[] { "@usuario", usuario });
            return this.sqlEjecutar.alterar2("UPDATE usuarios u SET u.ultima_notifi_leida=@id WHERE u.usuario=@usuario", parametros);
        }

        public bool getExistenNuevas(string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            // Counts with the same filter as getUltimas; an unknown user gives a count of 0, and
            // so false.
            if (this.sqlEjecutar.consulta_int2("select count(n.id)\r\n" +
                "                from notificaciones n\r\n" +
                "                where n.id > (select u.ultima_notifi_leida from usuarios u where u.usuario = @usuario)", parametros) > 0)
            {
                return true;
            }
            return false;
        }

        public void comprobarInsercionNotificacion(List<string> listCodigos)
        {
            ProductosModelo productosModelo = new ProductosModelo();
            foreach (DataRow fila in productosModelo.bajosEnInventario(listCodigos).Rows)
            {
                string existencia;
                // A se_vende_por of "0" shows existencia as a whole number, where Convert.ToInt32
                // rounds 3.5 to 4. Any other value keeps the fraction.
                if (fila["se_vende_por"].ToString() != "0")
                {
                    existencia = Convert.ToDouble(fila["existencia"]).ToString();
                }
                else
                {
                    existencia = Convert.ToInt32(fila["existencia"]).ToString();
                }
                // The message wraps the product code in a <b> tag and puts a newline before the
                // stock figure.
                this.insertarFechaActual("Producto bajo en inventario: <b>" + fila["productoid"] + "</b> " + fila["descripcion"] +
                    " \n(Existencia: " + existencia + ")", 1);
            }
        }

        public int insertarFechaActual(string mensaje, int tipo)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@mensaje", mensaje });
            parametros.Add(new string[] { "@tipo", tipo.ToString() });
            // The fecha comes from the server's NOW(), not from the client clock.
            return this.sqlEjecutar.alterar2("INSERT notificaciones (mensaje,fecha,tipo) VALUES (@mensaje,NOW(),@tipo)", parametros);
        }
    }
}
