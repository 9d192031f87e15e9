/*
 * Reads and updates the parametros settings table through ConsultasSQL, covering ticket header and
 * footer text, the discount-on-ticket flag, the module list and an AES-encrypted license record.
 * The license checks decrypt a string whose first ten characters are an expiry date, the eleventh
 * a type flag and the rest a machine identifier, then compare that identifier with FP.getValue().
 * cifrarHardware produces the encrypted hex form of that identifier, and updateLicencia stores a
 * hex license into registro for the checks to read. Values travel as name/value string pairs,
 * never spliced into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace FuncGen
{
    public class Parametros_Modelo
    {
        /// <summary>
        /// Created once in the constructor and shared by every query method.
        /// </summary>
        private ConsultasSQL sql;
        
        public Parametros_Modelo(string string_conector)
        {
            sql = new ConsultasSQL(string_conector);
        }

        public int actualizarTicket(string e1, string e2, string e3, string e4, string e5, String p1, String p2, String p3)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@e1", e1 });
            parametros.Add(new string[] { "@e2", e2 });
            parametros.Add(new string[] { "@e3", e3 });
            parametros.Add(new string[] { "@e4", e4 });
            parametros.Add(new string[] { "@e5", e5 });
            parametros.Add(new string[] { "@p1", p1 });
            parametros.Add(new string[] { "@p2", p2 });
            parametros.Add(new string[] { "@p3", p3 });

            return sql.alterar2(@"
                UPDATE parametros 
                SET encabezado_linea1=@e1,encabezado_linea2=@e2,encabezado_linea3=@e3,
                    encabezado_linea4=@e4,encabezado_linea5=@e5,pie_linea1=@p1,pie_linea2=@p2,pie_linea3=@p3
                ", parametros);
        }

        
        /// <summary>
        /// The query takes no values, so the parameter list stays empty.
        /// </summary>
        public DataTable Parametros()
        {
            List<string[]> parametros = new List<string[]>();
            return sql.consulta2(@"
                SELECT venta_sin_existencia,descuento_en_ticket FROM parametros
                ", parametros);
        }


        public int actualizarImprimirDescuento(int valor)
        {
            List<string[]> parametros = new List<string[]>();
            // The int is sent as text, so 1 becomes "1".
            parametros.Add(new string[] { "@valor",""+valor });
            return sql.alterar2("UPDATE parametros SET descuento_en_ticket=@valor",parametros);
        }

        public DataTable modulosSistema()
        {
            List<string[]> parametros = new List<string[]>();
            return sql.consulta2("SELECT moduloid,titulo,descripcion FROM modulos_sistema ORDER BY moduloid",parametros);
        }

        
        /// <summary>
        /// MySQL encrypts the machine value and HEX turns the binary result into printable text;
        /// Rows[0] is read directly, since the SELECT without FROM yields one row.
        /// </summary>
        public string cifrarHardware()
        {
            List<string[]> parametros = new List<string[]>();
            string dato = FP.getValue();
            parametros.Add(new string[] { "@dato",dato});

            DataTable tabla = sql.consulta2("select HEX(AES_ENCRYPT(@dato,'CLAVE_AES_PLACEHOLDER')) as clave", parametros);
            return tabla.Rows[0]["clave"].ToString();
        }

        public int updateLicencia(String licencia)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@registro", licencia });
            
            // UNHEX turns the hex text back into binary before storing, reversing the HEX applied
            // in cifrarHardware.
            int i =  sql.alterar2("UPDATE parametros SET registro=UNHEX(@registro)", parametros);
            
            return i;
        }

        public int comprobarRegistroSistema2()
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@mac",FP.getValue() });
            // User variables chain left to right: @cadena holds the decrypted text or '' when
            // decryption gives NULL, @dias takes its first ten characters as a date, character 11
            // equal to 1 marks tipoLicencia, and characters 12 onward must equal @mac for esIgual
            // to be 1.
            System.Data.DataTable t = sql.consulta2(@"SELECT
	                @cadena:=IFNULL(AES_DECRYPT(registro,'CLAVE_AES_PLACEHOLDER'),'') as cadena,
	                @dias:=IF(@cadena='','',SUBSTRING(@cadena,1,10)) AS fechaVigencia,
                    IF(SUBSTRING(@cadena,11,1)=1,1,0) AS tipoLicencia,
	                IF(SUBSTRING(@cadena,12)=@mac,1,0) as esIgual,
	                IFNULL(DATEDIFF(@dias,CURDATE()),'') AS dias
                FROM parametros",parametros);

            if (t.Rows.Count > 0)
            {
                // A missing row or a mismatched identifier falls through to 0.
                if (Convert.ToInt32(t.Rows[0]["esIgual"]) == 1)
                {
                    Int32 dias = Convert.ToInt32(t.Rows[0]["dias"]);
                    // Type flag 1 yields 2 and any other flag yields 1, so a decrypted string with
                    // "1" at position 11 and the matching identifier returns 2.
                    if(Convert.ToInt32(t.Rows[0]["tipoLicencia"])==1)
                    {
                        return 2; //trial
                    }
                    return 1; //plena
                }
            }
            //la licencia no existe o es invalida
            return 0;
        }


        public Boolean comprobarLicencia(String lic)
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@mac", FP.getValue() });
            parametros.Add(new string[] { "@lic", lic });
            System.Data.DataTable t = sql.consulta2(@"SELECT
	                @cadena:=IFNULL(AES_DECRYPT(UNHEX(@lic),'CLAVE_AES_PLACEHOLDER'),'') as cadena,
	                @dias:=IF(@cadena='','',SUBSTRING(@cadena,1,10)) AS fechaVigencia,
                    IF(SUBSTRING(@cadena,11,1)=1,1,0) AS tipoLicencia,
	                IF(SUBSTRING(@cadena,12)=@mac,1,0) as esIgual,
	                IFNULL(DATEDIFF(@dias,CURDATE()),'') AS dias
                FROM parametros", parametros);

            if (t.Rows.Count > 0)
            {
                if (Convert.ToInt32(t.Rows[0]["esIgual"]) == 1)
                {
                    Int32 dias = Convert.ToInt32(t.Rows[0]["dias"]); //dias restantes
                    return true;
                }
                return false; //licencia invalida
            }
            else
                return false; //licencia invalida
        }

        /// <summary>
        /// DATEDIFF(expiry, today) is positive before expiry, 0 on the expiry day and negative
        /// afterwards; -10000 marks a missing row or identifier mismatch.
        /// </summary>
        public int comprobarDiasRestantes()
        {
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@mac", FP.getValue() });
            System.Data.DataTable t = sql.consulta2(@"SELECT
	                @cadena:=IFNULL(AES_DECRYPT(registro,'CLAVE_AES_PLACEHOLDER'),'') as cadena,
	                @dias:=IF(@cadena='','',SUBSTRING(@cadena,1,10)) AS fechaVigencia,
                    IF(SUBSTRING(@cadena,11,1)=1,1,0) AS tipoLicencia,
	                IF(SUBSTRING(@cadena,12)=@mac,1,0) as esIgual,
	                IFNULL(DATEDIFF(@dias,CURDATE()),'') AS dias
                FROM parametros", parametros);
            if (t.Rows.Count > 0)
            {
                if (Convert.ToInt32(t.Rows[0]["esIgual"])==1)
                {
                    Int32 dias = Convert.ToInt32(t.Rows[0]["dias"]);
                    return dias;
                }
            }
            return -10000;
        }

        /// <summary>
        /// obsoleto, usar comprobarRegistroSistema2
        /// </summary>
        public Boolean comprobarRegistroSistema()
        {
            List<string[]> parametros = new List<string[]>();
            // Older layout: the identifier is stored encrypted in id_producto and compared with
            // registro from character 11 onward, and no machine value is passed in.
            System.Data.DataTable t = sql.consulta2(@"SELECT
	                @id:=IFNULL(AES_DECRYPT(id_producto,'CLAVE_AES_PLACEHOLDER'),'') AS mac,
	                @vigencia:=IFNULL(AES_DECRYPT(registro,'CLAVE_AES_PLACEHOLDER'),''),
	                @dias:=IF(@vigencia='','',SUBSTRING(@vigencia,1,10)) AS fechaVigencia,
	                IFNULL(DATEDIFF(@dias,CURDATE()),'') AS dias,
	                IF(@id is NULL,0, IF(@id=SUBSTRING(@vigencia,11),1,0) ) AS id_valido
                FROM parametros",parametros);
            // Rows[0] is read without a count check, so parametros must hold a row.
            if (Convert.ToInt32(t.Rows[0]["id_valido"]) == 0) //error
            {
                MessageBox.Show("El sistema no se encuentra registrado. \nAhora nuestra paquetes incluyen rentas\n mensuales a un precio muy bajo.","Atención");
                return false;
            }
            else
            {
                Int32 dias = Convert.ToInt32(t.Rows[0]["dias"]);
                // Ten days of grace after expiry: dias -3 shows a tolerance of 7 days and returns
                // true, dias -11 returns false, dias 5 warns of 5 days left, and 20 or more shows
                // nothing.
                if (dias < -10)
                {
                    MessageBox.Show("La vigencia del producto se ha agotado. \nAhora nuestra paquetes incluyen rentas\n mensuales a un precio muy bajo.","Atención");
                    return false;
                }
                else
                {
                    if (dias < 0)
                    {
                        MessageBox.Show("La vigencia del producto se ha agotado. \nTolerancia máxima de uso: " + (dias + 10) + " dias", "Atención");
                    }
                    else if (dias < 20)
                    {
                        MessageBox.Show("La vigencia del producto está por agotarse. \nDias restantes de uso: " + (dias) + "", "Atención");
                    }
                    return true;
                }
            }
        }

        /// <summary>
        /// Each Ethernet interface that is up overwrites the previous value, so the last one found
        /// wins; the address comes as hex digits with no separators, or "" when none qualifies.
        /// </summary>
        public String direccionMac()
        {
            String macAddress = "";
            foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet && nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                {
                    macAddress = nic.GetPhysicalAddress().ToString();
                }
            }
            return macAddress;
        }
        

    }
}
