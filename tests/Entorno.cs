using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelroRia;

namespace Tests
{
    /// <summary>
    /// Base de datos nueva desde db/schema.sql, config.json junto al ejecutable del corredor, y el
    /// inicio de sesion por el Login del programa.
    /// </summary>
    public static class Entorno
    {
        public static readonly string Raiz = buscarRaiz();
        public static readonly string Puerto = Environment.GetEnvironmentVariable("WELRORIA_DB_PORT") ?? "3306";
        public static readonly string Servidor = Puerto == "3306" ? "127.0.0.1" : "127.0.0.1;port=" + Puerto;

        static string buscarRaiz()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "WelroRia.sln"))) d = Path.GetDirectoryName(d.TrimEnd('/'));
            return d;
        }

        public static string mysql(string sql)
        {
            ProcessStartInfo pi = new ProcessStartInfo("mysql", "-uroot -h127.0.0.1 -P" + Puerto + " -N -B welroria")
            { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            Process p = Process.Start(pi);
            p.StandardInput.Write(sql);
            p.StandardInput.Close();
            string salida = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return salida;
        }

        /// <summary>Borra la base y la crea de nuevo; deja config.json como lo entrega el programa.</summary>
        public static void baseNueva()
        {
            ProcessStartInfo pi = new ProcessStartInfo("bash", "-c \"mysql -uroot -h127.0.0.1 -P" + Puerto
                + " -e 'DROP DATABASE IF EXISTS welroria' && mysql -uroot -h127.0.0.1 -P" + Puerto + " < '"
                + Path.Combine(Raiz, "WelroRia/db/schema.sql") + "'\"") { UseShellExecute = false };
            Process p = Process.Start(pi);
            p.WaitForExit();
            if (p.ExitCode != 0) throw new Exception("schema.sql no cargo");
            string config = File.ReadAllText(Path.Combine(Raiz, "WelroRia/config.json"))
                .Replace("\"direccion\": \"127.0.0.1\"", "\"direccion\": \"" + Servidor + "\"");
            File.WriteAllText(Path.Combine(Application.StartupPath, "config.json"), config);
            Principal.string_conector = Program.conector(Servidor);
        }

        public static T campo<T>(object o, string nombre)
        {
            return (T)o.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>Llama un metodo del objeto, publico o no.</summary>
        public static object llamar(object o, string metodo, params object[] args)
        {
            return o.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>Un timer ya iniciado que cierra cada MessageBox abierto; alCerrar corre por cada uno.</summary>
        public static Timer cerrarAvisos(Action alCerrar = null)
        {
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().Where(m => m.GetType().Name == "MessageBoxForm").ToList())
                {
                    alCerrar?.Invoke();
                    m.Close();
                }
            };
            t.Start();
            return t;
        }

        /// <summary>Escribe en el Login del programa y entra; devuelve si entro.</summary>
        public static bool entrar(string usuario, string pass)
        {
            using (Login login = new Login())
            {
                campo<TextBox>(login, "textBoxUsuario").Text = usuario;
                campo<TextBox>(login, "textBoxPass").Text = pass;
                campo<TextBox>(login, "textBoxServidor").Text = Servidor;
                if (!login.entrar()) return false;
            }
            Program.cargarParametros();
            Principal.NOTIFICACIONES_ACTIVO = false;
            return true;
        }

        /// <summary>Base nueva e inicio de sesion como admin.</summary>
        public static void comoAdmin()
        {
            baseNueva();
            if (!entrar("admin", "admin")) throw new Exception("admin no pudo entrar");
        }
    }
}
