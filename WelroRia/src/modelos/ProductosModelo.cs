/*
 * Product queries for the productos table, run through the sqlEjecutar helper inherited from
 * GenericoModelo. Values are always sent as named parameters. The only text built into the SQL is
 * the IN list of parameter names and a fixed department filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;
using FuncGen;

namespace WelroRia.modelos
{
    class ProductosModelo : GenericoModelo
    {              
        /// <summary>
        /// Contructor donde se generan todos los parametros necesarios para una consulta
        /// </summary>
        public ProductosModelo() : base()
        {
            // These two fields set the table name and key column that this model passes to the
            // shared GenericoModelo base.
            tabla = "productos";
            nombrePk = "productoid";
        }

        /// <summary>
        /// Returns the products from the given codes that use inventory, have a stock level above
        /// 0, and have fewer units on hand than that level. The recharge code is skipped.
        /// </summary>
        public DataTable bajosEnInventario(List<string> listCodigos)
        {
            string inParameter = "";
            List<string[]> parametros = new List<string[]>();

            // i only advances for codes that are kept, so the parameter names stay consecutive.
            // For ["A", recharge code, "B"] the list is "@codigo0,@codigo1".
            int i = 0;
            foreach (string it in listCodigos)
            {
                if (it != Principal.CODIGO_RECARGAS) {
                    if (inParameter != "")
                        inParameter += ",";

                    inParameter += "@codigo" + i;
                    parametros.Add(new string[] { "@codigo" + i, it});
                    ++i;
                }
            }

            // With no codes left the list is IN (NULL), which matches no product.
            if (inParameter == "") inParameter = "NULL";
            DataTable rs=sqlEjecutar.consulta2(@"SELECT *
                FROM productos p
                WHERE p.productoid in (" + inParameter + ") AND p.stock > 0 AND " +
	                "p.existencia < p.stock AND p.utiliza_inventario=1",parametros);

            return rs;
        }
        public DataTable PorComprar(String departamento)
        {
            List<string[]> parametros = new List<string[]>();

            string where = "";

            if (departamento != "Todos")
            {
                parametros.Add(new string[] { "@departamento", departamento });

                where += " and p.departamento=@departamento";
            }

            // The query sets @fechaInicio to 30 days before today and counts only sales with
            // estatus=0 from that date to today. Products with no such sales show 0. The filter
            // here is existencia<=stock, while bajosEnInventario uses a strict less-than.
            return sqlEjecutar.consulta2(@"
                SET @fechaInicio:=date_sub(CURDATE(), INTERVAL 30 DAY);
                SELECT p.productoid as Codigo,p.descripcion as Descripcion,p.departamento,p.costo,p.existencia,p.stock,IFNULL(pc.cantidad,0) as Venta_Ultimo_Mes
                FROM productos p
                LEFT JOIN (
	                SELECT vp.productoid as productoid,SUM(vp.cantidad) as cantidad
	                FROM ventas_productos vp
	                INNER JOIN ventas v ON v.ventaid=vp.ventaid and v.estatus=0 and date(v.fecha) BETWEEN @fechaInicio and CURDATE()
	                GROUP BY vp.productoid
	                ) pc ON p.productoid=pc.productoid
                WHERE p.existencia<=p.stock and p.stock>0 and p.utiliza_inventario=1 and p.estatus=1 "+where,parametros);            
        }
        public DataTable departamentos()
        {
            List<string[]> parametros = new List<string[]>();
            return sqlEjecutar.consulta2(@"SELECT departamento FROM departamentos",parametros);
        }
        /// <summary>
        /// The INNER JOIN means a product whose tipo_producto has no row in cat_tipo_producto
        /// returns no rows, as if the code did not exist.
        /// </summary>
        public DataTable buscarCodigo(string codigo)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            return sqlEjecutar.consulta2(@"SELECT p.descripcion,p.se_vende_por,p.costo,p.precio,p.utiliza_inventario,
                p.stock,p.existencia,p.departamento,p.estatus,p.imagen,ctp.c_ClaveProdServ,p.tipo_unidad FROM productos p INNER JOIN cat_tipo_producto ctp ON p.tipo_producto=ctp.c_ClaveProdServ WHERE productoid=@codigo",parametros);
        }

        public DataTable porDepartamento(string departamento)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@departamento", departamento });
            return sqlEjecutar.consulta2(@"SELECT productoid,descripcion,imagen,precio FROM productos WHERE departamento=@departamento ORDER BY productoid", parametros);
        }
        
        /// <summary>
        /// Passes back alterar2's result for an update of this product's estatus.
        /// </summary>
        public int modificarEstatus(string codigo,int estatus)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            parametros.Add(new string[] { "@estatus", estatus+"" });

            return sqlEjecutar.alterar2("UPDATE productos SET estatus=@estatus WHERE productoid=@codigo",parametros);
        }

        /// <summary>
        /// Returns the normal price and the wholesale price of the highest tier whose threshold is
        /// at or below the quantity. With tiers at 10 and 50, a quantity of 30 picks the tier at
        /// 10. With no matching tier, precio_mayoreo is 0.
        /// </summary>
        public DataTable getPrecios( string codigo, double cantidad)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            parametros.Add(new string[] { "@cantidad", cantidad + "" });

            return sqlEjecutar.consulta2(@"SELECT p.precio as precio_normal,IFNULL(pm.precio,0) as precio_mayoreo
                FROM productos p
                LEFT JOIN precio_mayoreo pm ON pm.productoid=p.productoid
	                AND pm.mas_de<=@cantidad
                WHERE p.productoid=@codigo
                ORDER BY pm.mas_de DESC
                LIMIT 1",parametros);
            
        }

    }
}
