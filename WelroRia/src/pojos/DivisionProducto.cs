/*
 * Pairs a numeric division key with a name; the two-value constructor fills both, the empty one
 * neither.
 */
using System;

namespace WelroRia.pojos
{
    public class DivisionProducto
    {
        public DivisionProducto() { }
        public DivisionProducto(int pkDivision, String nombre)
        {
            this.pkDivision = pkDivision;
            this.nombre = nombre;
        }

        public virtual int pkDivision { get; set; }
        public virtual String nombre { get; set; }
    }
}
