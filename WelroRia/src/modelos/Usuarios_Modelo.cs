/*
 * Reads and writes user accounts and their permissions through one shared ConsultasSQL instance.
 * Values are passed as name/value parameter pairs, except in actualizarPermisos, which runs the
 * statement text it is given. Passwords are stored and compared as the database's MD5 of the given
 * value. An estatus of 0 marks an active user, as the login check and the ACTIVO label both show.
 */
using System.Collections.Generic;
using FuncGen;
using System.Data;

namespace WelroRia.modelos
{
    class Usuarios_Modelo
    {
        /// <summary>
        /// Every method uses this field. comprobarPermiso replaces it with a new instance, which
        /// later calls on this object then use.
        /// </summary>
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public DataTable consultarDatosUsuario(string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            return sql.consulta2("SELECT usuario,nombre,impresora_ticket,fecha_alta,estatus FROM usuarios WHERE usuario=@usuario", parametros);
        }

        /// <summary>
        /// Counts active rows (estatus 0) matching the user and MD5(pass). A result of 0 means a
        /// wrong user, a wrong password or a blocked account.
        /// </summary>
        public int comprobarLogueo(string usuario, string pass)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@pass", pass });
            return sql.consulta_int2("SELECT COUNT(usuario) FROM usuarios WHERE usuario=@usuario and pass=MD5(@pass) and estatus=0", parametros);
        }

        public DataTable usuarios()
        {
            List<string[]> parametros = new List<string[]>();
            // estatus becomes ACTIVO for 0 and BLOQUEADO for any other value;
            // consultarDatosUsuario returns the raw number instead.
            return sql.consulta2("SELECT usuario,nombre,impresora_ticket,fecha_alta,if(estatus=0,'ACTIVO','BLOQUEADO') as estatus FROM usuarios ORDER BY usuario", parametros);
        }

        public int actualizarUsuario(string usuario, string nombre, string impresoraTicket, int estatus)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@nombre", nombre });
            parametros.Add(new string[] { "@impresoraTicket", impresoraTicket });
            parametros.Add(new string[] { "@estatus", estatus.ToString() });
            return sql.alterar2(@"
                UPDATE usuarios SET nombre=@nombre,impresora_ticket=@impresoraTicket,estatus=@estatus WHERE usuario=@usuario
                ", parametros);
        }

        public int borrarUsuario(string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            return sql.alterar2("DELETE FROM usuarios WHERE usuario=@usuario", parametros);
        }

        /// <summary>
        /// Stores the password as MD5 and sets fecha_alta to the current date. ultima_notifi_leida
        /// is set to the highest notificaciones id, or 0 when that table is empty.
        /// </summary>
        public int guardar(string usuario, string pass, string nombre, string impresoraTicket, int estatus)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@pass", pass });
            parametros.Add(new string[] { "@nombre", nombre });
            parametros.Add(new string[] { "@impresoraTicket", impresoraTicket });
            parametros.Add(new string[] { "@estatus", estatus.ToString() });
            return sql.alterar2(@"
                INSERT INTO usuarios (usuario,pass,nombre,impresora_ticket,fecha_alta,estatus,ultima_notifi_leida)
                VALUES (@usuario,MD5(@pass),@nombre,@impresoraTicket,CURDATE(),@estatus,(SELECT IFNULL(MAX(id),0) FROM notificaciones))
                ", parametros);
        }

        public int cambiarPass(string usuario, string pass)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@pass", pass });
            return sql.alterar2(@"
                UPDATE usuarios SET pass=md5(@pass) WHERE usuario=@usuario
                ", parametros);
        }

        /// <summary>
        /// The LEFT JOIN lists every permission, with valor set to the text 'true' when the user
        /// has a matching row and 'false' otherwise.
        /// </summary>
        public DataTable permisos(string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            return sql.consulta2(@"
                SELECT p.permisoid,p.descripcion,p.tipo,if(up.usuario is null,'false','true') as valor
                FROM permisos p
                LEFT JOIN usuarios_permisos up ON p.permisoid=up.permisoid and up.usuario=@usuario;
                ", parametros);
        }

        /// <summary>
        /// Runs the caller's whole statement unchanged, with no parameters.
        /// </summary>
        public int actualizarPermisos(string consulta)
        {
            return sql.alterar(consulta);
        }

        public bool comprobarPermiso(int tipoPermiso, string usuario)
        {
            // The user named admin passes every check without a query.
            if (usuario == "admin")
            {
                return true;
            }
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@tipoPermiso", tipoPermiso.ToString() });
            sql = new ConsultasSQL(Principal.string_conector);
            // Only a count of exactly 1 grants the permission, so duplicate rows for the same user
            // and permission also return false.
            if (sql.consulta_int2("SELECT COUNT(permisoid) FROM usuarios_permisos WHERE usuario=@usuario and permisoid=@tipoPermiso", parametros) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same listing as permisos, limited to permissions whose moduloid equals modulo.
        /// </summary>
        public DataTable permisosPorModulo(int modulo, string usuario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@usuario", usuario });
            parametros.Add(new string[] { "@modulo", modulo.ToString() });
            return sql.consulta2(@"
                SELECT p.permisoid,p.descripcion,if(up.usuario is null,'false','true') as valor
                FROM permisos p
                LEFT JOIN usuarios_permisos up ON p.permisoid=up.permisoid AND up.usuario=@usuario
                WHERE p.moduloid=@modulo;", parametros);
        }
    }
}
