/*
 * Reads the data for one cash cut, identified by corteid, from MySQL. Each method sends corteid as
 * a string parameter through consulta2 and returns the resulting DataTable. The payment lists and
 * the cash summary count sales with estatus=0 and credito=0 and payments with estatus=0, so the
 * vouchers and cards listed add up to the totals in detalleMontosContado.
 */
using FuncGen;
using System.Collections.Generic;

namespace WelroRia.modelos
{
    class Corte_Modelo
    {
        /// <summary>
        /// Each instance opens its queries with the connection string held in
        /// Principal.string_conector.
        /// </summary>
        ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public Corte_Modelo()
        {
        }

        /// <summary>
        /// Lists each payment in the cut with its own total plus the sum of its returns, truncated
        /// to two decimals. For example, 100 with return rows of 5 and 2.5 gives 107.50. IFNULL
        /// keeps the plain total for payments that have no returns. The date is shown in 12-hour
        /// form with AM or PM.
        /// </summary>
        public System.Data.DataTable abonosCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid + "" });

            return sql.consulta2(@"
                SELECT a.abonoid,TRUNCATE(a.total+SUM(IFNULL(ad.total,0)),2) AS total,DATE_FORMAT(a.fecha,'%d/%m/%Y %h:%i%p') as fecha
                FROM abonos a
                LEFT JOIN abonos_devoluciones ad ON a.abonoid=ad.abonoid
                WHERE a.corteid=@corteid
                GROUP BY a.abonoid",parametros);
        }
        /// <summary>
        /// The cut is matched on abonos_cancelados, so this lists payments cancelled during this
        /// cut, even if they were made in another one.
        /// </summary>
        public System.Data.DataTable abonosCanceladosCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid + "" });
            return sql.consulta2(@"
                SELECT a.abonoid,a.total,DATE_FORMAT(a.fecha,'%d/%m/%Y %h:%i%p') as fecha
                FROM abonos a
                INNER JOIN abonos_cancelados ac ON a.abonoid=ac.abonoid AND ac.corteid=@corteid
                WHERE a.estatus=1;",parametros);
        }
        /// <summary>
        /// Gives one row per payment, with the returns recorded in this cut summed.
        /// </summary>
        public System.Data.DataTable abonosDevolucionesCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid + "" });
            return sql.consulta2(@"
                SELECT ad.abonoid,SUM(ad.total) as total,DATE_FORMAT(ad.fecha,'%d/%m/%Y %h:%i%p') as fecha
                FROM abonos_devoluciones ad
                WHERE ad.corteid=@corteid
                GROUP BY ad.abonoid",parametros);
        }
        /// <summary>
        /// Returns a single row: vouchers, cards, cash and the overall total for cash sales and
        /// payments in the cut. Cash is worked out, not stored. A sale of 500 with 100 in vouchers
        /// and 150 on card counts 250 as cash. If there are no rows, SQL SUM gives NULL for every
        /// column.
        /// </summary>
        public System.Data.DataTable detalleMontosContado(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid + "" });
            return sql.consulta2(@"
                SELECT
	                SUM(vales) as vales,SUM(tarjetas) as tarjetas
                    ,SUM(total-vales-tarjetas) AS efectivo
                    ,SUM(total) as total
                FROM(
	                SELECT
		                v.total
		                ,IFNULL((SELECT SUM(vv.cantidad) FROM ventas_vales vv WHERE vv.ventaid=v.ventaid),0) AS vales
		                ,IFNULL((SELECT SUM(vt.cantidad) FROM ventas_tarjetas vt WHERE vt.ventaid=v.ventaid),0) AS tarjetas
	                FROM ventas v
	                WHERE v.estatus=0 AND v.credito=0 AND v.corteid=@corteid
	                UNION ALL
	                SELECT
		                a.total
		                ,IFNULL((SELECT SUM(av.cantidad) FROM abonos_vales av WHERE av.abonoid=a.abonoid),0) AS vales
		                ,IFNULL((SELECT SUM(atarj.cantidad) FROM abonos_tarjetas atarj WHERE atarj.abonoid=a.abonoid),0) AS tarjetas
	                FROM abonos a
	                WHERE a.estatus=0 AND a.corteid=@corteid
                )AS t1",parametros);
        }

        /// <summary>
        /// Lists each card payment with its reference, tagged 'venta' or 'abono' so the ticket
        /// number can be traced to a sale or a payment.
        /// </summary>
        public System.Data.DataTable getListaTarjetas(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid + "" });
            return sql.consulta2(@"
                SELECT
	                'venta' as tipo,vt.ventaid as ticket,vt.referencia,vt.cantidad
                FROM ventas v
                INNER JOIN ventas_tarjetas vt ON vt.ventaid=v.ventaid
                WHERE v.estatus=0 AND v.credito=0 AND v.corteid=@corteid
                UNION ALL
                SELECT
	                'abono' as tipo,abt.abonoid as ticket,abt.referencia,abt.cantidad
                FROM abonos a
                INNER JOIN abonos_tarjetas abt ON abt.abonoid=a.abonoid
                WHERE a.estatus=0 AND a.corteid=@corteid",parametros);
        }

        /// <summary>
        /// Same structure as getListaTarjetas, reading the voucher tables instead.
        /// </summary>
        public System.Data.DataTable getListaVales(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid + "" });
            return sql.consulta2(@"
                SELECT
	                'venta' as tipo,vv.ventaid as ticket,vv.referencia,vv.cantidad
                FROM ventas v
                INNER JOIN ventas_vales vv ON vv.ventaid=v.ventaid
                WHERE v.estatus=0 AND v.credito=0 AND v.corteid=@corteid
                UNION ALL
                SELECT
	                'abono' as tipo,av.abonoid as ticket,av.referencia,av.cantidad
                FROM abonos a
                INNER JOIN abonos_vales av ON av.abonoid=a.abonoid
                WHERE a.estatus=0 AND a.corteid=@corteid",parametros);
        }

    }
}
