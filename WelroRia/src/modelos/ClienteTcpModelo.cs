/*
 * Opens a TCP connection to the given host and port, sends one fixed ASCII line, and keeps the
 * single reply line in textoRecibido. The whole exchange happens inside the constructor, and the
 * client is closed in a finally block so the socket is released even if the exchange throws.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms; 

namespace WelroRia.modelos
{
    class ClienteTcpModelo
    {
        private TcpClient _client;
        private StreamReader _sReader;
        private StreamWriter _sWriter;
        private bool _isConnected;        
        public string textoRecibido = "";

        public ClienteTcpModelo(String ipAddress, int portNum)
        {
            _client = new TcpClient();
            _client.Connect(ipAddress, portNum);
            try
            {
                HandleCommunication();
            }
            finally
            {
                _client.Close();
            }
        }

        public void HandleCommunication()
        {
            // Reader and writer share the one network stream, so the write below and the read
            // after it travel over the same connection.
            _sReader = new StreamReader(_client.GetStream(), Encoding.ASCII);
            _sWriter = new StreamWriter(_client.GetStream(), Encoding.ASCII);

            

            _isConnected = true;

            _sWriter.WriteLine("yujhdh");
            // Flush pushes the line out before the blocking ReadLine; without it the peer would
            // not see the request and both sides would wait.
            _sWriter.Flush();

            // ReadLine blocks until the peer sends a newline or closes the stream.
            textoRecibido = _sReader.ReadLine();

            Console.WriteLine(textoRecibido);
        }

    }

    
}
