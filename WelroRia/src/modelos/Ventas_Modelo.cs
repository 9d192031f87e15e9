using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using FuncGen;
using WelroRia.pojos;
using WelroRia.modelos;
using RestSharp;
using System.Net;
using WelroRia.lib;
using RestSharp.Authenticators;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;

namespace WelroRia.modelos
{
    class Ventas_Modelo:GenericoModelo
    {
        /// <summary>
        /// One ConsultasSQL per model instance, built from Principal.string_conector; every query
        /// in this class goes through it.
        /// </summary>
        ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        /// <summary>
        /// Sets the table name and key column that the inherited GenericoModelo members use, such
        /// as the actualizar call in enviarVenta, which marks a sale by its ventaid.
        /// </summary>
        public Ventas_Modelo()
        {
            tabla = "ventas";
            nombrePk = "ventaid";
        }

        /// <summary>
        /// Returns one row for the given shift, joined to its cashier's name. Dates come back as
        /// text in dd/mm/yyyy hh:mmAM/PM form. A closing date whose year is 0 (a zero date) becomes
        /// an empty string. usuarioCerro is '' when nobody has closed the shift. fecha_consulta is
        /// the server's current time.
        /// </summary>
        public DataTable datosCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid.ToString() });
            return sql.consulta2(@"
                SELECT 
                    DATE_FORMAT(c.fecha_apertura,'%d/%m/%Y %h:%i%p') as fecha_apertura
                    ,if(year(c.fecha_cierre)=0,'',DATE_FORMAT(c.fecha_cierre,'%d/%m/%Y %h:%i%p')) as fecha_cierre
                    ,c.estado,c.usuario,u.nombre as nombreCajero,IFNULL(c.usuario_cerro,'') as usuarioCerro,
                    DATE_FORMAT(NOW(),'%d/%m/%Y %h:%i%p') AS fecha_consulta
                FROM cortes c
                INNER JOIN usuarios u ON c.usuario=u.usuario
                WHERE c.corteid=@corteid
                ", parametros);

        }//FIn datosCorte

        /// <summary>
        /// Returns true only when the database function abrir_caja returns 0 for this user. The
        /// first column of the first row is read as a double, so an empty result or a non-numeric
        /// value throws here.
        /// </summary>
        public bool crearCorte(String usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            if (Convert.ToDouble(sql.consulta2("SELECT abrir_caja(@usuario)", parametros).Rows[0][0]) == 0)
            {
                return true;
            }
            return false;
        }//Fin crearCorte

        /// <summary>
        /// Writes a sale in one batch in the user's open shift: the sale, its lines with the per-unit tax
        /// of each of the product's active taxes (taken out of the price with taxes), the payments,
        /// and the stock of inventory products lowered. lineas: productoid, cantidad, precio,
        /// descuento, pz, peso_tara, tipo_unidad. Returns the new ventaid.
        /// </summary>
        public int guardarVenta(string usuario, string clienteid, double total, double cambio, bool credito, DataTable lineas,
            double efectivo, double tarjeta, string refTarjeta, double vales, string refVales)
        {
            // Invariant culture makes doubles use a dot as the decimal separator in the parameter
            // text, whatever the machine's regional settings are.
            CultureInfo c = CultureInfo.InvariantCulture;
            List<string[]> p = new List<string[]>();
            p.Add(new string[] { "@usuario", usuario });
            p.Add(new string[] { "@clienteid", clienteid ?? "" });
            p.Add(new string[] { "@total", total.ToString(c) });
            p.Add(new string[] { "@cambio", cambio.ToString(c) });
            p.Add(new string[] { "@credito", credito ? "1" : "0" });
            // The batch runs abrir_caja for the user before the insert. The sale's corteid is then
            // taken from the user's shift with estado=0, and the first one is used if there are
            // several. An empty clienteid becomes NULL through NULLIF. @idVenta keeps
            // LAST_INSERT_ID so that every later statement in the batch links to this sale.
            string s = "begin;SET @abierto=abrir_caja(@usuario);"
                + "INSERT INTO ventas (corteid,clienteid,total,cambio,credito,fecha) VALUES ((SELECT corteid FROM cortes WHERE usuario=@usuario AND estado=0 LIMIT 1),"
                + "NULLIF(@clienteid,''),@total,@cambio,@credito,NOW());SET @idVenta=LAST_INSERT_ID();";
            // Each line gets its own parameters with the row index as a suffix. For example, row 2
            // binds @productoid2, @cantidad2 and so on, so values from different lines cannot
            // collide inside the single batch.
            for (int i = 0; i < lineas.Rows.Count; i++)
            {
                DataRow r = lineas.Rows[i];
                // Every DataTable passed as lineas must have all seven of these columns, or r[col]
                // throws before anything is sent to the database.
                foreach (string col in new string[] { "productoid", "cantidad", "precio", "descuento", "pz", "peso_tara", "tipo_unidad" })
                    p.Add(new string[] { "@" + col + i, Convert.ToString(r[col], c) });
                // The '#' marks are replaced by the row index so the SQL refers to that row's
                // parameters. @idLinea keeps the new line's id for its tax rows and any service
                // row. Stock is lowered only for products with utiliza_inventario=1.
                s += ("INSERT INTO ventas_productos (ventaid,productoid,cantidad,precio,descuento,pz,peso_tara,tipo_unidad) VALUES (@idVenta,"
                    + "@productoid#,@cantidad#,@precio#,@descuento#,@pz#,@peso_tara#,@tipo_unidad#);SET @idLinea=LAST_INSERT_ID();"
                    + "INSERT INTO ventas_producto_impuesto (venta_productoid,fk_impuesto,impuesto) SELECT @idLinea,ci.PK_impuesto,"
                    + "ROUND(@precio#/(1+t.suma/100)*ci.porcentaje/100,4) FROM productos_impuestos x INNER JOIN cat_impuestos ci ON ci.PK_impuesto=x.fk_impuesto AND ci.estatus=1,"
                    + "(SELECT SUM(ci2.porcentaje) AS suma FROM productos_impuestos x2 INNER JOIN cat_impuestos ci2 ON ci2.PK_impuesto=x2.fk_impuesto AND ci2.estatus=1"
                    + " WHERE x2.productoid=@productoid#) t WHERE x.productoid=@productoid#;"
                    + "UPDATE productos SET existencia=existencia-@cantidad# WHERE productoid=@productoid# AND utiliza_inventario=1;").Replace("#", i.ToString());
                // Recargas y pagos de servicios: los datos del proveedor van con el id de su linea.
                List<string[]> servicio = lineas.Columns.Contains("servicio") ? r["servicio"] as List<string[]> : null;
                if (servicio == null) continue;
                string columnas = "", valores = "";
                foreach (string[] d in servicio)
                {
                    // The column names go into the SQL text as they are, and each value is bound
                    // as @name plus the row index. For example, {"telefono", "555"} on row 1
                    // becomes column telefono with parameter @telefono1.
                    columnas += "," + d[0];
                    valores += ",@" + d[0] + i;
                    p.Add(new string[] { "@" + d[0] + i, d[1] });
                }
                // Id is the line's own venta_productoid, which is the key that
                // consultarVentaDetalle joins on to read the service data back.
                s += "INSERT INTO ventas_productos_servicios (id" + columnas + ") VALUES (@idLinea" + valores + ");";
            }
            // Payment rows are written only for cash sales (credito false). Each kind of payment
            // is written only when its amount is above zero. A credit sale therefore has no
            // payment rows at all.
            if (!credito && efectivo > 0)
            {
                p.Add(new string[] { "@efectivo", efectivo.ToString(c) });
                s += "INSERT INTO ventas_efectivo (ventaid,cantidad) VALUES (@idVenta,@efectivo);";
            }
            if (!credito && tarjeta > 0)
            {
                p.Add(new string[] { "@tarjeta", tarjeta.ToString(c) });
                // Null references are bound as empty strings, so the reference column always gets
                // text.
                p.Add(new string[] { "@refTarjeta", refTarjeta ?? "" });
                s += "INSERT INTO ventas_tarjetas (ventaid,cantidad,referencia) VALUES (@idVenta,@tarjeta,@refTarjeta);";
            }
            if (!credito && vales > 0)
            {
                p.Add(new string[] { "@vales", vales.ToString(c) });
                p.Add(new string[] { "@refVales", refVales ?? "" });
                s += "INSERT INTO ventas_vales (ventaid,cantidad,referencia) VALUES (@idVenta,@vales,@refVales);";
            }
            // The explicit begin/commit wrap the whole batch. The final SELECT returns the new
            // sale's id, and consulta_int2 turns it into the int returned to the caller.
            return sql.consulta_int2(s + "commit;SELECT @idVenta;", p);
        }//Fin guardarVenta

        /// <summary>
        /// Returns the user's shifts with estado=0, normally zero or one row, with corteid and
        /// formatted dates. An empty closing date shows as '' in the same way as in datosCorte.
        /// </summary>
        public DataTable ObtenerCorteAbierto(String usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            return sql.consulta2(@"
                SELECT corteid,DATE_FORMAT(fecha_apertura,'%d/%m/%Y %h:%i%p') as fecha_apertura
                    ,if(year(fecha_cierre)=0,'',DATE_FORMAT(fecha_cierre,'%d/%m/%Y %h:%i%p')) as fecha_cierre
                    ,DATE_FORMAT(NOW(),'%d/%m/%Y %h:%i%p') as fecha_consulta
                FROM cortes WHERE usuario=@usuario and estado=0;", parametros);
        }//FIn ObtenerCorteAbierto
        /// <summary>
        /// Returns one row per sale of the shift. Total is v.total plus SUM(precio*cantidad) of
        /// that sale's rows in ventas_devoluciones, or 0 when there are none, truncated to 2
        /// decimals. For example, 100.456 with no return rows becomes 100.45. The LEFT JOIN keeps
        /// sales that have no returns.
        /// </summary>
        public DataTable ventasCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid.ToString() });
            string sql2 = @"SELECT v.ventaid,TRUNCATE(v.total+IFNULL(SUM(vd.precio*vd.cantidad),0),2) AS total,DATE_FORMAT(v.fecha,'%d/%m/%Y %h:%i%p') as fecha,v.credito
                                   FROM ventas v
                                   LEFT JOIN ventas_devoluciones vd ON v.ventaid=vd.ventaid
                                   WHERE v.corteid=@corteid
                                   GROUP BY v.ventaid";
            return sql.consulta2(sql2, parametros);
        }//Fin de ventasCorte

        /// <summary>
        /// Selects by vc.corteid, the shift stored with the cancellation, not the shift of the sale
        /// itself. Only sales with estatus=1 are listed, at their original total and with the date
        /// of the cancellation.
        /// </summary>
        public DataTable ventasCanceladasCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid.ToString() });
            string sql2 = @"SELECT v.ventaid as No_Venta,v.total as Total,DATE_FORMAT(vc.fecha,'%d/%m/%Y %h:%i%p') as fecha,v.credito
                                   FROM ventas v
                                   INNER JOIN ventas_canceladas vc ON v.ventaid=vc.ventaid AND vc.corteid=@corteid
                                   WHERE v.estatus=1;";
            return sql.consulta2(sql2, parametros);
        }//Fin de ventasCanceladasCorte

        /// <summary>
        /// Groups returns by sale within the shift in which they were recorded. Total is
        /// SUM(precio*cantidad) over that sale's return rows, truncated to 2 decimals, and the date
        /// is taken from the grouped rows.
        /// </summary>
        public DataTable ventasDevolucionesCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid.ToString() });
            string sql2 = @"
                SELECT  vd.ventaid as No_Venta,TRUNCATE(sum(vd.precio*vd.cantidad),2) as Total,DATE_FORMAT(vd.fecha,'%d/%m/%Y %h:%i%p') as fecha,v.credito
                FROM ventas_devoluciones vd
                INNER JOIN ventas v ON v.ventaid=vd.ventaid
                WHERE vd.corteid=@corteid
                GROUP BY vd.ventaid
                ";
            return sql.consulta2(sql2, parametros);
        }//Fin de ventasDevolucionesCorte

        /// <summary>
        /// Closes every shift of the user that still has estado=0, stamping NOW() and the closing
        /// user. The method returns what alterar2 returns for this UPDATE.
        /// </summary>
        public int CerrarCorte(string usuario,string usuarioCierre)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@usuarioCierre", usuarioCierre });
            return sql.alterar2("UPDATE cortes SET fecha_cierre=NOW(),estado=1,usuario_cerro=@usuarioCierre WHERE usuario=@usuario and estado=0", parametros);
        }//Fin CerrarCorte

        public DataTable ConsultarVentas(int opcion,String fechaInicio,String fechaFinal,String usuario,String ventaid,String corteid)
        {
            string variablesWhere="";
            List<string[]> Parametros = new List<string[]>();
            if (opcion == 1) 
            {
                String whereCajero = "";
                Parametros.Add(new string[] { "@fechaInicio", fechaInicio });
                Parametros.Add(new string[] { "@fechaFinal", fechaFinal });
                if (usuario != "Todos")
                {
                    Parametros.Add(new string[] { "@usuario", usuario });
                    whereCajero = " and c.usuario=@usuario";
                }
                // date(v.fecha) drops the time of day, so both end dates are included whole. A
                // one-day report passes the same date twice.
                variablesWhere = " date(v.fecha) BETWEEN @fechaInicio and @fechaFinal" + whereCajero;
            }
            else if (opcion == 2)
            {
                Parametros.Add(new string[] { "@ventaid", ventaid });
                variablesWhere = " v.ventaid=@ventaid";
            }
            else if(opcion==3)
            {
                Parametros.Add(new string[] { "@corteid", corteid });
                variablesWhere = " v.corteid=@corteid";
            }
            // Tipo shows Contado for credito=0 and Crédito otherwise. Estatus is empty for estatus
            // 0, and for any other value it is 'CANCELADO / ' followed by the cancelling user,
            // taken through the LEFT JOIN on ventas_canceladas.
            string sql2 = @"
                SELECT v.corteid AS No_Corte,v.ventaid AS Ticket,if(v.credito=0,'Contado','Crédito') AS Tipo,
	                v.total AS Total,c.usuario AS Cajero,DATE_FORMAT(v.fecha,'%d/%m/%Y %h:%i%p') AS Fecha,if(v.estatus=0,'',CONCAT('CANCELADO / ',vc.usuario)) as Estatus
                FROM ventas v
                INNER JOIN cortes c ON c.corteid=v.corteid
                LEFT JOIN ventas_canceladas vc ON v.ventaid=vc.ventaid WHERE" + variablesWhere;
            return sql.consulta2(sql2, Parametros);
        }//Fin ConsultarVentas

        /// <summary>
        /// opcion 1 keeps shifts that opened or closed inside the date range, optionally for one
        /// cashier. 2 selects one corteid. 3 lists every open shift and binds no parameters.
        /// </summary>
        public DataTable ConsultarCortes(int opcion, String fechaInicio, String fechaFinal, String usuario, String corteid)
        {
            List<string[]> parametros = new List<string[]>();
            string whereVariables = "";
            if (opcion == 1)
            {
                String whereCajero = "";
                parametros.Add(new string[] { "@fechaInicio", fechaInicio });
                parametros.Add(new string[] { "@fechaFinal", fechaFinal });
                if (usuario != "Todos")
                {
                    parametros.Add(new string[] { "@usuario", usuario });
                    whereCajero += " and c.usuario=@usuario";
                }
                whereVariables =  "((date(c.fecha_apertura) BETWEEN @fechaInicio and @fechaFinal) OR (date(c.fecha_cierre) BETWEEN @fechaInicio and @fechaFinal))" + whereCajero;
            }
            else if (opcion == 2)
            {
                parametros.Add(new string[] { "@corteid", corteid });
                whereVariables = "c.corteid=@corteid";
            }
            else if (opcion == 3)
            {
                whereVariables = "c.estado=0";
            }

            // Saldo is sales minus cancelled sales minus returns, plus payments on account
            // (abonos) minus cancelled abonos minus abono returns. Each part comes from a LEFT
            // JOIN and counts as 0 when missing. For example, 500-50-20+100-0-10 gives 520. The
            // todasVentas part already adds each sale's return sum, the same way ventasCorte does.
            string sql2 = @"
                SELECT
                    c.corteid as No_Corte,
                    DATE_FORMAT(c.fecha_apertura,'%d/%m/%Y %h:%i%p') as Fecha_Apertura,
                    if(c.fecha_cierre='0000-00-00 00:00:00','',DATE_FORMAT(c.fecha_cierre,'%d/%m/%Y %h:%i%p')) as Fecha_Cierre,
                    if(c.estado=0,'ABIERTO','CERRADO') AS Estado,
                    c.usuario,
                    TRUNCATE(IFNULL(todasVentas.total,0)-IFNULL(canceladasVentas.total,0)-IFNULL(devVentas.total,0) +
	 	                IFNULL(todosAbono.total,0)-IFNULL(canceladasAbonos.total,0)-IFNULL(devAbonos.total,0),2) AS Saldo
                FROM cortes c
                LEFT JOIN
                    (SELECT corteid,SUM(total) as total FROM(
                       SELECT v.corteid,TRUNCATE(v.total+IFNULL(SUM(vd.precio*vd.cantidad),0),2) AS total
                       FROM ventas v
                       LEFT JOIN ventas_devoluciones vd ON v.ventaid=vd.ventaid
                       GROUP BY v.ventaid
                    ) AS tablaVentas GROUP BY corteid) AS todasVentas ON c.corteid=todasVentas.corteid
                LEFT JOIN
                    (SELECT vc.corteid,SUM(v.total) as total
                     FROM ventas v
                     INNER JOIN ventas_canceladas vc ON v.ventaid=vc.ventaid
                     WHERE v.estatus=1
                     GROUP BY vc.corteid
                    ) AS canceladasVentas ON c.corteid=canceladasVentas.corteid
                LEFT JOIN
                    (SELECT corteid,SUM(total) as total FROM(
                       SELECT vd.corteid,TRUNCATE(sum(vd.precio*vd.cantidad),2) as total
                       FROM ventas_devoluciones vd
                       INNER JOIN ventas v ON v.ventaid=vd.ventaid
                       GROUP BY vd.ventaid, vd.corteid
                    ) AS tablaDev GROUP BY corteid) AS devVentas ON c.corteid=devVentas.corteid
                LEFT JOIN
                    (SELECT corteid,SUM(total) as total FROM(
                       SELECT a.corteid,TRUNCATE(a.total+SUM(IFNULL(ad.total,0)),2) AS total
                       FROM abonos a
                       LEFT JOIN abonos_devoluciones ad ON a.abonoid=ad.abonoid
                       GROUP BY a.abonoid
                    ) AS tablaAbonos GROUP BY corteid) AS todosAbono ON c.corteid=todosAbono.corteid
                LEFT JOIN
                    (SELECT ac.corteid,SUM(a.total) as total
	                  FROM abonos a
	                  INNER JOIN abonos_cancelados ac ON a.abonoid=ac.abonoid
                      WHERE a.estatus=1
	                  GROUP BY ac.corteid
                    ) AS canceladasAbonos ON c.corteid=canceladasAbonos.corteid
                LEFT JOIN
                    (SELECT corteid,SUM(total) as total FROM(
                       SELECT ad.corteid,SUM(ad.total) as total
		                 FROM abonos_devoluciones ad
		                 GROUP BY ad.abonoid, ad.corteid
                    ) AS tablaAbonosDevoluciones GROUP BY corteid) AS devAbonos ON c.corteid=devAbonos.corteid
                WHERE " + whereVariables;
            return sql.consulta2(sql2, parametros);
        }//Fin ConsultarCortes

        public DataTable TarjetaAlmacen(string productoid, string fechaInicio, string fechaFinal, string usuario, string tipoMovimiento)
        {
            List<string[]> parametros = new List<string[]>();

            // The WHERE text is applied to the derived table tablaTemporal, so it uses its column
            // names (productoid, usuario, movimiento). " and " is added only after an earlier
            // condition, and " WHERE " starts the clause when there is none yet.
            string whereVariables = "";
            if (productoid != "")
            {
                parametros.Add(new string[] { "@productoid", productoid });
                whereVariables = "WHERE productoid=@productoid";
            }
            if (usuario != "Todos")
            {
                parametros.Add(new string[] { "@usuario", usuario });
                if (String.IsNullOrEmpty(whereVariables) == false) { whereVariables += " and "; }
                else { whereVariables += " WHERE "; }
                whereVariables += "usuario=@usuario";
            }
            if (tipoMovimiento != "Todos")
            {
                parametros.Add(new string[] { "@tipoMovimiento", tipoMovimiento });
                if (String.IsNullOrEmpty(whereVariables) == false) { whereVariables += " and "; }
                else { whereVariables += " WHERE "; }
                whereVariables += "movimiento=@tipoMovimiento";
            }
            parametros.Add(new string[] { "@fechaInicio", fechaInicio });
            parametros.Add(new string[] { "@fechaFin", fechaFinal });
            // Quantities are truncated to 2 decimals when parametros.tres_digitos is 0 and to 3
            // decimals otherwise, using the first row of that table. The date range is checked
            // inside each branch of the union, before the outer filters apply.
            string sql2 = @"
                set @tresDigitos:=(select tres_digitos FROM parametros LIMIT 1);
                SELECT 
                    DATE_FORMAT(fecha,'%d/%m/%Y %h:%i%p') as Fecha_,productoid as codigo,movimiento,
                    operacion as inventario,
                    if(@tresDigitos=0,
                        TRUNCATE(cantidad,2),
                        TRUNCATE(cantidad,3)
                    ) as cantidad,
                    comentario,usuario 
                FROM (
	                	SELECT 
                            c.fecha,c.productoid,
	                         tm.descripcion as movimiento,
                            if(c.se_agrego=1,'Entrada','Salida') as operacion,cantidad,
                            if(c.tipo_movimientoid=1,CONCAT('Costo: ',c.costo),c.comentario) as comentario,usuario
                        FROM compensaciones c
                        INNER JOIN tipos_movimientos tm ON tm.tipo_movimientoid=c.tipo_movimientoid
	                    WHERE date(c.fecha) BETWEEN @fechaInicio and @fechaFin
                    UNION ALL
	                    SELECT
		                    vd.fecha,vd.productoid,'Devolucion' AS movimiento,'Entrada' AS operacion,vd.cantidad,CONCAT('En el ticket No:',vd.ventaid) AS comentario,vd.usuario
	                    FROM ventas_devoluciones vd
	                    WHERE date(vd.fecha) BETWEEN @fechaInicio and @fechaFin
                    UNION ALL
	                    SELECT vc.fecha,vp.productoid,'Venta Cancelada' AS movimiento,'Entrada' AS operacion,vp.cantidad,CONCAT('No de Ticket cancelado:',v.ventaid) AS comentario,vc.usuario
	                    FROM ventas v
	                    INNER JOIN ventas_productos vp ON vp.ventaid=v.ventaid
	                    LEFT JOIN ventas_canceladas vc ON v.ventaid=vc.ventaid
	                    WHERE v.estatus=1 and date(v.fecha) BETWEEN @fechaInicio and @fechaFin
                    UNION ALL
	                    SELECT fecha,productoid,'Venta' AS movimiento,'Salida' AS operacion,SUM(cantidad) AS cantidad,CONCAT('No de Ticket: ',ventaid) AS comentario,usuario FROM(
		                    SELECT v.ventaid,v.fecha,vp.productoid,vp.cantidad,c.usuario
		                    FROM ventas v
		                    INNER JOIN ventas_productos vp ON vp.ventaid=v.ventaid
		                    INNER JOIN cortes c ON v.corteid=c.corteid
		                    WHERE date(v.fecha) BETWEEN @fechaInicio and @fechaFin
		                    UNION ALL
		                    SELECT v.ventaid,v.fecha,vd.productoid,vd.cantidad,c.usuario
		                    FROM ventas v
		                    INNER JOIN ventas_devoluciones vd ON v.ventaid=vd.ventaid
		                    INNER JOIN cortes c ON v.corteid=c.corteid
		                    WHERE date(v.fecha) BETWEEN @fechaInicio and @fechaFin
	                    )AS tabla1 GROUP BY ventaid,productoid ORDER BY fecha
                ) AS tablaTemporal " + whereVariables + " ORDER BY fecha";
            return sql.consulta2(sql2, parametros);
        }//Fin de TarjetaAlmacen


        /// <summary>
        /// Same filters and truncation as TarjetaAlmacen, but only for adjustments
        /// (compensaciones), joined to productos to add cost figures.
        /// </summary>
        public DataTable TarjetaMerma(string productoid, string fechaInicio, string fechaFinal, string usuario, string tipoMovimiento)
        {
            List<string[]> parametros = new List<string[]>();

            string whereVariables = "";
            if (productoid != "")
            {
                parametros.Add(new string[] { "@productoid", productoid });
                whereVariables = "WHERE productoid=@productoid";
            }
            if (usuario != "Todos")
            {
                parametros.Add(new string[] { "@usuario", usuario });
                if (String.IsNullOrEmpty(whereVariables) == false) { whereVariables += " and "; }
                else { whereVariables += " WHERE "; }
                whereVariables += "usuario=@usuario";
            }
            if (tipoMovimiento != "Todos")
            {
                parametros.Add(new string[] { "@tipoMovimiento", tipoMovimiento });
                if (String.IsNullOrEmpty(whereVariables) == false) { whereVariables += " and "; }
                else { whereVariables += " WHERE "; }
                whereVariables += "movimiento=@tipoMovimiento";
            }
            parametros.Add(new string[] { "@fechaInicio", fechaInicio });
            parametros.Add(new string[] { "@fechaFin", fechaFinal });
            // costo_p is cantidad*costo truncated to 2 decimals. porcentaje is that cost over the
            // cost of the current stock plus the quantity. For example, cantidad 5, existencia 15
            // and costo 10 give 50*100/200 = 25, shown as "25.00 %".
            string sql2 = @"
                set @tresDigitos:=(select tres_digitos FROM parametros LIMIT 1);
                SELECT 
                    DATE_FORMAT(fecha,'%d/%m/%Y %h:%i%p') as Fecha_,productoid as codigo,movimiento,
                    operacion as inventario,
                    if(@tresDigitos=0,
                        TRUNCATE(cantidad,2),
                        TRUNCATE(cantidad,3)
                    ) as cantidad, costo_p as costo,CONCAT(porcentaje, ' %') AS porcentaje,
                    comentario,usuario 
                FROM (
	                	SELECT 
                            c.fecha,c.productoid,
	                         tm.descripcion as movimiento,TRUNCATE(cantidad*pd.costo,2) as costo_p, TRUNCATE((cantidad*pd.costo)*100/((pd.existencia+cantidad)*pd.costo),2) as porcentaje,
                            if(c.se_agrego=1,'Entrada','Salida') as operacion,cantidad,
                            if(c.tipo_movimientoid=1,CONCAT('Costo: ',c.costo),c.comentario) as comentario,usuario
                        FROM compensaciones c
                        INNER JOIN tipos_movimientos tm ON tm.tipo_movimientoid=c.tipo_movimientoid
                        INNER JOIN productos pd ON pd.productoid=c.productoid
	                    WHERE date(c.fecha) BETWEEN @fechaInicio and @fechaFin
                ) AS tablaTemporal " + whereVariables + " ORDER BY fecha";
            return sql.consulta2(sql2, parametros);
        }
        public DataTable consultaCostoMerma(string tipoMovimiento)
        {
            List<string[]> parametros = new List<string[]>();



            string whereVariables = "";
           
            // whereVariables is still empty here, so this branch always starts the clause with "
            // WHERE ".
            if (tipoMovimiento != "Todos")
            {

                parametros.Add(new string[] { "@tipoMovimiento", tipoMovimiento });
                if (String.IsNullOrEmpty(whereVariables) == false) { whereVariables += " and "; }
                else { whereVariables += " WHERE "; }
                whereVariables += "movimiento=@tipoMovimiento";
            }
            
            // Truncation and columns match TarjetaMerma but without the percentage column. costo_p
            // uses the product's current costo.
            string sql2 = @"
                set @tresDigitos:=(select tres_digitos FROM parametros LIMIT 1);
                SELECT 
                    DATE_FORMAT(fecha,'%d/%m/%Y %h:%i%p') as Fecha_,productoid as codigo,movimiento,
                    operacion as inventario,
                    if(@tresDigitos=0,
                        TRUNCATE(cantidad,2),
                        TRUNCATE(cantidad,3)
                    ) as cantidad, costo_p as costo,
                    comentario,usuario 
                FROM (
	                	SELECT 
                            c.fecha,c.productoid,
	                         tm.descripcion as movimiento,TRUNCATE(cantidad*pd.costo,2) as costo_p, 
                            if(c.se_agrego=1,'Entrada','Salida') as operacion,cantidad,
                            if(c.tipo_movimientoid=1,CONCAT('Costo: ',c.costo),c.comentario) as comentario,usuario
                        FROM compensaciones c
                        INNER JOIN tipos_movimientos tm ON tm.tipo_movimientoid=c.tipo_movimientoid
                        INNER JOIN productos pd ON pd.productoid=c.productoid
                ) AS tablaTemporal " + whereVariables + " ORDER BY fecha";
            return sql.consulta2(sql2, parametros);
        }
        public DataTable consultarInventario()
        {
            // Products that do not use inventory show '-' for cost, stock and existencia.
            // Existencia is truncated to 2 decimals only when tres_digitos is 0. The product whose
            // code is Principal.CODIGO_RECARGAS is left out of the list.
            return sql.consulta(@"SET @tresDigitos:=(select tres_digitos FROM parametros LIMIT 1);SELECT productoid AS Codigo, 
  IF(utiliza_inventario=1,costo,'-') as Precio_Compra, 
  IF(utiliza_inventario=1,if(@tresDigitos=0,TRUNCATE(existencia,2),existencia),'-') as existencia, 
  IF(utiliza_inventario=1,stock,'-') as stock, 
  departamento,descripcion,estatus FROM productos WHERE productoid<>'"+ Principal.CODIGO_RECARGAS+"'");
        }//Fin consultarInventario

        /// <summary>
        /// Returns the header of one sale with its cashier and client. The date uses 24-hour time
        /// with seconds. noCliente and cliente are '' when the sale has no client, because of the
        /// LEFT JOIN.
        /// </summary>
        public DataTable consultarVenta(int noVenta)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@ventaid", noVenta.ToString() });
            return sql.consulta2(@"
                SELECT v.total,v.cambio,DATE_FORMAT(v.fecha,'%d/%m/%Y %H:%i:%s') as fecha,
                    v.corteid,v.estatus,c.usuario,u.nombre,
                    IFNULL(cl.clienteid,'') as noCliente,IFNULL(cl.nombre,'') cliente,v.credito
                FROM ventas v
                INNER JOIN cortes c ON v.corteid=c.corteid
                INNER JOIN usuarios u ON c.usuario=u.usuario
                LEFT JOIN clientes cl ON cl.clienteid=v.clienteid
                WHERE ventaid=@ventaid
                ", parametros);
        }//Fin consultarVenta

        /// <summary>
        /// Lines of one sale with product data. The LEFT JOIN on vps.id = venta_productoid brings
        /// back the service row that guardarVenta stores under the line's id, and gives NULLs for
        /// ordinary products. nombre_producto is '' when it is missing.
        /// </summary>
        public DataTable consultarVentaDetalle(int noVenta)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@ventaid", noVenta.ToString() });
            return sql.consulta2(@"
                SELECT vp.productoid,p.descripcion,p.tipo_unidad,vp.cantidad,vp.precio,vp.descuento
                  ,vp.pz,vp.tipo_unidad,vp.peso_tara,p.se_vende_por,vp.venta_productoid
                  ,vps.servicio,vps.telefono,vps.id_tx,vps.num_autorizacion,vps.comision,vps.referencia
                    ,vps.monto,IFNULL(vps.nombre_producto,'') AS nombre_producto
                FROM ventas_productos vp
                INNER JOIN productos p USING(productoid)
                LEFT JOIN ventas_productos_servicios vps on vps.id=vp.venta_productoid
                WHERE vp.ventaid=@ventaid
                ", parametros);
        }//Fin consultarVentaDetalle

        public DataTable listarProductosRecord(String fechaInicio, String fechaFin,String departamento)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@fechaInicio",fechaInicio});
            parametros.Add(new string[] { "@fechaFin", fechaFin });
            string whereDepto = "";
            if (departamento != "Todos")
            {
                parametros.Add(new string[] { "@departamento", departamento });
                whereDepto = " and p.departamento=@departamento";
            }

            return sql.consulta2(@"
                SELECT productoid as codigo,descripcion,departamento,cantidad,TRUNCATE(totalComprado,2) as costo,TRUNCATE(totalVendido,2) as venta,TRUNCATE(totalVendido-totalComprado,2) as ganancia FROM(
	                SELECT vp.productoid,p.descripcion,p.departamento,SUM(vp.cantidad) as cantidad,SUM(vp.precio*vp.cantidad) as totalVendido,SUM(vp.cantidad*p.costo) as totalComprado
	                FROM ventas_productos vp
	                INNER JOIN ventas v ON vp.ventaid=v.ventaid AND v.estatus=0 AND DATE(v.fecha) BETWEEN @fechaInicio AND @fechaFin 
	                INNER JOIN productos p ON p.productoid=vp.productoid AND p.utiliza_inventario=1 " + whereDepto +@"
	                GROUP BY productoid
                ) AS tabla1 ORDER BY ganancia DESC
                ", parametros);
        }
        public DataTable listarDesgloceImpuestosPorVentas(List<String[]> listVariables)
        {
            String variable="";
            for (int i = 0; i < listVariables.Count; i++)
            {
                String strFormatear = listVariables.ElementAt(i)[0] ?? "";
                if (i == 0)
                {
                    variable = strFormatear;
                }
                else
                {
                    variable = variable + ", " + strFormatear;
                }
            }
            // One row per tax. Total is the sum of cantidad times the stored per-unit tax.
            // numeroProductos counts line-and-tax rows, not distinct products.
            string sql2 = @"select t1.fk_impuesto, t1.descripcion,
                t1.porcentaje, sum(t1.totalImpuesto) as total, 
                COUNT(t1.fk_impuesto) as numeroProductos 
                from( 
                select 
                vp.productoid, vp.cantidad, vp.precio, 
                vpi.impuesto, vpi.fk_impuesto, 
                ci.descripcion, ci.porcentaje, 
                (vp.cantidad * vpi.impuesto) AS totalImpuesto 
                from cat_impuestos ci
                inner
                join ventas_producto_impuesto vpi on vpi.fk_impuesto = ci.PK_impuesto
                inner 
                join ventas_productos vp on vp.venta_productoid = vpi.venta_productoid 
                and vp.ventaid in ("+variable+@")
                ) as t1
                GROUP BY t1.fk_impuesto ";

            return sql.consulta2(sql2, listVariables);
        }
        /// <summary>
        /// Builds the IN list the same way as listarDesgloceImpuestosPorVentas and binds the same
        /// list as parameters.
        /// </summary>
        public DataTable listarDesgloceConceptosPorVentas(List<String[]> listVariables)
        {
            String variable="";
            for (int i = 0; i < listVariables.Count; i++)
            {
                String strFormatear = listVariables.ElementAt(i)[0] ?? "";
                if (i == 0)
                {
                    variable = strFormatear;
                }
                else
                {
                    variable = variable + ", " + strFormatear;
                }
            }

            // One row per sale line that has tax rows. For precio 116, cantidad 2 and one tax of
            // 16, impuestoUnitario is 16, precioSinIvaUni is 100, totalIva is 232, totalImpuesto
            // is 32 and importeSinIva is 200. Lines without tax rows are dropped by the inner
            // joins.
            string sql2 = @"select t2.*,  
                (t2.totalIva - totalImpuesto) as importeSinIva 
                from( 
                select
                t1.productoid, t1.descripcion, t1.unidad,  
                t1.cantidad, t1.precio, 
                SUM(t1.impuesto) as impuestoUnitario, 
                (t1.precio - SUM(t1.impuesto)) as precioSinIvaUni,
                (t1.precio * t1.cantidad) as totalIva,
                sum(t1.totalImpuesto) as totalImpuesto
                FROM(
                select 
                vpi.venta_productoid, 
                vp.productoid, p.descripcion, svp.descripcion as unidad,
                vp.cantidad, vp.precio,
                vpi.impuesto, vpi.fk_impuesto,
                ci.descripcion as nombreImpuesto, ci.porcentaje, 
                (vp.cantidad * vpi.impuesto) AS totalImpuesto 
                from cat_impuestos ci 
                inner 
                join ventas_producto_impuesto vpi on vpi.fk_impuesto = ci.PK_impuesto 
                inner 
                join ventas_productos vp on vp.venta_productoid = vpi.venta_productoid 
                INNER JOIN productos p ON p.productoid = vp.productoid
                INNER JOIN se_vende_por svp ON svp.se_vende_por = p.se_vende_por 
                AND vp.ventaid in ("+variable+@") 
                ) as t1 
                GROUP by t1.venta_productoid 
                 ) as t2 ";

            return sql.consulta2(sql2, listVariables);
        }

        /// <summary>
        /// Sends one sale as JSON to the web service configured in the first row of the commerce
        /// parameters, using HTTP basic authentication with that row's usuario and password. The
        /// returned ResultadoJson has resultado 0 on an HTTP error or when no parameter rows exist.
        /// </summary>
        public ResultadoJson insertarVentaPortal( Ventas ventas)
        {
            ParametrosComercioModelo pComercio= new ParametrosComercioModelo();
            DataTable tabla = pComercio.listarTodos();
            
            if (tabla.Rows.Count > 0)
            {
                var cliente = new RestClient(tabla.Rows[0]["urlWS"].ToString());
                cliente.Authenticator = new HttpBasicAuthenticator(tabla.Rows[0]["usuario"].ToString(), tabla.Rows[0]["password"].ToString());

                var request = new RestRequest("api/ventas/", Method.POST);
                request.RequestFormat = DataFormat.Json;
                request.JsonSerializer = new JsonSerializer();

                // The serialized sale is sent as the raw request body with content type
                // application/json, not as form fields.
                request.AddParameter("application/json", request.JsonSerializer.Serialize(ventas), ParameterType.RequestBody);

                IRestResponse response = cliente.Execute(request);
                
                ResultadoJson res = new ResultadoJson();

                // Any status other than 200 OK is reported as resultado 0 with RestSharp's
                // ErrorMessage. That message can be empty when the server did answer, but with
                // another status code.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    res.resultado = 0;
                    res.descripcion = "Error \n" + response.ErrorMessage;
                }
                else
                {
                    JsonDeserializer json = new JsonDeserializer();
                    // On 200 the body is deserialized as ResultadoJson, and its resultado decides
                    // what enviarVenta does next.
                    res = json.Deserialize<ResultadoJson>(response);
                }
                return res;
            }
            else
            {
                return new ResultadoJson(0, "sin registros de parametros en la bd", 84125);
            }
        }
        /// <summary>
        /// Tickets que enviarTicketsParaFacturar enviaria ahora.
        /// </summary>
        public int contarTicketsPorFacturar()
        {
            // This WHERE clause must stay equal to the query in enviarTicketsParaFacturar, or the
            // count will not match the tickets sent. It selects unbilled (factura 0), active
            // (estatus 0) sales dated from five days before today onward.
            return sql.consulta_int2("SELECT COUNT(*) FROM ventas v WHERE v.factura = 0 AND v.estatus=0 AND v.fecha >= date_sub(CURDATE(), INTERVAL 5 DAY)", null);
        }

        /// <summary>
        /// Sends every pending sale one by one, with one HTTP request each, through enviarVenta.
        /// The emitter and branch numbers come from the commerce parameters row looked up with "1",
        /// and if that row is missing the indexer throws on the first sale.
        /// </summary>
        public void enviarTicketsParaFacturar()
        {
            VentasProductosModelo vpm = new VentasProductosModelo();
            VentasProductoImpuestoModelo vpmI = new VentasProductoImpuestoModelo();
            ParametrosComercioModelo pcm = new ParametrosComercioModelo();

            DataTable dtParamCom = pcm.buscar("1");

            DataTable dt = sql.consulta(
                @"SELECT *
                FROM ventas v
                where v.factura = 0 AND v.estatus=0 AND v.fecha >= date_sub(CURDATE(), INTERVAL 5 DAY)");

            foreach (DataRow dr in dt.Rows)
            {
                Ventas objVentaEnviar = new Ventas();

                objVentaEnviar.catEmisor = new CatEmisor();
                objVentaEnviar.catEmisor.pkEmisor = Convert.ToInt32(dtParamCom.Rows[0]["no_comercio"]);
                objVentaEnviar.estatus = 0;
                // The sale date is parsed from its text form and converted to milliseconds by
                // Herramientas2.getMilisegundos. metodoPago is always 1 and numCuenta is always
                // empty.
                objVentaEnviar.fecha = Herramientas2.getMilisegundos(DateTime.Parse(dr["fecha"].ToString()));
                objVentaEnviar.catSucursales = new CatSucursales();
                objVentaEnviar.catSucursales.noSucursal = Convert.ToInt32(dtParamCom.Rows[0]["no_sucursal"]);
                objVentaEnviar.metodoPago = 1;

                objVentaEnviar.numCuenta = "";
                objVentaEnviar.total = Convert.ToDouble(dr["total"]);
                objVentaEnviar.ventaidEmisor = Convert.ToInt32(dr["ventaid"]);

                objVentaEnviar.ventasProductoses = new List<VentasProductos>();

                // Lines are read through VentasProductosModelo.getPorVenta, whose result must
                // contain the columns read below, such as tipo_producto and tipo_unidad1.
                foreach (DataRow drProductosVenta in vpm.getPorVenta(Convert.ToInt32(dr["ventaid"])).Rows)
                {
                    VentasProductos objProductoVenta = new VentasProductos();
                    objProductoVenta.cantidad = Convert.ToDouble(drProductosVenta["cantidad"]);
                    objProductoVenta.codigo = drProductosVenta["productoid"].ToString();
                    objProductoVenta.descripcion = drProductosVenta["descripcion"].ToString();
                    objProductoVenta.descuento = Convert.ToDouble(drProductosVenta["descuento"]);
                    objProductoVenta.precio = Convert.ToDouble(drProductosVenta["precio"]);
                    objProductoVenta.tipoProducto = Convert.ToInt32(drProductosVenta["tipo_producto"]);
                    objProductoVenta.unidad = drProductosVenta["tipo_unidad1"].ToString();
                    objProductoVenta.pkVentaProducto = 0;

                    objProductoVenta.ventasProductosImpuestoses = new List<VentasProductosImpuestos>();

                    // Each line's tax rows are looked up by its venta_productoid and copied with
                    // their per-unit amount and tax description.
                    foreach (DataRow drImpuesto in vpmI.getPorVentaProductoId(Convert.ToInt32(drProductosVenta["venta_productoid"])).Rows)
                    {
                        VentasProductosImpuestos venProImpuesto = new VentasProductosImpuestos();
                        venProImpuesto.impuesto = Convert.ToDouble(drImpuesto["impuesto"]);
                        venProImpuesto.nombreImpuesto = drImpuesto["descripcion"].ToString();
                        objProductoVenta.ventasProductosImpuestoses.Add(venProImpuesto);
                    }
                    objVentaEnviar.ventasProductoses.Add(objProductoVenta);
                }

                enviarVenta(objVentaEnviar);
            }
        }//Fin enviarTicketsParaFacturar()
        /// <summary>
        /// Posts one sale and reacts to the result. Resultado 0 is a failure, a positive value
        /// marks the sale as billed, and a negative value is only written to the console.
        /// </summary>
        private void enviarVenta(Ventas objVenta)
        {
            ResultadoJson objResJson = insertarVentaPortal(objVenta);


            if (objResJson.resultado == 0)
            {
                // A notification is stored only while the shared counter is 0. The counter then
                // climbs by one on each failure and goes back to 0 on the failure after it passes
                // 20. Tracing it, the 1st, 23rd and 45th failures notify, which is one notice
                // every 22 failures.
                if (Principal.COUNT_ERROR_ENVIO_FACT == 0)
                {
                    NotificacionesModelo notificacionMod = new NotificacionesModelo();
                    notificacionMod.insertarFechaActual("No se han podido enviar los ticket para facturar, revise su conexión a Internet.<br>" + objResJson.descripcion, 1);
                }

                if (Principal.COUNT_ERROR_ENVIO_FACT > 20)
                {
                    Principal.COUNT_ERROR_ENVIO_FACT = 0;
                }
                else
                {
                    Principal.COUNT_ERROR_ENVIO_FACT += 1;
                }
            }
            else
            {
                System.Console.WriteLine(" resultado -------- " + objResJson.descripcion);

                // Only a positive result sets factura to 1 through the inherited actualizar, keyed
                // by the sale's own ventaid (ventaidEmisor). After that, contarTicketsPorFacturar
                // and the next run of enviarTicketsParaFacturar no longer pick the sale up.
                if (objResJson.resultado > 0)
                {
                    List<string[]> parametros = new List<string[]>();
                    parametros.Add(new string[] { "factura", "1" }); 
                    actualizar(objVenta.ventaidEmisor + "", parametros);
                }
            }
        }//Fin enviarVenta
    }
}
