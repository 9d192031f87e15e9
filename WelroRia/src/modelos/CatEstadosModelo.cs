/*
 * Points the generic table helper at cat_estados, keyed by pk_estado.
 */
using FuncGen;
using MySql.Data.MySqlClient;

namespace WelroRia.modelos
{
    class CatEstadosModelo : GenericoModelo
    {
        public CatEstadosModelo()
        {
            this.tabla = "cat_estados";
            this.nombrePk = "pk_estado";
        }
    }
}
