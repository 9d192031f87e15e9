/*
 * Reads the taxes stored against sold lines in ventas_producto_impuesto, each joined to
 * cat_impuestos for its description. Taxes can be read per sold line by id, per sold line with
 * caller-built parameters, or totalled per tax across a whole sale.
 */
using System.Collections.Generic;
using System.Data;
using FuncGen;

namespace WelroRia.modelos
{
    class VentasProductoImpuestoModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public VentasProductoImpuestoModelo()
        {
            this.tabla = "ventas_producto_impuesto";
            this.nombrePk = "PK_venta_impuesto";
        }

        public DataTable getPorVentaProductoId(int ventaProductoId)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@ventaProductoid", ventaProductoId.ToString() });
            // vpi.* brings every stored column; the inner join drops rows whose tax is not in
            // cat_impuestos.
            return this.sql.consulta2("SELECT vpi.*,i.descripcion\r\n" +
                "                FROM ventas_producto_impuesto vpi\r\n" +
                "                INNER JOIN cat_impuestos i ON i.PK_impuesto=vpi.fk_impuesto\r\n" +
                "                where vpi.venta_productoid=@ventaProductoid", parametros);
        }

        public DataTable listarPorProductoVenta(List<string[]> listVariables)
        {
            return this.sql.consulta2("SELECT vpi.venta_productoid AS ventaProductoId, vpi.fk_impuesto, " +
                " ci.descripcion, vpi.impuesto, ci.porcentaje " +
                " FROM ventas_producto_impuesto vpi " +
                " INNER JOIN cat_impuestos ci ON ci.PK_impuesto = vpi.fk_impuesto " +
                " WHERE vpi.venta_productoid =@ventaProductoId ", listVariables);
        }

        /// <summary>
        /// One row per tax for a sale: the quantity times the per-unit tax, summed across its lines.
        /// Three units carrying 1.50 each of the same tax give a total of 4.50. A sale without
        /// lines returns no rows.
        /// </summary>
        public DataTable getImpuestosPorVenta(int noVenta)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@noVenta", noVenta.ToString() });
            // The sale filter sits in the join, so lines of other sales never reach the sum.
            // Rounding happens after summing, so three units of 0.333 give 0.999, returned as
            // 1.00.
            return this.sql.consulta2("select vpi.fk_impuesto,ROUND(SUM(vpi.impuesto*vp.cantidad),2) as total,i.descripcion,i.porcentaje\r\n" +
                "                from ventas_producto_impuesto vpi\r\n" +
                "                inner join cat_impuestos i on i.PK_impuesto=vpi.fk_impuesto\r\n" +
                "                inner join ventas_productos vp on vp.venta_productoid=vpi.venta_productoid AND vp.ventaid=@noVenta\r\n" +
                "                group by vpi.fk_impuesto", parametros);
        }
    }
}
