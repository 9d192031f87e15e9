/*
 * Client for a remote XML service that takes purchases keyed by a phone number or by a reference
 * and amount. Apart from verificarParametros, which gets its URL and credentials as arguments,
 * every call reads the base url, device code, password, distributor id and serial number from the
 * first recharge parameters row. Each method installs ValidateServerCertificate as the
 * process-wide ServicePointManager callback before connecting, and parses XML with XmlResolver
 * null so no external resources load. procesarFront and confirmarTransaccion use negative codes
 * for local failures: -1 no connection, timeout or processing; -2 bad status; -3 unreadable XML;
 * -4 neither phone nor reference.
 */
using System;
using RestSharp;
using System.Windows.Forms;
using System.Xml;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using WelroRia.pojos;
using System.Data;

namespace WelroRia.modelos
{
    class WebServicesRecargas
    {
        ParametrosRecargasModelo modelo = new ParametrosRecargasModelo();

        //Regresa verdadero si el numero fue identificado correctamente y en los registros del servidor
        public Boolean verificarParametros(string codigoDispositivo, String password, String numeroSerie, String idDistribuidor, string url)
        {
            // The callback is set for the whole process, so it also governs every other HTTPS
            // connection made afterwards.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            CredentialCache cc = new CredentialCache();
            RestClient client;
            try
            {
                // A URL the RestClient cannot parse throws here; the message box and false stop
                // the method before any request is sent.
                client = new RestClient(url + "/sistema/service/identifyMe.do");
            }
            catch (Exception e)
            {
                MessageBox.Show("La url no es correcta\n" + e.Message, "Error 8541265");
                return false;
            }
            var request = new RestRequest(Method.POST);

            // The four credentials go as form fields of the POST.
            request.AddParameter("codigoDispositivo", codigoDispositivo);
            request.AddParameter("password", password);
            request.AddParameter("numeroSerie", numeroSerie);
            request.AddParameter("idDistribuidor", idDistribuidor);
            request.RequestFormat = DataFormat.Xml;

            IRestResponse response = client.Execute(request);

            // Status 0 means no HTTP response was received at all.
            if (response.StatusCode == 0)
            {
                MessageBox.Show("No se pudo conectar parametros con servidor.");
                return false;
            }
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.Content, "ERROR HTTP " + response.StatusCode);
                return false;
            }

            String xml = response.Content;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            
            // Shows the TEXTO of each MENSAJE inside the first RESPONSE element.
            foreach (XmlElement noLogin in ((XmlElement)(document.GetElementsByTagName("RESPONSE")[0])).GetElementsByTagName("MENSAJE"))
            {
                MessageBox.Show(noLogin.GetElementsByTagName("TEXTO")[0].InnerText);
            }
            // Returns true only when the document holds no MENSAJE element, so any server message
            // counts as a failed identification.
            return document.GetElementsByTagName("MENSAJE").Count == 0;
        }

        public byte [] getImagen(int idServicio, int tipoImagen)
        {
            DataTable tabla = modelo.listarTodos();
            String funcion = "";
            // tipoImagen 1 asks the servicios folder for a png; any other value asks the
            // referencias folder for a jpg. For example, idServicio 12 with tipo 2 requests
            // referencias/12.jpg.
            if(tipoImagen==1)
            {
                funcion = "/sistema/images/gestopago/servicios/" + idServicio + ".png";
            }else
            {
                funcion = "/sistema/images/gestopago/referencias/" + idServicio + ".jpg";
            }
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            CredentialCache cc = new CredentialCache();

            var client = new RestClient(tabla.Rows[0]["url"]+funcion);

            var request = new RestRequest(Method.GET);

            IRestResponse response = client.Execute(request);

            // Fails silently: callers get null for any non-200 status, including no connection.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                return null;
            }
            return response.RawBytes;
        }

        /// <summary>
        /// The credentials travel as query string parameters of a GET. Returns the first RESPONSE
        /// node anywhere in the reply, or null after a message box when the server cannot be
        /// reached or answers with another status.
        /// </summary>
        public XmlNode getSaldo()
        {
            DataTable tabla = modelo.listarTodos();
            String funcion = tabla.Rows[0]["url"] + "/sistema/service/getSaldo.do";
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            CredentialCache cc = new CredentialCache();

            var client = new RestClient(funcion);

            var request = new RestRequest(Method.GET);

            request.AddParameter("codigoDispositivo", tabla.Rows[0]["codigo_dispositivo"]);
            request.AddParameter("password", tabla.Rows[0]["password"]);
            request.AddParameter("idDistribuidor", tabla.Rows[0]["id_distribuidor"]);
            request.AddParameter("numeroSerie", tabla.Rows[0]["numero_serie"]);
            request.RequestFormat = DataFormat.Xml;

            IRestResponse response = client.Execute(request);

            if (response.StatusCode == 0)
            {
                MessageBox.Show("No se pudo conectar con servidor.", "Error al consultar Saldo");
                return null;
            }
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.Content, "Error al consultar Saldo");
                return null;
            }

            string xml = response.Content;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);

            return document.DocumentElement.SelectSingleNode("//RESPONSE");
        }

        /// <summary>
        /// Accepts a server certificate only when the TLS check reported no policy errors.
        /// </summary>
        private Boolean ValidateServerCertificate(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Sends the same credentials as getSaldo but by POST, and returns the whole parsed
        /// document, leaving the reading of the product list to the caller.
        /// </summary>
        public XmlDocument listarProductos()
        {
            DataTable tabla = modelo.listarTodos();
            String funcion = tabla.Rows[0]["url"]+"/sistema/service/getListaProducto.do";
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            CredentialCache cc = new CredentialCache();

            RestClient client;
            try
            {
                client = new RestClient(funcion);
            }
            catch (Exception)
            {
                // Shown when the stored url cannot be parsed by RestClient.
                MessageBox.Show("La dirección de las recargas no es válido, es necesario corregir", "Atención");
                return null;
            }
            var request = new RestRequest(Method.POST);

            request.AddParameter("codigoDispositivo", tabla.Rows[0]["codigo_dispositivo"]);
            request.AddParameter("password", tabla.Rows[0]["password"]);
            request.AddParameter("idDistribuidor", tabla.Rows[0]["id_distribuidor"]);
            request.AddParameter("numeroSerie", tabla.Rows[0]["numero_serie"]);
            request.RequestFormat = DataFormat.Xml;

            IRestResponse response = client.Execute(request);

            if (response.StatusCode == 0)
            {
                MessageBox.Show("No se pudo conectar con servidor.");
                return null;
            }
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.Content, "ERROR HTTP " + response.StatusCode);
                return null;
            }

            string xml = response.Content;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);
            return document;
        }

        /// <summary>
        /// Queries the server about a transaction, sending the same parameters as procesarFront to
        /// confirmaTransaccion.do.
        /// </summary>
        public ResultRecargaPojo confirmarTransaccion(String telefono, int idServicio, int idProducto, String referencia, double montoPago)
        {
            DataTable tabla = modelo.listarTodos();
            String funcion = tabla.Rows[0]["url"] + "/sistema/service/confirmaTransaccion.do";
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            CredentialCache cc = new CredentialCache();
            RestClient client = new RestClient(funcion);

            var request = new RestRequest(Method.POST);
            // Waits up to 60000 ms for the answer.
            request.Timeout = 60000;

            // The branch id and local time are always sent as empty strings.
            string sucursal = "";
            string hora = "";
            request.AddParameter("codigoDispositivo", tabla.Rows[0]["codigo_dispositivo"]);
            request.AddParameter("password", tabla.Rows[0]["password"]);
            request.AddParameter("idDistribuidor", tabla.Rows[0]["id_distribuidor"]);
            request.AddParameter("numeroSerie", tabla.Rows[0]["numero_serie"]);
            request.AddParameter("idSucursal",sucursal);
            request.AddParameter("horaLocal", hora);
            request.AddParameter("idServicio", idServicio);
            request.AddParameter("idProducto", idProducto);
            // A phone number takes precedence: referencia and montoPago are sent only when the
            // phone is empty or null. With neither, the method returns code -4 without contacting
            // the server.
            if (telefono != "" && telefono!=null)
            {
                request.AddParameter("telefono", telefono);
            }else if(referencia != "" && referencia!=null)
            {
                request.AddParameter("referencia", referencia);
                request.AddParameter("montoPago",montoPago);
            }else
            {
                return new ResultRecargaPojo(true, "Los parametros para consumir el servicio de abono no son los correctors.", -4);
            }
            request.RequestFormat = DataFormat.Xml;

            IRestResponse response = client.Execute(request);
            // No HTTP response gives code -1 with a hint to check the connection.
            if (response.StatusCode == 0)
            {
                return new ResultRecargaPojo(true, "Revise su conexión a Internet e intente nuevamente.", -1);
            }
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.Content, "ERROR HTTP " + response.StatusCode);
                return new ResultRecargaPojo(true, "El servidor respondió de forma incorrecta.", -2);
            }
            string xml = response.Content;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // A body that is not well-formed XML gives code -3 instead of an exception.
            try
            {
                document.LoadXml(xml);
            }
            catch (Exception)
            {
                return new ResultRecargaPojo(true, "Error al leer el XML", -3);
            }
            XmlNode nodoResponse = document.DocumentElement.SelectSingleNode("//RESPONSE");

            // CODIGO must be numeric; otherwise Convert.ToInt32 throws a FormatException.
            int codigo = Convert.ToInt32(nodoResponse.SelectSingleNode("MENSAJE/CODIGO").InnerText);
            // Only code 6 builds the result with false as its first argument plus the
            // NUM_AUTORIZACION text. Every other code yields true, the server's TEXTO and the
            // code, with empty ids and 0.
            if (codigo == 6)//TRANSACCION INCOMPLETA, PUEDE SER TIMEOUT
            {
                return new ResultRecargaPojo(false, nodoResponse.SelectSingleNode("MENSAJE/TEXTO").InnerText, codigo,"", nodoResponse.SelectSingleNode("NUM_AUTORIZACION").InnerText,0);
            }
            else
            {
                return new ResultRecargaPojo(true, nodoResponse.SelectSingleNode("MENSAJE/TEXTO").InnerText,codigo, "", "", 0);
            }
        }

        //Hace el intento de compra se llama cuando se llama en primera instancia
        public ResultRecargaPojo procesarFront(String telefono, int idServicio, int idProducto, String referencia,double montoPago)
        {
            DataTable tabla = modelo.listarTodos();
            String funcion = tabla.Rows[0]["url"] + "/sistema/service/abonar.do";
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            CredentialCache cc = new CredentialCache();
            RestClient client = new RestClient(funcion);

            var request = new RestRequest(Method.POST);
            request.Timeout = 60000;

            string sucursal = "";
            string hora = "";
            request.AddParameter("codigoDispositivo", tabla.Rows[0]["codigo_dispositivo"]);
            request.AddParameter("password", tabla.Rows[0]["password"]);
            request.AddParameter("idDistribuidor", tabla.Rows[0]["id_distribuidor"]);
            request.AddParameter("numeroSerie", tabla.Rows[0]["numero_serie"]);
            request.AddParameter("idSucursal", sucursal);
            request.AddParameter("horaLocal", hora);
            request.AddParameter("idServicio", idServicio);
            request.AddParameter("idProducto", idProducto);
            // Uses the same precedence as confirmarTransaccion: a phone number first, otherwise a
            // reference with amount, otherwise -4 with no request.
            if (telefono != "" && telefono != null)
            {
                request.AddParameter("telefono", telefono);
            }
            else if (referencia != "" && referencia != null)
            {
                request.AddParameter("referencia", referencia);
                request.AddParameter("montoPago", montoPago);
            }
            else
            {
                return new ResultRecargaPojo(true, "Los parametros para consumir el servicio de abono no son los correctors.", -4);
            }
            request.RequestFormat = DataFormat.Xml;

            IRestResponse response = client.Execute(request);

            // This check runs before the status-0 test, so a timeout returns -1 with an empty
            // message instead of the connection hint.
            if (response.ResponseStatus == ResponseStatus.TimedOut)
            {
                return new ResultRecargaPojo(true, "", -1);
            }
            if (response.StatusCode == 0)
            {
                return new ResultRecargaPojo(true, "Revise su conexión a Internet e intente nuevamente.", -1);
            }
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                MessageBox.Show(response.StatusDescription + "\n" + response.Content, "ERROR HTTP " + response.StatusCode);
                return new ResultRecargaPojo(true, "El servidor respondió de forma incorrecta.", -2);
            }
            string xml = response.Content;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            try
            {
                document.LoadXml(xml);
            }
            catch (Exception)
            {
                return new ResultRecargaPojo(true, "Error al leer el XML", -3);
            }
            XmlNode nodoResponse = document.DocumentElement.SelectSingleNode("//RESPONSE");

            int codigo = Convert.ToInt32(nodoResponse.SelectSingleNode("MENSAJE/CODIGO").InnerText);
            // Code 1 fills the result with ID_TX, NUM_AUTORIZACION and COMISION, the commission
            // parsed by Convert.ToDecimal.
            if (codigo == 1)//COMPRA EXITOSA
            {
                return new ResultRecargaPojo(false, nodoResponse.SelectSingleNode("MENSAJE/TEXTO").InnerText, codigo, nodoResponse.SelectSingleNode("ID_TX").InnerText, nodoResponse.SelectSingleNode("NUM_AUTORIZACION").InnerText, Convert.ToDecimal(nodoResponse.SelectSingleNode("COMISION").InnerText));
            }
            else if (codigo == 3)//PROCESANDO
            {
                // Code 3 gives the same -1 with empty text as a timeout, so the caller cannot tell
                // the two apart from the result.
                return new ResultRecargaPojo(true, "", -1);
            }
            else
            {
                // Any other code passes the server's text and code through, with empty ids and
                // commission 0.
                return new ResultRecargaPojo(true, nodoResponse.SelectSingleNode("MENSAJE/TEXTO").InnerText, codigo, "", "", 0);
            }
        }
    }
}
