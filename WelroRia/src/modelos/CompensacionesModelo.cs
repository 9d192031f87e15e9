/*
 * Records stock corrections. Each method changes a product's existencia in productos and logs the
 * change in compensaciones, both inside one begin…commit batch sent through alterar2. The logged
 * cantidad is always the positive amount: direction goes in se_agrego (1 added, 0 removed) and the
 * kind in tipo_movimientoid (2 for the two adjustment methods, 4 for quitarCantidadMerma). The
 * usuario column comes from Principal.usuario at call time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FuncGen;

namespace WelroRia.modelos
{
    class CompensacionesModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public CompensacionesModelo()
        {
            this.tabla = "compensaciones";
            this.nombrePk = "compensacionid";
        }

        public int agregarCantidadAjuste(string codigo, double cantidad, string comentario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            parametros.Add(new string[] { "@comentario", comentario });
            // Invariant formatting keeps the decimal point as '.', so 1.5 reaches SQL as 1.5 under
            // any regional setting.
            parametros.Add(new string[] { "@cantidad", cantidad.ToString(CultureInfo.InvariantCulture) });
            parametros.Add(new string[] { "@usuario", Convert.ToString(Principal.usuario) });
            // Adds cantidad to existencia before the log row is written, and returns whatever
            // alterar2 reports for the whole batch.
            return this.sql.alterar2("begin;UPDATE productos SET existencia=existencia+@cantidad WHERE productoid=@codigo;" +
                "INSERT INTO compensaciones (tipo_movimientoid,productoid,se_agrego,cantidad,fecha,comentario,usuario) " +
                "VALUES (2,@codigo,1,@cantidad,now(),@comentario,@usuario);commit;", parametros);
        }

        public int quitarCantidadAjuste(string codigo, double cantidad, string comentario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            parametros.Add(new string[] { "@comentario", comentario });
            parametros.Add(new string[] { "@cantidad", cantidad.ToString(CultureInfo.InvariantCulture) });
            parametros.Add(new string[] { "@usuario", Convert.ToString(Principal.usuario) });
            // Runs the same batch as agregarCantidadAjuste, but subtracts and logs se_agrego=0.
            return this.sql.alterar2("begin;UPDATE productos SET existencia=existencia-@cantidad WHERE productoid=@codigo;" +
                "INSERT INTO compensaciones (tipo_movimientoid,productoid,se_agrego,cantidad,fecha,comentario,usuario) " +
                "VALUES (2,@codigo,0,@cantidad,now(),@comentario,@usuario);commit;", parametros);
        }

        public int quitarCantidadMerma(string codigo, double cantidad, string comentario)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@codigo", codigo });
            parametros.Add(new string[] { "@comentario", comentario });
            parametros.Add(new string[] { "@cantidad", cantidad.ToString(CultureInfo.InvariantCulture) });
            parametros.Add(new string[] { "@usuario", Convert.ToString(Principal.usuario) });
            // Also subtracts, but logs movement type 4 instead of 2, so these rows can be told
            // apart from plain removals.
            return this.sql.alterar2("begin;UPDATE productos SET existencia=existencia-@cantidad WHERE productoid=@codigo;" +
                "INSERT INTO compensaciones (tipo_movimientoid,productoid,se_agrego,cantidad,fecha,comentario,usuario) " +
                "VALUES (4,@codigo,0,@cantidad,now(),@comentario,@usuario);commit;", parametros);
        }
    }
}
