using FuncGen;

namespace WelroRia.modelos
{
    /// <summary>
    /// Model over departamentos whose key column is named departamento.
    /// </summary>
    class DepartamentosModelo : GenericoModelo
    {
        private ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);

        public DepartamentosModelo()
        {
            this.tabla = "departamentos";
            this.nombrePk = "departamento";
        }
    }
}
