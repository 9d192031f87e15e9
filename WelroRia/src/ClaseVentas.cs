/*
 * Reads and changes sale records in a MySQL-style database: ticket lists and details, a ticket's
 * product lines, saved pending sales and a client's unpaid credit sales, plus voiding a sale or
 * returning a product. Every method builds a list of name/value pairs for the @ placeholders in
 * its SQL and hands both to the shared ConsultasSQL object. Queries come back as DataTable. Voids
 * and returns call database functions and return their integer result. The methods keep no state
 * between calls, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FuncGen;

namespace WelroRia
{
    /// <summary>
    /// Each method sends one statement, so related reads such as a ticket header and its product
    /// lines are separate calls.
    /// </summary>
    class ClaseVentas
    {
        /// <summary>
        /// Built once per instance from Principal.string_conector and used by every method below.
        /// </summary>
        ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        /// <summary>
        /// Lists one cashier's sales for a day, newest first, by joining each sale to its lines,
        /// its cut and the cashier who owns the cut.
        /// </summary>
        public DataTable consultarTickets(String usuario, String fecha)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] {"@usuario", usuario});
            listaDatos.Add(new String[] {"@fecha", fecha});

            // Art counts units for products whose se_vende_por is 0 and counts each line as 1 for
            // the rest. For example, 3 units of one such product plus a line of 2.5 of another
            // product gives Art 4.
            return sql.consulta2("SELECT v.ventaid,SUM(if(p.se_vende_por=0,vp.cantidad,1)) AS Art,DATE_FORMAT(v.fecha,'%H:%i'),v.total,v.estatus,factura\r\n                "
                                + "FROM ventas v,ventas_productos vp,cortes c,productos p\r\n"
                                + "                WHERE v.ventaid=vp.ventaid and DATE(fecha)=@fecha and v.corteid=c.corteid and c.usuario=@usuario\r\n"
                                + "                and p.productoid=vp.productoid\r\n"
                                + "                GROUP BY vp.ventaid ORDER BY v.ventaid DESC"
                                , listaDatos);
        }

        /// <summary>
        /// Returns the same columns as consultarTickets for one sale, with no cashier or date
        /// filter.
        /// </summary>
        public DataTable consultarTicket(String noVenta)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] {"@venta", noVenta});

            return sql.consulta2("SELECT v.ventaid,SUM(if(p.se_vende_por=0,vp.cantidad,1)) AS Art,DATE_FORMAT(v.fecha,'%H:%i'),v.total,v.estatus,factura\r\n"
                                + "                FROM ventas v,ventas_productos vp,cortes c,productos p\r\n"
                                + "                WHERE v.ventaid=vp.ventaid and v.ventaid=@venta and v.corteid=c.corteid and p.productoid=vp.productoid\r\n"
                                + "                GROUP BY vp.ventaid", listaDatos);
        }

        /// <summary>
        /// Gives the ticket header; a sale with no client shows 'Mostrador', and card or voucher
        /// payments that are absent come back as 0.
        /// </summary>
        public DataTable mostrarTicket(String noVenta)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] { "@noVenta", noVenta });

            // ventas_efectivo is taken as a single row without summing.
            return sql.consulta2("SELECT v.ventaid,IFNULL(c.nombre,'Mostrador') as cliente,v.total,DATE_FORMAT(v.fecha,'%Y-%m-%d %H:%i:%s') as fecha,v.credito,\r\n" +
                        "IFNULL(ve.cantidad,0) as cantidad_efectivo,IFNULL((SELECT SUM(cantidad) FROM ventas_tarjetas WHERE ventaid=v.ventaid),0) as cantidad_tarjeta,\r\n"+
                        "IFNULL((SELECT SUM(cantidad) FROM ventas_vales WHERE ventaid=v.ventaid),0) as cantidad_vales,u.nombre as cajero,v.estatus,factura\r\n"+
                "FROM ventas v LEFT JOIN clientes c USING (clienteid) LEFT JOIN ventas_efectivo ve USING (ventaid)\r\n" +
                     "INNER JOIN cortes co USING (corteid) INNER JOIN usuarios u USING (usuario)\r\n" +
                    "WHERE v.ventaid=@noVenta\r\n" +
                    "GROUP BY v.ventaid", listaDatos);
        }

        /// <summary>
        /// Lists the lines of a sale. The service columns are null for ordinary products, and
        /// nombre_producto is then an empty string.
        /// </summary>
        public DataTable productosTicket(String noVenta)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] { "@noVenta", noVenta });

            return sql.consulta2("SELECT p.descripcion,vp.productoid,vp.cantidad,vp.precio\r\n"
                        + "	                ,vps.servicio,vps.telefono,vps.id_tx,vps.num_autorizacion\r\n"
                        + "                    ,vps.comision,vps.referencia,vps.monto,IFNULL(vps.nombre_producto,'') AS nombre_producto\r\n"
                        + "                FROM ventas_productos vp \r\n"
                        + "                INNER JOIN productos p USING (productoid)\r\n"
                        + "                LEFT JOIN ventas_productos_servicios vps on vps.id=vp.venta_productoid\r\n"
                        + "                WHERE vp.ventaid=@noVenta", listaDatos);
        }

        /// <summary>
        /// The database function eliminar_venta does the work; the meaning of the returned integer
        /// is set there.
        /// </summary>
        public int eliminarVenta(String noVenta, String usuario)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] { "@noVenta", noVenta });
            listaDatos.Add(new String[] { "@usuario", usuario });
            
            return sql.consulta_int2("SELECT eliminar_venta(@noVenta,@usuario)", listaDatos);
        }

        /// <summary>
        /// cantidadExistente and cantidadDevolver go to the database function as they are; this
        /// method does not compare them.
        /// </summary>
        public int devolverProducto(String noVenta, String usuario, String productoid, double precio, double cantidadExistente, double cantidadDevolver)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] { "@noVenta", noVenta });
            listaDatos.Add(new String[] { "@usuario", usuario });
            listaDatos.Add(new String[] { "@productoid", productoid });
            // Numbers go with a decimal point whatever the machine's culture, so 12.5 is sent as
            // "12.5" and not "12,5", which the database would read as 12.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            listaDatos.Add(new String[] { "@precio", precio.ToString(ci) });
            listaDatos.Add(new String[] { "@cantidadExistente", cantidadExistente.ToString(ci) });
            listaDatos.Add(new String[] { "@cantidadDevolver", cantidadDevolver.ToString(ci) });

            return sql.consulta_int2("SELECT devolucion_producto(@noventa,@usuario,@productoid,@precio,@cantidadExistente,@cantidadDevolver)", listaDatos);
        }

        /// <summary>
        /// Only pending sales that have at least one code row appear, because all three tables are
        /// inner-joined.
        /// </summary>
        public DataTable consultarVentasGuardadas(String fecha)
        {
            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] { "@fecha", fecha });

            // FORMAT turns the sum into text with two decimals, for example 2 × 10.5 + 1 × 3 gives
            // "24.00". It is no longer a number, so callers must parse it to do arithmetic.
            return sql.consulta2("SELECT vp.venta_pendienteid,vp.referencia,FORMAT(sum(vpc.precio*vpc.cantidad),2) as importe\r\n"
                                          + "                                           ,DATE_FORMAT(vp.fecha, '%H:%i') AS hora,u.nombre AS empleado\r\n"
                                          + "                                          FROM ventas_pendientes vp,ventas_pendientes_codigos vpc,usuarios u\r\n"
                                          + "                                          WHERE vp.venta_pendienteid=vpc.venta_pendienteid AND vp.usuario=u.usuario AND date(vp.fecha)=@fecha\r\n"
                                          + "                                          GROUP BY vp.venta_pendienteid", listaDatos);
         }

        /// <summary>
        /// Lists a client's open credit sales (estatus 0, credito 1, pagada 0) with the payments
        /// made so far.
        /// </summary>
        public DataTable consultarVentasAdeudoCliente(int numeroCliente ){

            List<String[]> listaDatos = new List<String[]>();
            listaDatos.Add(new String[] { "@clienteid", numeroCliente.ToString()});

            // Only payments whose abono has estatus 0 are summed, and a sale with none shows 0.
            // For example, a 500 sale with payments of 200 and 100 gives abonoTotal 300.
            return sql.consulta2(" SELECT DATE_FORMAT(v.fecha,'%Y-%m-%d') as fecha,v.ventaid,v.total,IFNULL(a.abonoTotal,0) abonoTotal"
                                           + " FROM ventas as v"
                                           + " LEFT JOIN "
                                           + " (SELECT av.ventaid,SUM(av.total) as abonoTotal"
                                             + " FROM abonos_ventas as av INNER JOIN abonos as a USING(abonoid)"
                                             + " WHERE a.estatus=0"
                                             + " GROUP BY av.ventaid) as a USING(ventaid) "
                                           + " WHERE v.estatus=0 and v.credito=1 and v.pagada=0 and v.clienteid=@clienteid", listaDatos);
        }
    }
}
