/*
 * Runs SQL against MySQL and opens a new connection from the stored connection string for each
 * call, closing it when the call returns. Every public method goes through comando, which binds
 * each {name, value} pair as a parameter, and then reads a table, a row count, a single value or
 * the new key. The single-value readers turn a missing or NULL result into 0, so a caller cannot
 * tell it from a real zero. The overloads without a list pass null, which means no parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace FuncGen
{
    /// <summary>
    /// Acceso a MySQL: cada {nombre, valor} de la lista es un parametro del comando.
    /// </summary>
    public class ConsultasSQL
    {
        /// <summary>
        /// Connection string that each call opens its own connection with, so no connection stays
        /// open between calls.
        /// </summary>
        private string conector;

        public ConsultasSQL(string conector)
        {
            this.conector = conector;
        }

        /// <summary>
        /// Binds p[0] as the parameter name and p[1] as its value, both as strings; a null list
        /// gives a command with no parameters, and a pair shorter than two elements throws.
        /// </summary>
        private MySqlCommand comando(MySqlConnection con, string sql, List<string[]> parametros)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            if (parametros != null)
            {
                foreach (string[] p in parametros)
                {
                    cmd.Parameters.AddWithValue(p[0], p[1]);
                }
            }
            return cmd;
        }

        public DataTable consulta(string sql)
        {
            return consulta2(sql, null);
        }

        public DataTable consulta2(string sql, List<string[]> parametros)
        {
            DataTable tabla = new DataTable();
            using (MySqlConnection con = new MySqlConnection(conector))
            {
                con.Open();
                // Fill reads all rows while the connection is open, so the table can still be used
                // after the connection is disposed.
                using (MySqlDataAdapter da = new MySqlDataAdapter(comando(con, sql, parametros)))
                {
                    da.Fill(tabla);
                }
            }
            return tabla;
        }

        public int alterar(string sql)
        {
            return alterar2(sql, null);
        }

        public int alterar2(string sql, List<string[]> parametros)
        {
            using (MySqlConnection con = new MySqlConnection(conector))
            {
                con.Open();
                return comando(con, sql, parametros).ExecuteNonQuery();
            }
        }

        private object escalar(string sql, List<string[]> parametros)
        {
            using (MySqlConnection con = new MySqlConnection(conector))
            {
                con.Open();
                return comando(con, sql, parametros).ExecuteScalar();
            }
        }

        public int consulta_int2(string sql, List<string[]> parametros)
        {
            object o = escalar(sql, parametros);
            // NULL counts as 0 just like an empty result; for example, SUM over no rows gives NULL
            // and this returns 0.
            return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
        }

        public double consulta_double2(string sql, List<string[]> parametros)
        {
            object o = escalar(sql, parametros);
            return o == null || o == DBNull.Value ? 0 : Convert.ToDouble(o);
        }

        public long insertarGetPk(string sql, List<string[]> parametros)
        {
            using (MySqlConnection con = new MySqlConnection(conector))
            {
                con.Open();
                MySqlCommand cmd = comando(con, sql, parametros);
                cmd.ExecuteNonQuery();
                // This is read from the same command that ran the insert, so it is the key
                // generated by that statement on this connection.
                return cmd.LastInsertedId;
            }
        }

        public bool se_vende_por_pieza(string codigo)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            // True only when the code exists with se_vende_por 0; any other value or an unknown
            // code gives false.
            return consulta_int2("SELECT COUNT(*) FROM productos WHERE productoid=@codigo AND se_vende_por=0", parametros) > 0;
        }
    }
}
