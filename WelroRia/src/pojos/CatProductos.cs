/*
 * Pairs a numeric product key with a name, settable through either the empty or the two-value
 * constructor.
 */
using System;

namespace WelroRia.pojos
{
    public class CatProductos
    {
        public CatProductos() { }
        public CatProductos(int pkProductos, String nombre)
        {
            this.pkProductos = pkProductos;
            this.nombre = nombre;
        }

        public virtual int pkProductos { get; set; }

        public virtual String nombre { get; set; }
    }
}
