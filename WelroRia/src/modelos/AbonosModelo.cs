/*
 * Reads and records customer payments (abonos) against credit sales through a ConsultasSQL helper,
 * passing every value as a named parameter pair instead of splicing it into the SQL text. The read
 * methods return DataTables for one payment, the payments of a sale, the per-sale breakdown of a
 * payment, a cashier's payments on a day and a filtered report, using MySQL functions such as
 * DATE_FORMAT, IFNULL and LAST_INSERT_ID. Cancellation goes through the database functions
 * cancelarAbono and devolverAbonoVenta, whose integer results are returned unchanged.
 * registrarAbono needs the cashier's shift to be open, because the new row takes its corteid from
 * the shift with estado=0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using FuncGen;

namespace WelroRia.modelos
{
    class AbonosModelo
    {
        /// <summary>
        /// Query helper built from the application-wide connection string in Principal; every
        /// method of this class runs its SQL through it.
        /// </summary>
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        /// <summary>
        /// Returns at most one row because of limit 1. The inner joins drop the payment entirely
        /// when it has no abonos_ventas row or its shift, cashier, sale or client is missing. When
        /// a payment covers several sales, the client shown comes from just one of them. efectivo
        /// is the cash handed over, total plus change: total 80 and cambio 20 give 100.
        /// </summary>
        public DataTable abono(int noAbono)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@abonoid", noAbono.ToString() });
            DataTable dt = this.sql.consulta2(@"
                SELECT a.abonoid,a.total+a.cambio as efectivo,a.total,a.cambio,DATE_FORMAT(a.fecha,'%d/%m/%Y %H:%i:%s') as fecha,
	                a.corteid,a.estatus,DATE_FORMAT(a.fecha,'%H:%i') as hora,c.usuario,u.nombre as cajero,
	                cl.clienteid,IFNULL(cl.nombre,'') as cliente
                FROM abonos a
                INNER JOIN cortes c ON c.corteid=a.corteid
                INNER JOIN usuarios u ON u.usuario=c.usuario
                INNER JOIN abonos_ventas av ON av.abonoid=a.abonoid
                INNER JOIN ventas v ON v.ventaid=av.ventaid
                INNER JOIN clientes cl ON cl.clienteid=v.clienteid
                WHERE a.abonoid=@abonoid
                limit 1;", parms);
            return dt;
        }

        /// <summary>
        /// Lists every payment linked to the sale, cancelled ones included; estatus is returned so
        /// the caller can tell them apart. total is the whole payment, not the part applied to this
        /// sale, which is kept in abonos_ventas.total (see totalEnVenta).
        /// </summary>
        public DataTable porNoVenta(int noVenta)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@noVenta", noVenta.ToString() });
            DataTable dt = this.sql.consulta2(@"
                SELECT a.abonoid,a.total,DATE_FORMAT(a.fecha,'%H:%i') as hora,a.estatus
                FROM abonos_ventas av
                INNER JOIN abonos a ON a.abonoid=av.abonoid
                WHERE av.ventaid=@noVenta",parms);
            return dt;
        }

        /// <summary>
        /// The part of a payment applied to one sale (abonos_ventas.total), 0 when there is none.
        /// </summary>
        public double totalEnVenta(int abonoid, int ventaid)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@abonoid", abonoid.ToString() });
            parms.Add(new String[] { "@ventaid", ventaid.ToString() });
            return this.sql.consulta_double2("SELECT total FROM abonos_ventas WHERE abonoid=@abonoid AND ventaid=@ventaid", parms);
        }

        /// <summary>
        /// Returns one row per sale the payment touched. saldo comes from the database function
        /// adeudoVenta and is evaluated at query time, so it shows the sale's debt now, not the
        /// debt right after this payment.
        /// </summary>
        public DataTable abonoDetalle(int noAbono)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@abonoid", noAbono.ToString() });
            DataTable dt = this.sql.consulta2(@"
                SELECT v.ventaid,v.total as totalVenta,av.total as totalAbono,adeudoVenta(av.ventaid) as saldo
                FROM abonos_ventas av
                INNER JOIN abonos a ON av.abonoid=a.abonoid AND a.abonoid=@abonoid
                INNER JOIN ventas v ON av.ventaid=v.ventaid", parms);
            return dt;
        }
        

        /// <summary>
        /// The integer from the database function cancelarAbono is passed back as is; its meaning
        /// is set by that function.
        /// </summary>
        public int cancelar(int abonoid,String usuario)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@abonoid", abonoid.ToString() });
            parms.Add(new String[] { "@usuario", usuario });
            int funciona = this.sql.consulta_int2("SELECT cancelarAbono(@abonoid,@usuario)", parms);
            return funciona;
        }

        /// <summary>
        /// Reverses only the part of a payment applied to one sale. The amount is passed as text
        /// with a decimal point, whatever the machine's culture.
        /// </summary>
        public int cancelarAbonoDeVenta(int abonoid, int ventaid,double total,String usuario)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@abonoid", abonoid.ToString() });
            parms.Add(new String[] { "@ventaid", ventaid.ToString() });
            parms.Add(new String[] { "@total", total.ToString(CultureInfo.InvariantCulture) });
            parms.Add(new String[] { "@usuario", usuario });
            int funciona = this.sql.consulta_int2("SELECT devolverAbonoVenta(@abonoid,@ventaid,@total,@usuario)", parms);
            return funciona;
        }

        /// <summary>
        /// Writes a payment in one batch in the user's open shift (open it first): abonos, one
        /// abonos_ventas row per sale (ventaid, part applied), the card and voucher parts, and
        /// pagada=1 on each sale its active payments now cover. Returns the new abonoid.
        /// </summary>
        public int registrarAbono(String usuario, decimal total, decimal cambio, Dictionary<int, decimal> ventas,
            decimal tarjeta, String refTarjeta, decimal vales, String refVales)
        {
            // The invariant culture keeps a point as the decimal separator, so 12.5 is sent as
            // "12.5" even where the machine's culture writes "12,5".
            CultureInfo ci = CultureInfo.InvariantCulture;
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@usuario", usuario });
            parms.Add(new String[] { "@total", total.ToString(ci) });
            parms.Add(new String[] { "@cambio", cambio.ToString(ci) });
            // The batch opens with begin and ends with commit, so the payment row and its detail
            // rows are written inside one transaction. The corteid subquery picks the cashier's
            // shift with estado=0.
            String qry = @"begin;
                INSERT INTO abonos (total,cambio,fecha,corteid,estatus)
                VALUES (@total,@cambio,NOW(),(SELECT corteid FROM cortes WHERE usuario=@usuario AND estado=0),0);
                SET @abonoNuevo=LAST_INSERT_ID();";
            // Counter that gives each sale its own parameter names (@v0/@t0, @v1/@t1 and so on),
            // so the values of different sales never collide.
            int i = 0;
            foreach (KeyValuePair<int, decimal> venta in ventas)
            {
                parms.Add(new String[] { "@v" + i, venta.Key.ToString() });
                parms.Add(new String[] { "@t" + i, venta.Value.ToString(ci) });
                // The UPDATE runs after the insert, so the sum already counts the part just
                // applied, and only payments with estatus=0 count. For example, take a sale total
                // of 500 with earlier active parts of 300 and this part of 200: the sum is 500,
                // 500<=500 holds, and the sale gets pagada=1. With an empty dictionary, only the
                // abonos row and the optional card and voucher rows are written.
                qry += " INSERT INTO abonos_ventas (abonoid,ventaid,total) VALUES (@abonoNuevo,@v" + i + ",@t" + i + ");"
                    + " UPDATE ventas SET pagada=1 WHERE ventaid=@v" + i + " AND total<=(SELECT SUM(av.total) FROM abonos_ventas av"
                    + " INNER JOIN abonos a ON a.abonoid=av.abonoid AND a.estatus=0 WHERE av.ventaid=@v" + i + ");";
                i++;
            }
            // Card and voucher rows are written only for amounts above zero; with zero, the
            // reference text is not sent at all.
            if (tarjeta > 0)
            {
                parms.Add(new String[] { "@tarjeta", tarjeta.ToString(ci) });
                parms.Add(new String[] { "@refTarjeta", refTarjeta });
                qry += " INSERT INTO abonos_tarjetas (abonoid,cantidad,referencia) VALUES (@abonoNuevo,@tarjeta,@refTarjeta);";
            }
            if (vales > 0)
            {
                parms.Add(new String[] { "@vales", vales.ToString(ci) });
                parms.Add(new String[] { "@refVales", refVales });
                qry += " INSERT INTO abonos_vales (abonoid,cantidad,referencia) VALUES (@abonoNuevo,@vales,@refVales);";
            }
            // After commit, SELECT @abonoNuevo ends the batch with the new payment id, which
            // consulta_int2 hands back.
            return this.sql.consulta_int2(qry + " commit; SELECT @abonoNuevo;", parms);
        }

        /// <summary>
        /// Returns payments from any shift of the cashier whose fecha falls on the given calendar
        /// day, newest id first. fecha must be a string the database can compare against
        /// DATE(a.fecha).
        /// </summary>
        public DataTable abonos(String usuario, String fecha)
        {
            List<String[]> parms = new List<string[]>();
            parms.Add(new String[] { "@usuario", usuario });
            parms.Add(new String[] { "@fecha", fecha });
            DataTable dt = this.sql.consulta2(@"SELECT a.abonoid,a.total,DATE_FORMAT(a.fecha,'%H:%i') as hora,a.estatus
                                            FROM abonos a
                                            INNER JOIN cortes c ON a.corteid=c.corteid AND c.usuario=@usuario
                                            WHERE DATE(a.fecha)=@fecha
                                            ORDER BY a.abonoid DESC", parms);
            return dt;
        }

        /// <summary>
        /// The filters are exclusive and checked in order: a non-zero noCorte wins, otherwise a
        /// non-zero refAbono, otherwise the date range. For example, noCorte=0 and refAbono=15
        /// return only payment 15, whatever dates or user were passed.
        /// </summary>
        public DataTable abonosReporte(String fechaInicio, String fechaFinal, string usuario, int refAbono, int noCorte)
        {
            String query = "";
            List<String[]> parms = new List<string[]>();
            if (noCorte != 0)
            {
                parms.Add(new String[] { "@noCorte", noCorte.ToString() });
                query = " a.corteid=@noCorte";
            }else if (refAbono != 0)
            {
                parms.Add(new String[] { "@noAbono", refAbono.ToString() });
                query = " a.abonoid=@noAbono";
            }
            else
            {
                String qryUsuario = "";
                parms.Add(new String[] { "@fechaInicio", fechaInicio });
                parms.Add(new String[] { "@fechaFinal", fechaFinal });
                if (usuario != "Todos")
                {
                    parms.Add(new String[] { "@usuario", usuario });
                    qryUsuario = " and c.usuario=@usuario";
                }
                query = " date(a.fecha) BETWEEN @fechaInicio and @fechaFinal"+qryUsuario;
            }
            // The LEFT JOIN keeps active payments, which have no abonos_cancelados row. Estatus is
            // blank for estatus 0 and otherwise reads "CANCELADO / " followed by the user stored
            // in abonos_cancelados. Fecha uses a 12-hour clock with AM/PM.
            DataTable ventasPorDia = this.sql.consulta2(@"
                 SELECT a.corteid AS No_Corte,a.abonoid AS Ref_Abono,a.total,c.usuario AS Cajero,DATE_FORMAT(a.fecha,'%d/%m/%Y %h:%i%p') AS Fecha,
 	                if(a.estatus=0,'',CONCAT('CANCELADO / ',ac.usuario)) as Estatus
                 FROM abonos a
                 INNER JOIN cortes c ON c.corteid=a.corteid
                 LEFT JOIN abonos_cancelados ac ON a.abonoid=ac.abonoid
                 WHERE"+query, parms);
            return ventasPorDia;
        }
        
    }

}
