/*
 * Reads and rewrites the application's config.json, which sits next to the executable and holds a
 * Config section and a list of Basculas. The constructor loads the file once into jsonObject, and
 * getConfig and getModelos read from that copy. Each update method instead reads the file again,
 * changes only its own fields, and writes the whole document back. Those writes do not refresh
 * jsonObject, so an instance keeps the values it had when it was built.
 */
using FuncGen;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace WelroRia.modelos
{
    class ConfigJsonModelo
    {
        public Json jsonObject;
        string direccion = Application.StartupPath + "\\config.json";
        /// <summary>
        /// If config.json is missing, jsonObject stays null and later calls to getConfig or
        /// getModelos throw a NullReferenceException.
        /// </summary>
        public ConfigJsonModelo()
        {
            Herramientas h = new Herramientas();
            string direccionArchivo = Application.StartupPath + "\\config.json";
            if (h.comprobarSiExisteArchivo(direccionArchivo))
            {
                string json = File.ReadAllText(direccionArchivo);
                jsonObject = JsonConvert.DeserializeObject<Json>(json);
            }
        }

        /// <summary>
        /// Replaces the whole scale list rather than merging it. Does nothing if the file is
        /// missing.
        /// </summary>
        public void updateBasculas(List<Basculas> basculas)
        {
            Herramientas h = new Herramientas();
            string direccionArchivo = Application.StartupPath + "\\config.json";
            if (h.comprobarSiExisteArchivo(direccionArchivo))
            {
                string json = File.ReadAllText(direccionArchivo);
                Json jsonOb = JsonConvert.DeserializeObject<Json>(json);

                jsonOb.listBasculas= basculas;

                // SerializeObject with no formatting argument writes the JSON on one line, so any
                // indentation in the file is lost on the first update.
                string output = JsonConvert.SerializeObject(jsonOb);
                File.WriteAllText(direccionArchivo, output);
            }
        }

        /// <summary>
        /// Changes only the user, server address and connection type in the config section; every
        /// other field keeps the value read from disk.
        /// </summary>
        public void updateDatosLogueo(string usuario, string servidor, string tipoConexion)
        {
            Herramientas h = new Herramientas();
            if (h.comprobarSiExisteArchivo(direccion))
            {
                string json = File.ReadAllText(direccion);
                Json jsonOb = JsonConvert.DeserializeObject<Json>(json);

                jsonOb.config.usuario = usuario;
                jsonOb.config.direccion = servidor;
                jsonOb.config.tipoConexion=tipoConexion;

                string output = JsonConvert.SerializeObject(jsonOb);
                File.WriteAllText(direccion, output);
            }
        }

        /// <summary>
        /// Uses the same read, change one field, write back steps as the other update methods. If
        /// the file is missing, nothing is saved.
        /// </summary>
        public void updateEtiqueta(string etiqueta)
        {
            Herramientas h = new Herramientas();
            if (h.comprobarSiExisteArchivo(direccion))
            {
                string json = File.ReadAllText(direccion);
                Json jsonOb = JsonConvert.DeserializeObject<Json>(json);

                jsonOb.config.etiqueta= etiqueta;
                
                string output = JsonConvert.SerializeObject(jsonOb);
                File.WriteAllText(direccion, output);
            }
        }

        /// <summary>
        /// Stores the registration name, email and phone. ConsultasWeb reads these three values for
        /// its demo requests.
        /// </summary>
        public void updateDatosReg(string reg_nombre, string reg_email, string reg_tel)
        {
            Herramientas h = new Herramientas();
            if (h.comprobarSiExisteArchivo(direccion))
            {
                string json = File.ReadAllText(direccion);
                Json jsonOb = JsonConvert.DeserializeObject<Json>(json);

                jsonOb.config.reg_email = reg_email;
                jsonOb.config.reg_nombre = reg_nombre;
                jsonOb.config.reg_telefono=reg_tel;

                string output = JsonConvert.SerializeObject(jsonOb);
                File.WriteAllText(direccion, output);
            }
        }

        /// <summary>
        /// Unlike the other update methods, this one does not check that the file exists. It
        /// overwrites or creates config.json with the given object.
        /// </summary>
        public void update(Json obj)
        {
            string output = JsonConvert.SerializeObject(obj);
            File.WriteAllText(direccion, output);
        } 

        /// <summary>
        /// Returns the section loaded by the constructor, not the current contents of the file.
        /// </summary>
        public Config getConfig()
        {
            return this.jsonObject.config;
        } 

        public List<Basculas> getModelos()
        {
            return this.jsonObject.listBasculas;
        }
    }
    

}
