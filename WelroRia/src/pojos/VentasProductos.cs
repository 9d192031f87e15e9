/*
 * Describes one sold line: code, description, quantity, price, discount, unit and product type.
 * Its taxes go in ventasProductosImpuestoses, which stays null until set.
 */
using System.Collections.Generic;

namespace WelroRia.pojos
{
    class VentasProductos
    {
        public VentasProductos() { }

        public virtual int pkVentaProducto { get; set; }
        public virtual string codigo { get; set; }
        public virtual string descripcion { get; set; }
        public virtual double cantidad { get; set; }
        public virtual double precio { get; set; }
        public virtual double descuento { get; set; }
        public virtual string unidad { get; set; }
        public virtual int tipoProducto { get; set; }

        public List<VentasProductosImpuestos> ventasProductosImpuestoses { get; set; }
    }
}
