/*
 * Reads and updates the parametros table, and checks the database server's date against the login
 * date held in Principal.FECHA_LOGUEO.
 */
using System;
using System.Collections.Generic;
using FuncGen;

namespace WelroRia.modelos
{
    class ParametrosModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public ParametrosModelo()
        {
            this.tabla = "parametros";
        }

        public DateTime getFechaServidorMysql()
        {
            // DateTime.Parse reads the text using the current culture.
            return DateTime.Parse(this.sql.consulta2("SELECT CURDATE() as fecha", null).Rows[0]["fecha"].ToString());
        }

        public bool movieronFechaServidor()
        {
            // The parts are joined without zero padding, so month 3 and day 7 become -3-7.
            string fechaLogueo = Principal.FECHA_LOGUEO.Year + "-" + Principal.FECHA_LOGUEO.Month + "-" + Principal.FECHA_LOGUEO.Day;
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@fechaLogueo", fechaLogueo });
            // True only when the server date is more than three days past the login date: a
            // difference of 4 returns true, while 3 or any negative value returns false.
            if (this.sql.consulta_int2("SELECT DATEDIFF(CURDATE(),@fechaLogueo)", parametros) > 3)
            {
                return true;
            }
            return false;
        }

        public int actualizarPublicAvisos(int verNotif, int verAvisos)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@verNotif", verNotif.ToString() });
            parametros.Add(new string[] { "@verAvisos", verAvisos.ToString() });
            // There is no WHERE clause, so both flags change on every row.
            return this.sql.alterar2("UPDATE parametros SET ver_notificaciones=@verNotif,ver_avisos=@verAvisos", parametros);
        }
    }
}
