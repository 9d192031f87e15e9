/*
 * Talks to the activation web service about demo licences and checks whether a host name resolves.
 * Both licence calls read the registration data from config.json. Each posts the encrypted
 * hardware id together with the name, email and phone, and reads the reply as a flat dictionary of
 * strings. Which keys are read, and what the method returns, depends on the "result" and "error"
 * values in that reply. accesoInternet is a separate helper that only performs a DNS lookup.
 */
using FuncGen;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;

namespace WelroRia.modelos
{
    class ConsultasWeb
    {
        /// <summary>
        /// Returns 1 only when the service answers result "1". Every other outcome returns 0,
        /// including an invalid email, a network failure, a reply that cannot be parsed or a
        /// missing key. An error code of 4 also shows the server's comment first.
        /// </summary>
        public int disponibleDemo()
        {
            ConfigJsonModelo confj = new ConfigJsonModelo();
            Config conf=confj.getConfig();

            RegexUtilities util = new RegexUtilities();
            // An invalid email stops the method before any request is built or sent.
            if (!util.esEmailValido(conf.reg_email))
                return 0;

            try
            {
                Parametros_Modelo modelo = new Parametros_Modelo(Principal.string_conector);
                var client = new RestClient("http://" + conf.urlActivaciones);                
                var request = new RestRequest("registro/demo/disponible", Method.POST);
                request.RequestFormat = DataFormat.Json;

                request.AddJsonBody(new
                {
                    hardware = modelo.cifrarHardware(),
                    nombre = conf.reg_nombre,
                    email = conf.reg_email,
                    telefono = conf.reg_telefono,
                });
                JavaScriptSerializer js = new JavaScriptSerializer();

                Console.WriteLine("antes de peticion ws ");
                string content = client.Execute(request).Content;
                Console.WriteLine(content);
                // JavaScriptSerializer turns the body into string keys and values, so the
                // comparisons below are string checks and the error code must be converted before
                // it can be compared as a number.
                Dictionary<string, string> rest = js.Deserialize<Dictionary<string, string>>(content);

                if (rest["result"].Equals("1"))
                    return 1;
                else if (Convert.ToInt32(rest["error"]) == 4)
                    MessageBox.Show(rest["comentario"], "Comentario" + rest["error"]);
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// Requests a demo licence. Returns 1 when a confirmation email was sent (result "1").
        /// Returns 2 when the reply carries a licence that was saved and then passed
        /// comprobarRegistroSistema2 with 1 or 2. For any other error except 4, it returns the
        /// server's error code. Every other path returns 0, including exceptions, which are
        /// reported in a message box.
        /// </summary>
        public int registrarClave()
        {
            ConfigJsonModelo confj = new ConfigJsonModelo();
            Config conf = confj.getConfig();
            try
            {
                Parametros_Modelo modelo = new Parametros_Modelo(Principal.string_conector);
                var client = new RestClient("http://"+conf.urlActivaciones);                
                var request = new RestRequest("registro/demo", Method.POST);
                request.RequestFormat = DataFormat.Json;

                request.AddJsonBody(new
                {
                    hardware=modelo.cifrarHardware(),
                    nombre= conf.reg_nombre,
                    email=conf.reg_email,
                    telefono=conf.reg_telefono,
                });
                JavaScriptSerializer js = new JavaScriptSerializer();

                Console.WriteLine("antes de peticion ws ");
                string content=client.Execute(request).Content;
                Console.WriteLine(content);
                Dictionary<string, string> rest = js.Deserialize<Dictionary<string, string>>(content);

                if (rest["result"].Equals("1"))
                {
                    Console.WriteLine("licencia dev:  " + rest["licencia"]);
                    if (rest["result"].Equals("1"))
                    {
                        MessageBox.Show("Se ha enviado un correo a la dirección " + conf.reg_email + ", es necesario que confirme su solicitud haciendo click en el link enviado, una vez realizada la confirmación se activará la licencia de prueba por 30 días" , "Código 48");
                        return 1;
                    }
                    Console.WriteLine(rest["comentario"]);
                    
                }
                else if (rest["result"].Equals("2"))
                {
                    // When result is "2", the licence key is written locally and then verified. If
                    // the key is empty, the write changes no row, or verification returns anything
                    // other than 1 or 2, the method falls through and returns 0.
                    if (!String.IsNullOrEmpty(rest["licencia"]))
                    {
                        Parametros_Modelo pmodelo = new Parametros_Modelo(Principal.string_conector);
                        int upd = pmodelo.updateLicencia(rest["licencia"]);
                        if (upd > 0)
                        {
                            int result = pmodelo.comprobarRegistroSistema2();
                            if (result == 1 || result == 2)
                            {
                                MessageBox.Show("La licencia fue activada exitosamente, a partir de ahora tendrá 30 dias de prueba", "Atención");
                                return 2;
                            }
                        }
                    }
                }
                else if (rest["error"].Equals("4"))
                {
                    MessageBox.Show("Se ha enviado un correo a la dirección " + conf.reg_email + ", es necesario que confirme su solicitud haciendo click en el link enviado, una vez realizada la confirmación se activará la licencia de prueba por 30 días" , "Código 38");
                }
                else
                {
                    MessageBox.Show(rest["comentario"], rest["error"]);
                    // Convert.ToInt32 throws on a non-numeric code, and that exception also goes
                    // to the catch below.
                    return Convert.ToInt32(rest["error"]);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Error registrando licencia: " + ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Returns true when the host part of url resolves through DNS. It does not test whether
        /// the host can be reached. Any failure, including a null url, returns false.
        /// </summary>
        public bool accesoInternet(String url)
        {
            try
            {
                string urlPing;
                // Everything from the first slash onward is cut off, so "example.com/api/v1"
                // becomes "example.com". If the slash is at index 0 or there is none, the whole
                // string is used.
                int posicion = url.IndexOf("/");
                if (posicion > 0)
                {
                    int aux = url.Length - posicion;
                    urlPing = url.Remove(posicion, aux);
                }
                else
                {
                    urlPing = url;
                }
                IPHostEntry iphostEntry = Dns.GetHostEntry(urlPing);
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }
        
    }
}
