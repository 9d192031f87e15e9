/*
 * Shapes that config.json is read into: the general settings, plus scale models that each list
 * their scales by display name and port. Caja puts every scale of every model into its scale
 * selector.
 */
using System.Collections.Generic;

namespace FuncGen
{
    /// <summary>
    /// Contenido de config.json.
    /// </summary>
    public class Json
    {
        public Config config { get; set; }
        public List<Basculas> listBasculas { get; set; }
    }

    public class Config
    {
        public string usuario { get; set; }
        public string direccion { get; set; }
        public string tipoConexion { get; set; }
        public bool tecladoEnPantalla { get; set; }
        public bool busquedaModoTouch { get; set; }
        public int numCaracteresImpresora { get; set; }
        public string etiqueta { get; set; }
        public string reg_nombre { get; set; }
        public string reg_email { get; set; }
        public string reg_telefono { get; set; }
        public string urlActivaciones { get; set; }
    }

    /// <summary>
    /// Un modelo de bascula con sus basculas.
    /// </summary>
    public class Basculas
    {
        public string Nombre { get; set; }
        public List<ItemBascula> listItem { get; set; }
    }

    public class ItemBascula
    {
        public string Nombre { get; set; }
        /// <summary>
        /// Port handed to the weighing monitor when this scale is the one selected in Caja.
        /// </summary>
        public int Puerto { get; set; }
    }
}
