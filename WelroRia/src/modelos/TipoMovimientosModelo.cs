/*
 * Binds the generic helpers to tipos_movimientos, keyed by tipo_movimientoid, the column that
 * compensaciones rows reference.
 */
using FuncGen;

namespace WelroRia.modelos
{
    class TipoMovimientosModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public TipoMovimientosModelo()
        {
            this.tabla = "tipos_movimientos";
            this.nombrePk = "tipo_movimientoid";
        }
    }
}
