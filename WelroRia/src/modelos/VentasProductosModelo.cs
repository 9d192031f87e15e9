/*
 * Binds the generic helpers to ventas_productos and lists a sale's lines with product details.
 */
using System.Collections.Generic;
using System.Data;
using FuncGen;

namespace WelroRia.modelos
{
    class VentasProductosModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public VentasProductosModelo()
        {
            this.tabla = "ventas_productos";
            this.nombrePk = "venta_productoid";
        }

        public DataTable getPorVenta(int ventaid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@ventaid", ventaid.ToString() });
            // The inner join adds descripcion, se_vende_por, tipo_producto and tipo_unidad from
            // productos, and drops any line whose productoid has no productos row.
            return this.sql.consulta2("select vp.*,p.descripcion,p.se_vende_por,p.tipo_producto,p.tipo_unidad\r\n" +
                "                from ventas_productos vp\r\n" +
                "                inner join productos p on p.productoid=vp.productoid\r\n" +
                "                where vp.ventaid=@ventaid", parametros);
        }
    }
}
