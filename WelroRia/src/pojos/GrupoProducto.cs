/*
 * Pairs a numeric group key with its name, using the same two constructors as DivisionProducto.
 */
using System;

namespace WelroRia.pojos
{
    public class GrupoProducto
    {
        public GrupoProducto() { }
        public GrupoProducto(int pkGrupo, String nombre)
        {
            this.pkGrupo = pkGrupo;
            this.nombre = nombre;
        }

        public virtual int pkGrupo { get; set; }
        public virtual String nombre { get; set; }
    }
}
