/*
 * Holds one tax on a sold line: its name and amount.
 */
namespace WelroRia.pojos
{
    class VentasProductosImpuestos
    {
        public VentasProductosImpuestos() { }

        public virtual string nombreImpuesto { get; set; }
        public virtual double impuesto { get; set; }
    }
}
