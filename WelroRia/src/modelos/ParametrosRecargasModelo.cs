/*
 * Binds the generic helpers to parametros_recargas; no primary key name is set.
 */
namespace WelroRia.modelos
{
    class ParametrosRecargasModelo : GenericoModelo
    {
        public ParametrosRecargasModelo()
        {
            this.tabla = "parametros_recargas";
        }
    }
}
