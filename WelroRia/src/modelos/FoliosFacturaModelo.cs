/*
 * Binds the generic table helpers to folios_factura, keyed by PK_folio_factura.
 */
namespace WelroRia.modelos
{
    class FoliosFacturaModelo : GenericoModelo
    {
        public FoliosFacturaModelo()
        {
            this.tabla = "folios_factura";
            this.nombrePk = "PK_folio_factura";
        }
    }
}
