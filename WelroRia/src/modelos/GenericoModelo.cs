/*
 * Base for the models: subclasses set tabla and nombrePk in their constructors. These methods
 * splice those names into the SQL text, while values travel as parameters through sqlEjecutar.
 * Each parameter entry is a two-string array holding a name and a value.
 */
using System.Collections.Generic;
using System.Data;
using FuncGen;

namespace WelroRia.modelos
{
    class GenericoModelo
    {
        public string tabla;
        public string nombrePk;
        public ConsultasSQL sqlEjecutar = new ConsultasSQL(Principal.string_conector);

        public GenericoModelo() { }

        public DataTable buscar(string id)
        {
            // The table and key names go into the text directly; only the id is bound, as @pk.
            string consulta = "SELECT * FROM " + this.tabla + " WHERE " + this.nombrePk + "=@pk";
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@pk", id });
            return this.sqlEjecutar.consulta2(consulta, parametros);
        }

        public DataTable listarTodos()
        {
            string consulta = "SELECT * FROM " + this.tabla;
            return this.sqlEjecutar.consulta2(consulta, null);
        }

        public int actualizar(string id, List<string[]> listVariables)
        {
            string consulta = "UPDATE " + this.tabla + " SET ";
            // Each entry's first string serves as both column and parameter name:
            // {precio,10},{existencia,5} builds SET precio=@precio,existencia=@existencia.
            for (int i = 0; i < listVariables.Count; i++)
            {
                if (i > 0)
                {
                    consulta += ",";
                }
                consulta = consulta + listVariables[i][0] + "=@" + listVariables[i][0];
            }
            // With a null id no WHERE is added, so every row of the table is updated. Otherwise
            // the @pk entry is appended to the caller's own list.
            if (id != null)
            {
                consulta = consulta + " WHERE " + this.nombrePk + "=@pk";
                listVariables.Add(new string[] { "@pk", id });
            }
            return this.sqlEjecutar.alterar2(consulta, listVariables);
        }

        public long insertar(List<string[]> listVariables)
        {
            string consulta = "INSERT INTO " + this.tabla + " (";
            for (int i = 0; i < listVariables.Count; i++)
            {
                if (i > 0)
                {
                    consulta += ",";
                }
                consulta += listVariables[i][0];
            }
            consulta += ") VALUES(";
            for (int i = 0; i < listVariables.Count; i++)
            {
                if (i > 0)
                {
                    consulta += ",";
                }
                consulta = consulta + "@" + listVariables[i][0];
            }
            consulta += ")";
            // Uses the same name reuse as actualizar: {nombre,x} gives INSERT INTO t (nombre)
            // VALUES(@nombre). insertarGetPk's result is returned as a long.
            return this.sqlEjecutar.insertarGetPk(consulta, listVariables);
        }
    }
}
