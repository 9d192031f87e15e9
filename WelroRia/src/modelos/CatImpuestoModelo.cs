/*
 * Binds the generic helpers to cat_impuestos and adds a query for the active taxes. That query
 * runs through its own ConsultasSQL, built from the same connection string as the base.
 */
using System.Linq;
using FuncGen;
using System.Data;

namespace WelroRia.modelos
{
    class CatImpuestoModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public CatImpuestoModelo()
            : base()
        {
            this.tabla = "cat_impuestos";
            this.nombrePk = "PK_impuesto";
        }

        /// <summary>
        /// Returns only rows with estatus=1, with the columns renamed clave, descripcion and
        /// porcentaje.
        /// </summary>
        public DataTable listarActivos()
        {
            return this.sql.consulta("\r\n" +
                "                select ci.PK_impuesto as clave, ci.descripcion as descripcion,\r\n" +
                "                ci.porcentaje as porcentaje\r\n" +
                "                from cat_impuestos ci where ci.estatus=1 ");
        }
    }
}
