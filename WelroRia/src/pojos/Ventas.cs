/*
 * Describes a sale: emitter, branch, total, a numeric fecha, status, payment method, account
 * number, and its product lines in ventasProductoses. Only the line list property is not virtual.
 */
using System.Collections.Generic;

namespace WelroRia.pojos
{
    class Ventas
    {
        public Ventas() { }

        public virtual CatEmisor catEmisor { get; set; }
        public virtual int ventaidEmisor { get; set; }
        public virtual double total { get; set; }
        public virtual long fecha { get; set; }
        public virtual int estatus { get; set; }
        public virtual CatSucursales catSucursales { get; set; }
        public virtual int metodoPago { get; set; }
        public virtual string numCuenta { get; set; }

        public List<VentasProductos> ventasProductoses { get; set; }
    }
}
