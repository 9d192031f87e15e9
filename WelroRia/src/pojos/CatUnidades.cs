/*
 * Pairs a unit key with a name; unlike the other catalog pairs, the key here is a string.
 */
using System;

namespace WelroRia.pojos
{
    public class CatUnidades
    {
        public CatUnidades() { }
        public CatUnidades(String pkUnidad, String nombre)
        {
            this.pkUnidad = pkUnidad;
            this.nombre = nombre;
        }

        public virtual String pkUnidad { get; set; }
        public virtual String nombre { get; set; }
    }
}
