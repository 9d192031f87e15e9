/*
 * Binds the generic helpers to productos_impuestos, which links products to cat_impuestos, and
 * lists one product's taxes.
 */
using System.Collections.Generic;
using System.Data;
using FuncGen;

namespace WelroRia.modelos
{
    class ProductosImpuestosModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public ProductosImpuestosModelo()
        {
            this.tabla = "productos_impuestos";
            this.nombrePk = "PK_producto_impuesto";
        }

        public DataTable listarPorProducto(string codigo)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@idProducto", codigo });
            // Uses the same clave, descripcion and porcentaje aliases as
            // CatImpuestoModelo.listarActivos, so both results share columns. A product with no
            // links yields an empty table, and only links with a matching tax survive the inner
            // join.
            return this.sql.consulta2("select pim.fk_impuesto as clave, ci.descripcion as descripcion, \r\n" +
                "                    ci.porcentaje as porcentaje\r\n" +
                "                from cat_impuestos ci \r\n" +
                "                INNER JOIN productos_impuestos pim on pim.fk_impuesto = ci.PK_impuesto\r\n" +
                "                where pim.productoid =@idProducto", parametros);
        }
    }
}
