/*
 * Binds the generic helpers to departamentos, keyed by departamento, and adds a guarded delete.
 */
using System.Collections.Generic;
using FuncGen;

namespace WelroRia.modelos
{
    class DepartamentosModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public DepartamentosModelo()
        {
            this.tabla = "departamentos";
            this.nombrePk = "departamento";
        }

        /// <summary>
        /// Deletes the department only while no product uses it; returns the rows deleted (0 or 1).
        /// </summary>
        public int eliminar(string departamento)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@departamento", departamento });
            // The NOT EXISTS check runs in the same statement as the DELETE. A department
            // referenced by any productos row is therefore kept, and the statement deletes
            // nothing.
            return sql.alterar2("DELETE FROM departamentos WHERE departamento=@departamento"
                + " AND NOT EXISTS (SELECT 1 FROM productos WHERE departamento=@departamento)", parametros);
        }
    }
}
