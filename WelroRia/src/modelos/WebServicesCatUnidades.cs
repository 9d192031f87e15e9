/*
 * Downloads the unit catalog from cat-unidades/ on the service whose base URL is urlWS in the
 * first commerce parameters row. A non-200 status shows a message box and returns null, an empty
 * body returns null, and any other body is deserialized from JSON into the list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FuncGen;
using RestSharp;
using WelroRia.pojos;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;

namespace WelroRia.modelos
{
    class WebServicesCatUnidades
    {
        ParametrosComercioModelo modelo = new ParametrosComercioModelo();

        public List<CatUnidades> obtenerCatUnidades()
        {
            List<CatUnidades> catTipoProd = new List<CatUnidades>();
            var client = new RestClient(modelo.listarTodos().Rows[0]["urlWS"].ToString());

            var request = new RestRequest("cat-unidades/", Method.GET);
            request.RequestFormat = DataFormat.Json;

            IRestResponse response = client.Execute(request);
           

            // Status 0, when no response was received, also lands here.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.ErrorMessage, "ERROR HTTP " + response.StatusCode);
                return null;
            }
            if (response.Content == "")
            {
                return null;
            }
            else
            {
                JsonDeserializer deserial = new JsonDeserializer();
                var json = response.Content;
                return deserial.Deserialize<List<CatUnidades>>(response);
            }
        }
    }
}
