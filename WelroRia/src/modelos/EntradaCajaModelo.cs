/*
 * Stores cash added to the drawer in entradas_caja, tied to a cortes row. insertarEntrada first
 * calls the database function abrir_caja for the current user. It then inserts the amount under
 * the corteid of that user's cortes row with estado=0. getPorCorte reads back the entries of one
 * corteid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using FuncGen;

namespace WelroRia.modelos
{
    class EntradaCajaModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public EntradaCajaModelo()
        {
            this.tabla = "entradas_caja";
            this.nombrePk = "entrada_cajaid";
        }

        public DataTable getPorCorte(int corteid)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@corteid", corteid.ToString() });
            // DATE_FORMAT turns fecha into day/month/year text on a 12-hour clock with AM or PM,
            // so the column comes back as a string.
            return this.sql.consulta2("SELECT cantidad,corteid,comentario,DATE_FORMAT(fecha,'%d/%m/%Y %h:%i%p') as fecha " +
                "FROM entradas_caja WHERE corteid=@corteid", parametros);
        }

        public int insertarEntrada(double cantidad, string comentario)
        {
            List<string[]> parametrosCaja = new List<string[]>();
            parametrosCaja.Add(new string[] { "@usuario", Convert.ToString(Principal.usuario) });
            // The function's result is discarded; the call only has to run before the insert looks
            // up the estado=0 row.
            this.sql.consulta2("SELECT abrir_caja(@usuario)", parametrosCaja);

            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@comentario", comentario });
            parametros.Add(new string[] { "@cantidad", cantidad.ToString(CultureInfo.InvariantCulture) });
            parametros.Add(new string[] { "@usuario", Convert.ToString(Principal.usuario) });
            string consulta = "INSERT INTO entradas_caja    (cantidad,corteid,comentario,fecha) VALUES   (@cantidad," +
                "    (SELECT corteid FROM cortes WHERE usuario=@usuario and estado=0),   @comentario,NOW());";
            return this.sql.alterar2(consulta, parametros);
        }
    }
}
