/*
 * Binds the generic helpers to se_vende_por, whose key column shares that name.
 */
namespace WelroRia.modelos
{
    class SeVendePorModelo : GenericoModelo
    {
        public SeVendePorModelo()
        {
            this.tabla = "se_vende_por";
            this.nombrePk = "se_vende_por";
        }
    }
}
