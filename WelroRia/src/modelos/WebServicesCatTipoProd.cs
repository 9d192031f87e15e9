/*
 * Downloads the product classification catalogs from a REST service: divisions, the groups of a
 * division and the products of a group, each level taking its id from the level above. The base
 * URL is read on every call from the urlWS column of the first commerce parameters row. Each
 * method sends a GET. For any status other than 200 it shows a message box and returns null, for
 * an empty body it returns null, and otherwise it deserializes the JSON body into a list.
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
    class WebServicesCatTipoProd
    {
        ParametrosComercioModelo modelo = new ParametrosComercioModelo();

        public List<DivisionProducto> obtenerDivisionProducto()
        {
            List<DivisionProducto> catTipoProd = new List<DivisionProducto>();
            // Rows[0] needs at least one parameters row; on an empty table it throws.
            var client = new RestClient(modelo.listarTodos().Rows[0]["urlWS"].ToString());

            var request = new RestRequest("division-product/", Method.GET);
            request.RequestFormat = DataFormat.Json;

            IRestResponse response = client.Execute(request);

            // Covers every non-200 outcome, including status 0 when no response arrived; callers
            // only see null.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.ErrorMessage, "ERROR HTTP " + response.StatusCode);
                return null;
            }
            // This null comes with no message, so callers get null both for errors and for an
            // empty body.
            if (response.Content == "")
            {
                return null;
            }
            else
            {
                JsonDeserializer deserial = new JsonDeserializer();
                var json = response.Content;
                return deserial.Deserialize<List<DivisionProducto>>(response);
            }
        }


        public List<GrupoProducto> obtenerGrupoProducto(int idDivision)
        {
            List<GrupoProducto> catTipoProd = new List<GrupoProducto>();
            var client = new RestClient(modelo.listarTodos().Rows[0]["urlWS"].ToString());

            // The division id becomes the last path segment; for example, idDivision 4 requests
            // api/group-product/4.
            var request = new RestRequest("api/group-product/" + idDivision, Method.GET);
            request.RequestFormat = DataFormat.Json;

            IRestResponse response = client.Execute(request);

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
                return deserial.Deserialize<List<GrupoProducto>>(response);
            }
        }

        public List<CatProductos> obtenerCatProducto(int idGrupo)
        {
            List<CatProductos> catTipoProd = new List<CatProductos>();
            var client = new RestClient(modelo.listarTodos().Rows[0]["urlWS"].ToString());

            var request = new RestRequest("api/cat-producto/" + idGrupo, Method.GET);
            // Raises the timeout to 60000 ms for this request only.
            request.Timeout = 60000;
            request.RequestFormat = DataFormat.Json;

            IRestResponse response = client.Execute(request);

            // Status 0 means no HTTP response. This box is shown first, and since 0 is not OK, the
            // generic error box follows and null is returned.
            if (response.StatusCode == 0)
            {
                MessageBox.Show("Revise su conexión a Internet e intente nuevamente.", "ERROR HTTP" + response.StatusCode);
            }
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
                return deserial.Deserialize<List<CatProductos>>(response);
            }
        }
    }
}
