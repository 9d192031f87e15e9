/*
 * Client queries built on GenericoModelo: the constructor points the inherited tabla and nombrePk
 * at clientes and clienteid, and the methods add debt figures and reports. Only credit sales
 * (credito=1) that are not cancelled (estatus=0), and payments with estatus=0, enter the balances.
 * reporteDeCartera lists unpaid tickets at a cut date together with their age. estadoDeCuenta and
 * saldoAUnaFecha build the same signed movement list, with sales positive and payment parts
 * negative, one for a statement over a date range and the other for a single balance.
 */
using System;
using System.Collections.Generic;
using FuncGen;
using System.Data;

namespace WelroRia.modelos
{
    class ClientesModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public ClientesModelo()
        {
            this.tabla = "clientes";
            this.nombrePk = "clienteid";
        }

        /// <summary>
        /// Returns the debt as computed by the database function adeudoCliente.
        /// </summary>
        public double consultarSaldo(int noCliente)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@noCliente", noCliente.ToString() });
            return sql.consulta_double2("SELECT adeudoCliente(@noCliente)", parms);
        }

        public int eliminarCliente(int noCliente)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@noCliente", noCliente.ToString() });
            // Deletes the client row directly and returns whatever alterar2 reports.
            return sql.alterar2("DELETE FROM clientes WHERE clienteid=@noCliente", parms);
        }

        public DataTable reporteDeCartera(String fechaCorte, int noCliente)
        {
            String queryWhere = "";
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@fechaCorte", fechaCorte });
            // noCliente 0 means no client filter, so the report covers every client.
            if (noCliente != 0)
            {
                queryWhere = " AND v.clienteid=@noCliente";
                parms.Add(new String[] { "@noCliente", noCliente.ToString() });
            }
            // The derived table sums, per sale, the active payment parts made up to the cut date
            // and keeps the latest payment date. Saldo is the sale total minus that sum, and the
            // outer query keeps only Saldo>0: a sale of 1000 with a 400 payment shows Saldo 600,
            // while payments of 400 plus 600 drop it. Dias counts days from the sale to the cut
            // date, with the oldest debts listed first.
            DataTable dt = this.sql.consulta2(@"
                SELECT * FROM(
	                SELECT DATE_FORMAT(v.fecha,'%d/%m/%Y') AS Fecha,v.clienteid AS No_Cliente,c.nombre as Cliente,v.ventaid AS No_Ticket,v.total AS Importe,
		                IFNULL(abonosRealizados.total,0) AS Total_Abono,
		                v.total-IFNULL(abonosRealizados.total,0) AS Saldo,DATEDIFF(@fechaCorte,v.fecha) AS Dias,
		                IFNULL(DATE_FORMAT(abonosRealizados.UltimaFecha,'%d/%m/%Y'),'') AS Ultimo_Abono
	                FROM ventas v
	                INNER JOIN clientes c ON v.clienteid=c.clienteid
	                LEFT JOIN
		                (SELECT MAX(a.fecha) as UltimaFecha,av.ventaid,SUM(av.total) AS total
		                 FROM abonos_ventas av 
		                 INNER JOIN abonos a ON av.abonoid=a.abonoid AND a.estatus=0
		                 WHERE DATE(a.fecha)<=@fechaCorte
		                 GROUP BY av.ventaid
		                )AS abonosRealizados ON v.ventaid=abonosRealizados.ventaid
	                WHERE v.credito=1 AND v.estatus=0 AND DATE(v.fecha)<=@fechaCorte " + queryWhere + @"
                ) AS tabla1
                WHERE Saldo>0
                ORDER BY Dias DESC", parms);
            return dt;
        }

        public DataTable estadoDeCuenta(String fechaInicio, String fechaFin, int noCliente)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@fechaInicio", fechaInicio });
            parms.Add(new String[] { "@fechaFin", fechaFin });
            parms.Add(new String[] { "@noCliente", noCliente.ToString() });
            // The user variable @saldo is reset in the same batch and then adds up every movement
            // in date order from the client's first sale. The date range is applied afterwards, so
            // the first row in range already carries the earlier balance. Example: a sale of 500
            // and a payment of 200 before the range, then a sale of 100 inside it, give one row
            // with Importe "+100" and Saldo 400. The raw signed total is returned as the last
            // column.
            DataTable dt = this.sql.consulta2(@"
                SET @saldo=0;
                SELECT DATE_FORMAT(fecha,'%d/%m/%Y') as Fecha,Detalle,if(total>=0,CONCAT('+',total),total) as Importe,Saldo,total FROM(
	                SELECT fecha,Detalle,ventaid,total,@saldo:=@saldo+total AS Saldo FROM(
		                SELECT v.fecha,CONCAT('Ticket:',v.ventaid) as Detalle,v.ventaid,v.total
		                FROM ventas v
		                WHERE v.credito=1 AND v.estatus=0 AND v.clienteid=@noCliente
		                UNION
		                SELECT a.fecha,CONCAT('Abono ticket:',av.ventaid) as Detalle,av.ventaid,av.total*-1
		                FROM abonos_ventas av
		                INNER JOIN abonos a ON a.abonoid=av.abonoid AND a.estatus=0
		                INNER JOIN ventas v ON v.ventaid=av.ventaid AND v.clienteid=@noCliente
	                ) AS tabla1 ORDER BY fecha
                ) AS tabla2
                WHERE DATE(fecha)>=@fechaInicio AND DATE(fecha)<=@fechaFin;", parms);
            return dt;
        }

        /// <summary>
        /// Balance owed at the cut date, the sum of the movements up to it (rows of one payment share
        /// their time, so the last row by date is not the final total); 0 with no movement.
        /// </summary>
        public Double saldoAUnaFecha(String fechaCorte, int noCliente)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@corte", fechaCorte });
            parms.Add(new String[] { "@noCliente", noCliente.ToString() });
            // Adds up all signed movements up to the cut date; IFNULL turns the no-movement case
            // into 0.
            DataTable dt = this.sql.consulta2(@"
                SET @saldo=0;
                SELECT IFNULL(SUM(total),0) AS Saldo FROM(
	                SELECT fecha,Detalle,ventaid,total,@saldo:=@saldo+total AS Saldo FROM(
	                    SELECT v.fecha,CONCAT('Ticket:',v.ventaid) as Detalle,v.ventaid,v.total
	                    FROM ventas v
	                    WHERE v.credito=1 AND v.estatus=0 AND v.clienteid=@noCliente AND DATE(v.fecha)<=@corte
	                    UNION
	                    SELECT a.fecha,CONCAT('Abono a ticket:',av.ventaid) as Detalle,av.ventaid,av.total*-1
	                    FROM abonos_ventas av
	                    INNER JOIN abonos a ON a.abonoid=av.abonoid AND a.estatus=0 AND DATE(a.fecha)<=@corte
	                    INNER JOIN ventas v ON v.ventaid=av.ventaid AND v.clienteid=@noCliente
	                 ) AS tabla1 ORDER BY fecha
                ) AS tabla2", parms);
            Double saldo=0;
            // Guards against a query that returns no row, in which case saldo stays 0.
            if(dt.Rows.Count>0)
            {
                saldo = Convert.ToDouble(dt.Rows[0]["Saldo"]);
            }
            return saldo;
        }
    }
}
