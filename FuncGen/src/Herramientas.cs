/*
 * Small helpers: a check that a file exists, a loose test of email format, and a machine
 * identifier built from the network hardware.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace FuncGen
{
    public class Herramientas
    {
        public bool comprobarSiExisteArchivo(string ruta)
        {
            return File.Exists(ruta);
        }
    }

    public class RegexUtilities
    {
        public bool esEmailValido(string email)
        {
            if (String.IsNullOrEmpty(email))
                return false;
            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }

    /// <summary>
    /// Identificador del hardware de este equipo.
    /// </summary>
    public class FP
    {
        public static string getValue()
        {
            // Loopback interfaces and empty or all-zero addresses are skipped. Sorting makes the
            // choice independent of the order the interfaces are listed in, and with no address
            // left the upper-cased machine name is used.
            string mac = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetPhysicalAddress().ToString())
                .Where(m => m != "" && m != "000000000000")
                .OrderBy(m => m).FirstOrDefault();
            return mac ?? Environment.MachineName.ToUpper();
        }
    }
}
