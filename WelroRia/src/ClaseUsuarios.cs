/*
 * Reads every row's login, display and printer fields from the usuarios table through
 * ConsultasSQL.
 */
using FuncGen;
using System.Data;

namespace WelroRia
{
    class ClaseUsuarios
    {
        ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public DataTable consultarUsuarios()
        {

            return sql.consulta("SELECT usuario,pass,nombre,impresora_ticket,impresora_laser,estatus FROM usuarios");

        }
    }
}
