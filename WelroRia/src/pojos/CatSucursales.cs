/*
 * Holds a branch number; Ventas keeps one in catSucursales.
 */
namespace WelroRia.pojos
{
    class CatSucursales
    {
        public CatSucursales() { }

        public virtual int noSucursal { get; set; }
    }
}
