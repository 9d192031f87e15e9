/*
 * Binds the inherited lookup, list, insert and update queries to cat_metodo_pago, keyed by
 * PK_metodo_pago.
 */
using FuncGen;
using MySql.Data.MySqlClient;

namespace WelroRia.modelos
{
    class CatMetodoPagoModelo : GenericoModelo
    {
        public CatMetodoPagoModelo()
            : base()
        {
            this.tabla = "cat_metodo_pago";
            this.nombrePk = "PK_metodo_pago";
        }
    }
}
