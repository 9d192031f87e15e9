/*
 * Runs a TCP listener on every local interface. Each incoming client gets its own thread, which
 * reads one line and answers with the login date. The constructor does not return while the server
 * runs, because it enters the accept loop on the calling thread. If accepting throws, it stops the
 * listener.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Net;

namespace WelroRia.modelos
{
    class ServidorTcpModelo
    {
        /// <summary>
        /// Static, so a second instance replaces the listener shared by all instances.
        /// </summary>
        public static TcpListener _server;
        private bool _isRunning;

        public ServidorTcpModelo(int port)
        {
            _server = new TcpListener(IPAddress.Any, port);
            _server.Start();

            _isRunning = true;

            try { 
                LoopClients();
            }
            catch (Exception)
            {
                _isRunning = false;
                _server.Stop();
            }
        }

        /// <summary>
        /// AcceptTcpClient blocks until a client connects. Nothing inside the loop sets _isRunning
        /// to false, so the loop ends only when an exception is thrown.
        /// </summary>
        public void LoopClients()
        {
            while (_isRunning)
            {
                TcpClient newClient = _server.AcceptTcpClient();

                Thread t = new Thread(new ParameterizedThreadStart(HandleClient));
                t.Start(newClient);
            }
        }

        public void HandleClient(object obj)
        {
            TcpClient client = (TcpClient)obj;
            StreamWriter sWriter = new StreamWriter(client.GetStream(), Encoding.ASCII);
            StreamReader sReader = new StreamReader(client.GetStream(), Encoding.ASCII);
            string sData = null;
            try
            {
                sData = sReader.ReadLine();
                Console.WriteLine("Client &gt; " + sData);

                // The date parts are not zero-padded, so month 3 and day 7 are sent as "-3-7", not
                // "-03-07".
                sWriter.WriteLine(Principal.FECHA_LOGUEO.Year+"-"+ Principal.FECHA_LOGUEO.Month + "-" + Principal.FECHA_LOGUEO.Day);
                sWriter.Flush();
            }
            catch (IOException)
            {
                // A client that drops the connection ends only its own exchange.
            }
                client.Close();
        }
    }
}
