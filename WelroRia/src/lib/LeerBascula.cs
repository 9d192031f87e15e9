using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Globalization;

namespace WelroRia.lib
{
  internal class LeerBascula
  {
    private int puerto;
    private TextBox textBoxPeso;
    private Thread hilo;
    public double pesoTara = 0;
    private int basculaid;
    private UdpClient listener;


    /// <summary>
    /// Runs on a background thread until an exception stops it, for example when the socket is
    /// closed. The socket is always closed on exit.
    /// </summary>
    private void leerBascula()
    {
      bool next = false;
      char[] separadores = {
         ','
       };

      IPEndPoint iep = new IPEndPoint(IPAddress.Any, puerto);
      {

        try
        {
          Console.WriteLine("Iniciando......");
          // The first packet is thrown away; it only marks the scale as live and switches the box
          // to read-only display.
          Byte[] box_data = listener.Receive(ref iep);
          // The TextBox is changed on the UI thread, which owns it.
          textBoxPeso.BeginInvoke((MethodInvoker)delegate
          {
            textBoxPeso.ReadOnly = true;
            textBoxPeso.BackColor = System.Drawing.Color.Black;
            textBoxPeso.ForeColor = System.Drawing.Color.Yellow;
          });
          while (!next)
          {
            box_data = listener.Receive(ref iep);
            String mensaje = Encoding.ASCII.GetString(box_data, 0, box_data.Length);
            if (valorAnterior != mensaje)
            {
              string[] recibidos = mensaje.Split(separadores);

              // A packet without a comma is taken as the raw weight. Otherwise it is "id,weight"
              // and only packets for this basculaid are shown.
              if (recibidos.Length == 1)
              {
                imprimirPeso(mensaje);
              }
              else
              {
                string peso = recibidos[1];
                // A packet whose id is not a number is skipped.
                int id;
                if (int.TryParse(recibidos[0], out id) && id == basculaid)
                {
                  imprimirPeso(peso.Replace(" ", ""));
                }
              }
            }
          }
        }
        catch (System.Exception e1)
        {
          Console.WriteLine(e1.ToString());
        }
        finally
        {
          listener.Close();
          Console.WriteLine("se detuvo lectura udp");
        }
      }
    }
    private string valorAnterior = "";
    private void imprimirPeso(String strPeso)
    {
      if (pesoTara > 0)
      {
        // Tare is only subtracted when it is positive, and the result is shown with three
        // decimals.
        // A weight that is not a number is skipped, and the box keeps the last one.
        double pesoBruto;
        if (double.TryParse(strPeso, NumberStyles.Float, CultureInfo.InvariantCulture, out pesoBruto))
          textBoxPeso.BeginInvoke((MethodInvoker)(() => textBoxPeso.Text = (pesoBruto - pesoTara).ToString("0.000", CultureInfo.InvariantCulture)));
      }
      else
      {
        textBoxPeso.BeginInvoke((MethodInvoker)(() => textBoxPeso.Text = strPeso));
      }


    }
    private delegate Boolean setPesoDelegado(String peso);

    /// <summary>
    /// The caller owns creating the UdpClient, but the reading thread closes it when it stops.
    /// </summary>
    public void iniciar(TextBox textBoxPeso, int basculaid, UdpClient udpClient)
    {
      listener = udpClient;
      this.basculaid = basculaid;
      this.textBoxPeso = textBoxPeso;
      // The box's handle is made here, on the UI thread, so the reading thread can hand it updates.
      IntPtr handle = textBoxPeso.Handle;
      hilo = new Thread(new ThreadStart(leerBascula));
      hilo.Start();
    }
  }
}
