/*
 * Carries a result with an error flag, text and code. The longer constructor also fills the
 * transaction id, authorization number and commission, which the short one leaves null, null and
 * 0. error and comision are plain fields; the rest are properties.
 */
namespace WelroRia.pojos
{
    public class ResultRecargaPojo
    {
        public bool error;
        public string texto { get; set; }
        public int codigo { get; set; }
        public string idTx { get; set; }
        public string noAutorizacion { get; set; }
        public decimal comision;

        public ResultRecargaPojo(bool error, string texto, int codigo)
        {
            this.error = error;
            this.texto = texto;
            this.codigo = codigo;
        }

        public ResultRecargaPojo(bool error, string texto, int codigo, string idTx, string noAutorizacion, decimal comision)
        {
            this.error = error;
            this.texto = texto;
            this.codigo = codigo;
            this.idTx = idTx;
            this.noAutorizacion = noAutorizacion;
            this.comision = comision;
        }
    }
}
