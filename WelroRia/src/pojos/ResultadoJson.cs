/*
 * Holds the service reply read by ParametrosComercioModelo. The empty constructor lets
 * JsonDeserializer fill the properties, and the three-value one builds local error results.
 */
using System;

namespace WelroRia.pojos
{
    public class ResultadoJson
    {
        public ResultadoJson() { }
        public ResultadoJson(int resultado, String descripcion, int numeroError)
        {
            this.resultado = resultado;
            this.descripcion = descripcion;
            this.numeroError = numeroError;
        }

        public virtual int resultado { get; set; }
        public virtual String descripcion { get; set; }
        public virtual int numeroError { get; set; }
    }
}
