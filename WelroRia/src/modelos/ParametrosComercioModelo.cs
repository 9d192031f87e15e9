/*
 * Checks the store's credentials against a remote web service. validarDatosUsuario reads the first
 * parametros_comercio row for the base URL, the basic-auth user and password, and the store and
 * branch numbers. It then sends a GET to api/test/validar-acceso with those numbers in the path
 * and returns the ResultadoJson the service sends back.
 */
using System;
using System.Data;
using System.Net;
using System.Windows.Forms;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;
using WelroRia.pojos;

namespace WelroRia.modelos
{
    class ParametrosComercioModelo : GenericoModelo
    {
        public ParametrosComercioModelo()
        {
            this.tabla = "parametros_comercio";
            this.nombrePk = "PK_comercio";
        }

        public ResultadoJson validarDatosUsuario()
        {
            DataTable dtParametros = this.listarTodos();
            // Without a stored row no request is made, and the returned object carries resultado 0
            // and a fixed error number.
            if (dtParametros.Rows.Count > 0)
            {
                ResultadoJson resultado = new ResultadoJson();
                try
                {
                    RestClient cliente = new RestClient(dtParametros.Rows[0]["urlWS"].ToString());
                    cliente.Authenticator = new HttpBasicAuthenticator(
                            dtParametros.Rows[0]["usuario"].ToString(), dtParametros.Rows[0]["password"].ToString());

                    RestRequest peticion = new RestRequest("api/test/validar-acceso/{comercioid}/{noSucursal}", Method.GET);
                    peticion.AddUrlSegment("comercioid", dtParametros.Rows[0]["no_comercio"].ToString());
                    peticion.AddUrlSegment("noSucursal", dtParametros.Rows[0]["no_sucursal"].ToString());
                    peticion.RequestFormat = DataFormat.Json;

                    IRestResponse respuesta = cliente.Execute(peticion);

                    // Any status other than 200 shows a blocking message box and returns null, as
                    // does an empty body, so callers must handle null.
                    if (respuesta.StatusCode != HttpStatusCode.OK)
                    {
                        MessageBox.Show(respuesta.StatusDescription + "\n" + respuesta.ErrorMessage, "ERROR HTTP " + respuesta.StatusCode);
                        return null;
                    }
                    if (respuesta.Content == "")
                    {
                        return null;
                    }

                    JsonDeserializer deserializer = new JsonDeserializer();
                    resultado = deserializer.Deserialize<ResultadoJson>(respuesta);
                    return resultado;
                }
                catch (Exception ex)
                {
                    // Any exception thrown while building, sending or reading the request becomes
                    // resultado 0, with the exception text and number 400.
                    return new ResultadoJson(0, ex.Message, 400);
                }
            }
            else
            {
                return new ResultadoJson(0, "no hay parametros guardados en la base de datos", 548752);
            }
        }
    }
}
