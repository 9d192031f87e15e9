using System.Collections.Generic;
using System.Data;

namespace WelroRia.modelos
{
    class VentasPendientesModelo : GenericoModelo
    {
        public VentasPendientesModelo()
        {
            this.tabla = "ventas_pendientes";
            this.nombrePk = "venta_pendienteid";
        }

        /// <summary>
        /// Exact reference match within the last 168 hours of server time, not calendar days. At
        /// 10:00, a row from seven days earlier at 09:59 is left out.
        /// </summary>
        public DataTable getPorRefUltima7Dias(string referencia)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@referencia", referencia });
            return this.sqlEjecutar.consulta2("SELECT * \r\n" +
                "                FROM ventas_pendientes vp\r\n" +
                "                WHERE vp.referencia=@referencia AND vp.fecha>=DATE_SUB(NOW(),INTERVAL 7 DAY)", parametros);
        }
    }
}
