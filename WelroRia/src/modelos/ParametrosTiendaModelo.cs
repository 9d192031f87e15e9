/*
 * Binds the generic table helpers to parametros_tienda, keyed by PK_tienda.
 */
namespace WelroRia.modelos
{
    class ParametrosTiendaModelo : GenericoModelo
    {
        public ParametrosTiendaModelo()
        {
            this.tabla = "parametros_tienda";
            this.nombrePk = "PK_tienda";
        }
    }
}
