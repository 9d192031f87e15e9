/*
 * Parks sales under a text reference. guardar writes a ventas_pendientes header plus its
 * ventas_pendientes_codigos lines, and getPorRefUltima7Dias finds headers by reference from the
 * last seven days. codigos reads a header's lines, and eliminar removes both. Writes go through
 * the inherited sqlEjecutar as begin…commit batches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace WelroRia.modelos
{
    class VentasPendientesModelo : GenericoModelo
    {
        public VentasPendientesModelo()
        {
            this.tabla = "ventas_pendientes";
            this.nombrePk = "venta_pendienteid";
        }

        public DataTable getPorRefUltima7Dias(string referencia)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@referencia", referencia });
            // The window is measured from the server's NOW() down to the time of day, so a header
            // saved exactly seven days ago at a later hour still matches.
            return this.sqlEjecutar.consulta2("SELECT * \r\n" +
                "                FROM ventas_pendientes vp\r\n" +
                "                WHERE vp.referencia=@referencia AND vp.fecha>=DATE_SUB(NOW(),INTERVAL 7 DAY)", parametros);
        }

        /// <summary>
        /// Saves a sale under a reference in one batch: the header and one row per line
        /// (productoid, precio, cantidad). Returns the rows written.
        /// </summary>
        public int guardar(string referencia, string usuario, DataTable lineas)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@referencia", referencia });
            parametros.Add(new string[] { "@usuario", usuario });
            // LAST_INSERT_ID() is captured in @idPendiente right after the header insert, so every
            // line insert can point to that header.
            string s = "begin;INSERT INTO ventas_pendientes (referencia,fecha,usuario) VALUES (@referencia,NOW(),@usuario);SET @idPendiente=LAST_INSERT_ID();";
            for (int i = 0; i < lineas.Rows.Count; i++)
            {
                // Parameter names carry the row index: two lines give @productoid0 and
                // @productoid1, each with a matching @precio and @cantidad.
                parametros.Add(new string[] { "@productoid" + i, lineas.Rows[i]["productoid"].ToString() });
                parametros.Add(new string[] { "@precio" + i, Convert.ToDouble(lineas.Rows[i]["precio"]).ToString(CultureInfo.InvariantCulture) });
                parametros.Add(new string[] { "@cantidad" + i, Convert.ToDouble(lineas.Rows[i]["cantidad"]).ToString(CultureInfo.InvariantCulture) });
                s += "INSERT INTO ventas_pendientes_codigos (venta_pendienteid,productoid,precio,cantidad) VALUES (@idPendiente,@productoid" + i + ",@precio" + i + ",@cantidad" + i + ");";
            }
            return this.sqlEjecutar.alterar2(s + "commit;", parametros);
        }

        public DataTable codigos(int ventaPendienteId)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@id", ventaPendienteId.ToString() });
            return this.sqlEjecutar.consulta2("SELECT productoid,precio,cantidad FROM ventas_pendientes_codigos WHERE venta_pendienteid=@id", parametros);
        }

        public int eliminar(int ventaPendienteId)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@id", ventaPendienteId.ToString() });
            // Lines are deleted before their header, inside one batch.
            return this.sqlEjecutar.alterar2("begin;DELETE FROM ventas_pendientes_codigos WHERE venta_pendienteid=@id;"
                + "DELETE FROM ventas_pendientes WHERE venta_pendienteid=@id;commit;", parametros);
        }
    }
}
