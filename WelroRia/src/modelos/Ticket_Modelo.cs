/*
 * Builds and prints the shop's receipts: sale tickets, abono receipts listing each ticket's
 * amount, abono and balance, account statements, cash-closing reports and a test page. Each
 * formatted printout gets its data from other model classes or from its arguments and builds one
 * string line by line. It checks Principal.NUM_CARACTERES_IMPRESORA to choose a 32-column layout,
 * built with the Impresora2 helpers, or a 40-column layout, built with helpers inherited from
 * Impresora. Header and footer lines are stored in the ticket table by tipo, saved through
 * guardarTextoTicket, and loaded into the four private fields by llenarEncabezadoPie before
 * printing. Every printout ends with imprimir followed by cortaTicket, and sale and abono tickets
 * call abreCajon first.
 */
using System;
using System.Collections.Generic;
using FuncGen;
using System.Data;
using System.Globalization;

namespace WelroRia.modelos
{
    /// <summary>
    /// Inherits the printer target and the print, cut, drawer and 40-column layout helpers from
    /// Impresora; the Impresora2 field supplies the 32-column counterparts.
    /// </summary>
    class Ticket_Modelo : Impresora
    {
        /// <summary>
        /// Header text from rows of tipo 1, one line per stored row, each ending in a newline; it
        /// stays empty until llenarEncabezadoPie runs.
        /// </summary>
        private string encabezado;
        /// <summary>
        /// Footer appended to cash sale tickets, from rows of tipo 2.
        /// </summary>
        private string pieVentaContado;
        /// <summary>
        /// Footer appended to abono receipts, from rows of tipo 3.
        /// </summary>
        private string pieAbono;
        /// <summary>
        /// Footer appended to credit sale tickets, from rows of tipo 4.
        /// </summary>
        private string pieVentaCredito;
        /// <summary>
        /// Every branch where NUM_CARACTERES_IMPRESORA == 32 formats through this object instead of
        /// the inherited methods.
        /// </summary>
        private WelroRia.lib.Impresora2 impresora2 = new WelroRia.lib.Impresora2();
        public Ticket_Modelo()
        {
            // The target printer is copied when the object is created, so a later change to
            // Principal.IMPRESORA_TICKET only reaches new instances.
            this.impresora = Principal.IMPRESORA_TICKET;
        }

        /// <summary>
        /// Builds the 40-column quantity line. The quantity uses the configured decimal format and
        /// is right-aligned in 9 characters. Price and total use two decimals and invariant
        /// culture, so the separator is always a dot, and are right-aligned in 15 and 16
        /// characters. For example, precio 12.5 and total 25 become "12.50" padded to 15 and
        /// "25.00" padded to 16. PadLeft never truncates, so a value wider than its field pushes
        /// the line past 40 characters.
        /// </summary>
        public string imprimirCantidadArticulo(double cant, double precio, double total)
        {
            string textoImprimir = "";
            textoImprimir += cant.ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture).PadLeft(9, ' ');
            textoImprimir += precio.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(15, ' ');
            textoImprimir += total.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(16, ' ');
            return textoImprimir + "\n";
        }

        /// <summary>
        /// Rebuilds the four header and footer fields from the ticket table. Each field is cleared
        /// first, so calling this before every print shows the latest stored text and does not
        /// append to the previous run. Rows come in ticketid order and each one is appended with a
        /// newline. A row whose tipo is not 1 to 4 is ignored.
        /// </summary>
        public void llenarEncabezadoPie()
        {
            DataTable dttextoTicket = consultarTextoTicket();
            this.encabezado = "";
            this.pieVentaContado = "";
            this.pieAbono = "";
            this.pieVentaCredito = "";
            foreach (DataRow linea in dttextoTicket.Rows)
            {
                if (Convert.ToInt32(linea["tipo"]) == 1)
                {
                    this.encabezado += linea["linea"] + "\n";
                }
                else if (Convert.ToInt32(linea["tipo"]) == 2)
                {
                    this.pieVentaContado += linea["linea"] + "\n";
                }
                else if (Convert.ToInt32(linea["tipo"]) == 3)
                {
                    this.pieAbono += linea["linea"] + "\n";
                }
                else if (Convert.ToInt32(linea["tipo"]) == 4)
                {
                    this.pieVentaCredito += linea["linea"] + "\n";
                }
            }
        }

        /// <summary>
        /// Prints the receipt for abono noAbono: header, reference and date, client line, one
        /// detail line per ticket the abono covers, totals, and the abono footer. reimpresion only
        /// adds the reprint notice. Header and totals are read from dtAbono.Rows[0], so the abono
        /// must exist.
        /// </summary>
        public void imprimirAbono(int noAbono, bool reimpresion)
        {
            // Reloads the header and footers so text saved with guardarTextoTicket appears on this
            // receipt.
            this.llenarEncabezadoPie();
            AbonosModelo absModel = new AbonosModelo();
            DataTable dtAbono = absModel.abono(noAbono);
            DataTable dt = absModel.abonoDetalle(noAbono);
            string textoImprimir = "";
            double saldoTotal = 0;

            // abreCajon runs before any text is built or printed, so it has already run if a later
            // step throws.
            this.abreCajon();

            textoImprimir += encabezado;
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "Ref:" + noAbono + "\n";
                textoImprimir += dtAbono.Rows[0]["fecha"].ToString() + "\n";
                // The client text is padded with 28 spaces and cut to 31 characters, which gives a
                // fixed-width line for 32 columns. For example, "Cliente:15 ABC" (14 characters)
                // becomes those 14 characters followed by 17 spaces. A longer name is cut at
                // character 31.
                textoImprimir += ("Cliente:" + dtAbono.Rows[0]["clienteid"].ToString() + " " + dtAbono.Rows[0]["cliente"].ToString() + "                            ").Substring(0, 31) + "\n";
                textoImprimir += "--------------------------------\n";
                textoImprimir += "TICKET  IMPORTE  ABONO    SALDO \n";
                textoImprimir += "--------------------------------\n";
            }
            else
            {
                // In 40 columns the reference is padded to 21 characters, so the date starts at
                // column 22 of the same line.
                textoImprimir += ("Ref:" + noAbono).PadRight(21, ' ') + dtAbono.Rows[0]["fecha"] + "\n";
                textoImprimir += ("Cliente:" + dtAbono.Rows[0]["clienteid"].ToString() + " " + dtAbono.Rows[0]["cliente"].ToString() + "                            ").Substring(0, 39) + "\n";
                textoImprimir += "----------------------------------------\n";
                textoImprimir += "TICKET    IMPORTE      ABONO      SALDO \n";
                textoImprimir += "----------------------------------------\n";
            }
            foreach (DataRow row in dt.Rows)
            {
                saldoTotal += Convert.ToDouble(row["saldo"]);
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    // Each detail row must supply ventaid, totalVenta, totalAbono and saldo, which
                    // the width-specific helper lays out under the TICKET/IMPORTE/ABONO/SALDO
                    // heading.
                    textoImprimir += impresora2.imprimirDetalleAbono32(Convert.ToInt32(row["ventaid"]), Convert.ToDouble(row["totalVenta"]), Convert.ToDouble(row["totalAbono"]), Convert.ToDouble(row["saldo"]));
                }
                else
                {
                    textoImprimir += this.imprimirDetalleAbono(Convert.ToInt32(row["ventaid"]), Convert.ToDouble(row["totalVenta"]), Convert.ToDouble(row["totalAbono"]), Convert.ToDouble(row["saldo"]));
                }
            }
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "--------------------------------\n";
                // Total, efectivo and cambio are printed in the string form the query returns;
                // they are not reformatted here.
                textoImprimir += impresora2.TextoExtremos32("TOTAL ABONO:", dtAbono.Rows[0]["total"].ToString());
                textoImprimir += impresora2.TextoExtremos32("Su Pago:", dtAbono.Rows[0]["efectivo"].ToString());
                textoImprimir += impresora2.TextoExtremos32("Su Cambio:", dtAbono.Rows[0]["cambio"].ToString());
                if (reimpresion)
                {
                    textoImprimir += "     -- TICKET REIMPRESO --     \n";
                }
            }
            else
            {
                textoImprimir += "----------------------------------------\n";
                textoImprimir += this.TextoExtremos("TOTAL ABONO:", dtAbono.Rows[0]["total"].ToString());
                textoImprimir += this.TextoExtremos("Su Pago:", dtAbono.Rows[0]["efectivo"].ToString());
                textoImprimir += this.TextoExtremos("Su Cambio:", dtAbono.Rows[0]["cambio"].ToString());
                if (reimpresion)
                {
                    textoImprimir += "         -- TICKET REIMPRESO --         \n";
                }
            }
            // The abono footer goes after the reprint notice. The text is then sent and the paper
            // cut, in that order.
            textoImprimir += pieAbono;
            this.imprimir(textoImprimir);
            this.cortaTicket();
        }
        /// <summary>
        /// Prints one fixed sample line and cuts the paper. It does not call abreCajon, and the
        /// printed text contains no header or footer.
        /// </summary>
        public void impresionDePrueba()
        {
            this.llenarEncabezadoPie();
            string textoImprimir = "ESTO ES UNA PAGINA DE PRUEBA DE LA IMPRESORA, ¡¡FELICIDADES!!, YA PUEDE COMENZAR A IMPRIMIR SUS TICKETS";
            this.imprimir(textoImprimir);
            this.cortaTicket();
        }

        /// <summary>
        /// Prints a client account statement from values the caller has already formatted. Dates
        /// and balances are strings printed as given, and dtMovimientos must have Fecha, Detalle
        /// and Importe columns. Nothing is summed here, so Saldo Final is whatever the caller
        /// passes. No footer is appended.
        /// </summary>
        public void estadoCuenta(string noCliente, string cliente, string fechaInicial, string fechaFinal, string saldoInicial, string saldoFinal, DataTable dtMovimientos)
        {
            this.llenarEncabezadoPie();
            string textoImprimir = "";
            textoImprimir += encabezado;
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "      **ESTADO DE CUENTA**      \n";
                // Uses the same fixed-width cut as the abono client line: padded with 28 spaces,
                // then cut to 31 characters.
                textoImprimir += ("cliente:" + noCliente + " " + cliente + "                            ").Substring(0, 31) + "\n";
                textoImprimir += "del " + fechaInicial + " al " + fechaFinal + "\n";
                textoImprimir += "--------------------------------\n";
                textoImprimir += this.impresora2.textoDerecha32("Saldo Inicial: " + saldoInicial);
                textoImprimir += " Fecha      Detalle     Importe \n";
            }
            else
            {
                textoImprimir += "          **ESTADO DE CUENTA**          \n";
                textoImprimir += ("cliente: " + noCliente + " - " + cliente + "                            ").Substring(0, 39) + "\n";
                textoImprimir += "del " + fechaInicial + " al " + fechaFinal + "\n";
                textoImprimir += "----------------------------------------\n";
                textoImprimir += this.textoDerecha("Saldo Inicial: " + saldoInicial);
                textoImprimir += " Fecha         Detalle          Importe \n";
            }
            for (int i = 0; i < dtMovimientos.Rows.Count; i++)
            {
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    // In 32 columns each movement takes two lines. The first holds the date,
                    // right-aligned in 11 characters, and the full detail; the second holds the
                    // amount through textoDerecha32.
                    textoImprimir += dtMovimientos.Rows[i]["Fecha"].ToString().PadLeft(11, ' ') + " " + dtMovimientos.Rows[i]["Detalle"].ToString() + "\n";
                    textoImprimir += this.impresora2.textoDerecha32(dtMovimientos.Rows[i]["Importe"].ToString());
                }
                else
                {
                    // In 40 columns each movement is one line of 11 + 1 + 17 + 11 = 40 characters:
                    // date right-aligned, detail left-aligned, amount right-aligned. A detail
                    // longer than 17 characters is not cut and pushes the amount to the right.
                    textoImprimir += dtMovimientos.Rows[i]["Fecha"].ToString().PadLeft(11, ' ') + " " + dtMovimientos.Rows[i]["Detalle"].ToString().PadRight(17, ' ') + dtMovimientos.Rows[i]["Importe"].ToString().PadLeft(11, ' ') + "\n";
                }
            }
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += this.impresora2.textoDerecha32("Saldo Final: " + saldoFinal);
            }
            else
            {
                textoImprimir += this.textoDerecha("Saldo Final: " + saldoFinal);
            }
            this.imprimir(textoImprimir);
            this.cortaTicket();
        }
        /// <summary>
        /// Prints sale noVenta: header, ticket number and date, optional client line, and item
        /// lines with service and weight details. Then come the total, the included taxes, either
        /// the credit debt block or the cash payment block, and optionally the invoicing data. Line
        /// totals are recomputed from cantidad and precio, while the sale total, cambio and tax
        /// amounts come from the database. dtVenta must contain at least one row.
        /// </summary>
        public void imprimirVenta(int noVenta, bool reimpresion)
        {
            this.llenarEncabezadoPie();
            Ventas_Modelo ventasModel = new Ventas_Modelo();
            VentasProductoImpuestoModelo ventasImpuestoModel = new VentasProductoImpuestoModelo();
            DataTable dtVenta = ventasModel.consultarVenta(noVenta);
            DataTable dt = ventasModel.consultarVentaDetalle(noVenta);
            string textoImprimir = "";

            // As in imprimirAbono, abreCajon runs before any text is built.
            this.abreCajon();

            textoImprimir += this.encabezado;
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "Ticket:" + noVenta + "\n";
                textoImprimir += dtVenta.Rows[0]["fecha"].ToString() + "\n";
            }
            else
            {
                textoImprimir += ("Ticket:" + noVenta).PadRight(21, ' ') + dtVenta.Rows[0]["fecha"] + "\n";
            }
            // The client line is printed only when noCliente is not empty.
            if (dtVenta.Rows[0]["noCliente"].ToString() != "")
            {
                // The cut length is NUM_CARACTERES_IMPRESORA - 1, so 31 or 39 characters, one
                // short of the printer width.
                textoImprimir += ("Cliente:" + dtVenta.Rows[0]["noCliente"].ToString() + " " + dtVenta.Rows[0]["cliente"].ToString() + "                            ").Substring(0, Principal.NUM_CARACTERES_IMPRESORA - 1) + "\n";
            }
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "--------------------------------\n";
                textoImprimir += " CANTID     P.UNIT      IMPORTE \n";
                textoImprimir += "--------------------------------\n";
            }
            else
            {
                textoImprimir += "----------------------------------------\n";
                textoImprimir += "  CANTID         P.UNIT          IMPORTE\n";
                textoImprimir += "----------------------------------------\n";
            }
            double totalDescu = 0;

            foreach (DataRow row in dt.Rows)
            {
                string descri = row["descripcion"].ToString();
                string uni = row["tipo_unidad"].ToString();
                // A non-empty nombre_producto marks a service row. Its description becomes
                // nombre_producto(servicio) instead of descripcion, and the service lines further
                // down are printed.
                if (row["nombre_producto"].ToString() != "")
                {
                    descri = row["nombre_producto"] + "(" + row["servicio"] + ")";
                }
                //imprimiendo las dos lineas de la descripcion
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    textoImprimir += impresora2.imprimirDescripcionArticulo32(descri);
                }
                else
                {
                    textoImprimir += this.imprimirDescripcionArticulo(descri);
                }
                // The unit type goes on its own line through the same description helper.
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    textoImprimir += impresora2.imprimirDescripcionArticulo32(uni);
                }
                else
                {
                    textoImprimir += this.imprimirDescripcionArticulo(uni);
                }
                double cantidad = Convert.ToDouble(row["cantidad"]);
                double precio = Convert.ToDouble(row["precio"]);
                // The line total is recomputed here and not read from the row. For example,
                // cantidad 3 and precio 12.50 give 37.50.
                double total = cantidad * precio;
                //imprimiendo cantidad,precio y total
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    textoImprimir += impresora2.imprimirCantidadArticulo32(cantidad, precio, total);
                }
                else
                {
                    textoImprimir += imprimirCantidadArticulo(cantidad, precio, total);
                }
                //preparando datos para un posible servicio
                if (row["nombre_producto"].ToString() != "")
                {
                    // Every service row shows its authorization number and transaction id.
                    textoImprimir += "  No Aut:" + row["num_autorizacion"] + "\n";
                    textoImprimir += "  Id TX: " + row["id_tx"] + "\n";
                    if (row["referencia"].ToString() != "")
                    {
                        textoImprimir += "  Ref:   " + row["referencia"] + "\n";
                        textoImprimir += "  Monto: $" + row["monto"] + "\n";
                        // With a reference, the commission is the line total minus the paid
                        // amount: total 105.00 and monto 100 print Comis: $5.00. Monto itself is
                        // printed unformatted.
                        double comis = total - Convert.ToDouble(row["monto"]);
                        textoImprimir += "  Comis: $" + comis.ToString("0.00", CultureInfo.InvariantCulture) + "\n";
                    }
                    else
                    {
                        // Without a reference, the telephone column is printed instead.
                        textoImprimir += "  # Tel: " + row["telefono"] + "\n";
                    }
                }
                //impriendo detalles de peso para producto
                double pz;
                pz = Convert.ToDouble(row["pz"]);
                // A pz of zero skips the whole weight block, which also means the tara division
                // below never divides by zero.
                if (pz != 0)
                {
                    double taraPorUnidad;
                    double peso_tara;
                    peso_tara = Convert.ToDouble(row["peso_tara"]);
                    // With tara, cantidad is the net weight, and the gross line rebuilds it as
                    // cantidad + peso_tara. For example, 2.5 plus 0.3 prints 2.8 in the configured
                    // decimal format.
                    if (peso_tara != 0)
                    {
                        if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                        {
                            textoImprimir += "  BRUTO......... =";
                        }
                        else
                        {
                            textoImprimir += "  BRUTO................. =";
                        }
                        textoImprimir += (cantidad + peso_tara).ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture).PadLeft(9, ' ') + "\n";
                        // The total tara is spread over pz: peso_tara 0.30 and pz 3 print TARA
                        // 0.10kg X 3, then -0.30, above a net of cantidad.
                        taraPorUnidad = peso_tara / pz;
                        if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                        {
                            // In 32 columns the tara subtraction needs its own line. In 40 columns
                            // it fits after the unit label on the same line.
                            textoImprimir += "  TARA" + taraPorUnidad.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(6, ' ') + "kg X" + pz.ToString("0", CultureInfo.InvariantCulture).PadLeft(4, ' ') + row["tipo_unidad"].ToString().PadRight(5, ' ') + "\n";
                            textoImprimir += "                 =" + ("-" + peso_tara.ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture)).PadLeft(9, ' ') + "\n";
                            textoImprimir += "                  _________\n";
                            textoImprimir += "  PESO NETO..... =" + cantidad.ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture).PadLeft(9, ' ') + "\n";
                        }
                        else
                        {
                            textoImprimir += "  TARA" + taraPorUnidad.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(6, ' ') + "kg X" + pz.ToString("0", CultureInfo.InvariantCulture).PadLeft(4, ' ') + row["tipo_unidad"].ToString().PadRight(5, ' ') + "=" + ("-" + peso_tara.ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture)).PadLeft(9, ' ') + "\n";
                            textoImprimir += "                         __________\n";
                            textoImprimir += "  PESO NETO............. =" + cantidad.ToString(Principal.FORMATO_STRING_DECIMALES, CultureInfo.InvariantCulture).PadLeft(9, ' ') + "\n";
                        }
                        textoImprimir += "\n";
                    }
                    //en caso de q no tenga tara, imprimiendo total de piezas si es q las hay, separado 1 linea de otro articulo
                    else
                    {
                        // Without tara only the piece total is printed, with the unit name padded
                        // with dots, followed by a blank line before the next item.
                        if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                        {
                            textoImprimir += "  TOTAL " + row["tipo_unidad"].ToString().PadRight(11, '.') + " = " + pz + "\n" + "\n";
                        }
                        else
                        {
                            textoImprimir += "  TOTAL " + row["tipo_unidad"].ToString().PadRight(16, '.') + " = " + pz + "\n" + "\n";
                        }
                    }
                }
                double descuento = Convert.ToDouble(row["descuento"]);

                // Savings accumulate only when IMPRIMIR_DESCUENTO is on and descuento is positive,
                // as descuento times cantidad: 1.50 off on 4 units adds 6.00. With the flag off,
                // totalDescu stays 0 and the AHORRO line never prints.
                if (Principal.IMPRIMIR_DESCUENTO && descuento > 0)
                {
                    totalDescu += (descuento * cantidad);
                }
            }
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "--------------------------------\n";
                textoImprimir += impresora2.TextoExtremos32("TOTAL VENTA:", dtVenta.Rows[0]["total"].ToString());
            }
            else
            {
                textoImprimir += "----------------------------------------\n";
                textoImprimir += this.TextoExtremos("TOTAL VENTA:", dtVenta.Rows[0]["total"].ToString());
            }
            //imprimiendo impuestos incluidos en la venta
            DataTable dtimp = ventasImpuestoModel.getImpuestosPorVenta(noVenta);
            // Each tax row from getImpuestosPorVenta prints as "<descripcion> Incl" with its
            // total. The blank line follows even when the sale has no tax rows.
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                foreach (DataRow dr in dtimp.Rows)
                {
                    textoImprimir += impresora2.TextoExtremos32(dr["descripcion"] + " Incl", dr["total"].ToString());
                }
                textoImprimir += "\n";
            }
            else
            {
                foreach (DataRow dr in dtimp.Rows)
                {
                    textoImprimir += this.TextoExtremos(dr["descripcion"] + " Incl", dr["total"].ToString());
                }
                textoImprimir += "\n";
            }

            //viendo si es venta a contado o credito
            if (Convert.ToInt32(dtVenta.Rows[0]["credito"]) == 1)
            {
                // A credito value of 1 selects the credit layout: the whole sale total is shown as
                // ADEUDO and the credit footer is used. Any other value goes to the cash branch.
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    textoImprimir += impresora2.TextoExtremos32("ADEUDO:", dtVenta.Rows[0]["total"].ToString());
                    if (reimpresion)
                    {
                        textoImprimir += "     -- TICKET REIMPRESO --     \n";
                    }
                }
                else
                {
                    textoImprimir += this.TextoExtremos("ADEUDO:", dtVenta.Rows[0]["total"].ToString());
                    if (reimpresion)
                    {
                        textoImprimir += "         -- TICKET REIMPRESO --         \n";
                    }
                }
                textoImprimir += this.pieVentaCredito;
            }
            else
            {
                // The amount tendered is rebuilt from the sale row as total + cambio: total 87.50
                // with cambio 12.50 prints Su Pago 100.00.
                double pago = Convert.ToDouble(dtVenta.Rows[0]["total"]) + Convert.ToDouble(dtVenta.Rows[0]["cambio"]);
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    textoImprimir += impresora2.TextoExtremos32("Su Pago:", pago.ToString("0.00", CultureInfo.InvariantCulture));
                    textoImprimir += impresora2.TextoExtremos32("Su Cambio:", dtVenta.Rows[0]["cambio"].ToString());
                    // AHORRO appears only on cash tickets, and only when some discount was
                    // accumulated above.
                    if (totalDescu > 0)
                    {
                        textoImprimir += impresora2.TextoExtremos32("Usted AHORRO:", totalDescu.ToString("0.00", CultureInfo.InvariantCulture));
                    }
                    if (reimpresion)
                    {
                        textoImprimir += "     -- TICKET REIMPRESO --     \n";
                    }
                }
                else
                {
                    textoImprimir += this.TextoExtremos("Su Pago:", pago.ToString("0.00", CultureInfo.InvariantCulture));
                    textoImprimir += this.TextoExtremos("Su Cambio:", dtVenta.Rows[0]["cambio"].ToString());
                    if (totalDescu > 0)
                    {
                        textoImprimir += this.TextoExtremos("Usted AHORRO:", totalDescu.ToString("0.00", CultureInfo.InvariantCulture));
                    }
                    if (reimpresion)
                    {
                        textoImprimir += "         -- TICKET REIMPRESO --         \n";
                    }
                }
                // The cash footer follows the reprint notice, just as the credit footer does in
                // the other branch.
                textoImprimir += this.pieVentaContado;
            }
            //imprimir los datos de facturacion
            if (Principal.FACTURACION && Principal.FACTURACION_IMPRIMIR_PARAMETROS_TICKET)
            {
                // The invoicing block needs both FACTURACION and
                // FACTURACION_IMPRIMIR_PARAMETROS_TICKET. It reads only the first row of
                // listarTodos, which must not be empty, and prints urlWS, no_comercio and
                // no_sucursal unformatted.
                ParametrosComercioModelo pcModel = new ParametrosComercioModelo();
                DataRow dr = pcModel.listarTodos().Rows[0];
                textoImprimir += "\n";
                if (Principal.NUM_CARACTERES_IMPRESORA == 32)
                {
                    textoImprimir += "------DATOS DE FACTURACION------\n";
                    textoImprimir += "Ingrese a la sig. direccion:    \n";
                    textoImprimir += dr["urlWS"] + "\n";
                    textoImprimir += "No Comercio:" + dr["no_comercio"] + "\n";
                    textoImprimir += "No Sucursal:" + dr["no_sucursal"] + "\n";
                }
                else
                {
                    textoImprimir += "----------DATOS DE FACTURACION----------\n";
                    textoImprimir += "Ingrese a la sig. direccion:            \n";
                    textoImprimir += dr["urlWS"] + "\n";
                    textoImprimir += "No Comercio:" + dr["no_comercio"] + "\n";
                    textoImprimir += "No Sucursal:" + dr["no_sucursal"] + "\n";
                }
            }

            // Printing and cutting happen once, after the whole ticket text is assembled.
            this.imprimir(textoImprimir);
            this.cortaTicket();
        }

        public int guardarTextoTicket(int parteDeTicket, List<string> lista)
        {
            ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
            List<string[]> parametros = new List<string[]>();
            parametros.Add(new string[] { "@parteTicket", parteDeTicket.ToString() });
            string cad = "";
            int linea = 1;
            foreach (string lin in lista)
            {
                parametros.Add(new string[] { "@linea" + linea, lin });
                cad += "INSERT INTO ticket (tipo,linea) VALUES (@parteTicket,@linea" + linea + ");";
                linea++;
            }
            return sql.alterar2("DELETE FROM ticket WHERE tipo=@parteTicket;" + cad, parametros);
        }

        /// <summary>
        /// Returns the lines of every tipo ordered by ticketid; llenarEncabezadoPie relies on this
        /// order to rebuild each part line by line.
        /// </summary>
        public DataTable consultarTextoTicket()
        {
            ConsultasSQL sql = new ConsultasSQL(Principal.string_conector);
            List<string[]> parametros = new List<string[]>();
            return sql.consulta2("SELECT tipo,linea FROM ticket ORDER BY ticketid", parametros);
        }

        /// <summary>
        /// Prints a cash-closing report from amounts the caller has already computed and formatted
        /// as strings. Nothing is added or checked here, so each subtotal printed under a dashed
        /// rule (totalVenta, saldoCaja, totalContado) must already agree with its lines. The report
        /// uses no stored header or footer and does not call abreCajon.
        /// </summary>
        public void imprimirCorteCaja(string noCorte, string cajero, string fechaInicio, string fechaCierre, string importeVentaContado, string importeVentaCredito, string importeCancelado, string importeDevuelto,
            string totalVenta, string importeDineroVenta, string importeVentasContadoCanceladas, string importeVentasContadoDevolucion, string importeAbonos, string importeAbonosCancelados, string importeAbonosDevolucion,
            string importeEntradaEfectivo, string importeSalidaEfectivo, string saldoCaja, string fechaConsulta, string totalContado, string importeEfectivo, string importeTarjetas, string importeVales)
        {
            string textoImprimir = "";
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir = "       -- CORTE DE CAJA --      \n";
            }
            else
            {
                textoImprimir = "           -- CORTE DE CAJA --          \n";
            }
            textoImprimir += "No Corte:" + noCorte + "\n";
            textoImprimir += "Cajero:" + cajero + "\n";
            textoImprimir += "Consulta: " + fechaConsulta + "\n";
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "--------------------------------\n";
            }
            else
            {
                textoImprimir += "----------------------------------------\n";
            }
            textoImprimir += "Apertura: " + fechaInicio + "\n";
            textoImprimir += "Cierre  : " + fechaCierre + "\n";
            if (Principal.NUM_CARACTERES_IMPRESORA == 32)
            {
                textoImprimir += "VENTAS\n";
                textoImprimir += impresora2.TextoExtremos32("De Contado", importeVentaContado);
                textoImprimir += impresora2.TextoExtremos32("A Credito", importeVentaCredito);
                textoImprimir += impresora2.TextoExtremos32("Canceladas", importeCancelado);
                textoImprimir += impresora2.TextoExtremos32("Devoluciones", importeDevuelto);
                textoImprimir += "                     -----------\n";
                // The empty label makes this row carry only the subtotal value, under the dashed
                // rule.
                textoImprimir += impresora2.TextoExtremos32("", totalVenta);
                textoImprimir += "DINERO EN CAJA\n";
                textoImprimir += impresora2.TextoExtremos32("Vtas Cont", importeDineroVenta);
                textoImprimir += impresora2.TextoExtremos32("Vtas Cont Canc", importeVentasContadoCanceladas);
                textoImprimir += impresora2.TextoExtremos32("Vtas Cont Devol", importeVentasContadoDevolucion);
                textoImprimir += impresora2.TextoExtremos32("Abonos", importeAbonos);
                textoImprimir += impresora2.TextoExtremos32("Abn Canc", importeAbonosCancelados);
                textoImprimir += impresora2.TextoExtremos32("Abn Devol", importeAbonosDevolucion);
                textoImprimir += impresora2.TextoExtremos32("Entr Efect", importeEntradaEfectivo);
                textoImprimir += impresora2.TextoExtremos32("Sali Efect", importeSalidaEfectivo);
                textoImprimir += "                     -----------\n";
                textoImprimir += impresora2.TextoExtremos32("", saldoCaja);
                textoImprimir += "PAGOS DE CONTADO\n";
                textoImprimir += impresora2.TextoExtremos32("Efectivo", importeEfectivo);
                textoImprimir += impresora2.TextoExtremos32("Tarjetas", importeTarjetas);
                textoImprimir += impresora2.TextoExtremos32("Vales", importeVales);
                textoImprimir += "                     -----------\n";
                textoImprimir += impresora2.TextoExtremos32("", totalContado);
            }
            else
            {
                textoImprimir += "VENTAS\n";
                textoImprimir += this.TextoExtremos("De Contado", importeVentaContado);
                // Some 40-column labels differ from the 32-column ones and end in a colon; only
                // the printed text changes.
                textoImprimir += this.TextoExtremos("A Credito:", importeVentaCredito);
                textoImprimir += this.TextoExtremos("Canceladas:", importeCancelado);
                textoImprimir += this.TextoExtremos("Devoluciones:", importeDevuelto);
                textoImprimir += "                             -----------\n";
                textoImprimir += this.TextoExtremos("", totalVenta);
                textoImprimir += "DINERO EN CAJA\n";
                textoImprimir += this.TextoExtremos("Vtas Cont.", importeDineroVenta);
                textoImprimir += this.TextoExtremos("Vtas Cont Canc", importeVentasContadoCanceladas);
                textoImprimir += this.TextoExtremos("Vtas Cont Devol", importeVentasContadoDevolucion);
                textoImprimir += this.TextoExtremos("Abonos", importeAbonos);
                textoImprimir += this.TextoExtremos("Abonos Canc", importeAbonosCancelados);
                textoImprimir += this.TextoExtremos("Abonos Devol", importeAbonosDevolucion);
                textoImprimir += this.TextoExtremos("Entrada Efect", importeEntradaEfectivo);
                textoImprimir += this.TextoExtremos("Salida Efect", importeSalidaEfectivo);
                textoImprimir += "                             -----------\n";
                textoImprimir += this.TextoExtremos("", saldoCaja);
                textoImprimir += "PAGOS DE CONTADO\n";
                textoImprimir += this.TextoExtremos("Efectivo", importeEfectivo);
                textoImprimir += this.TextoExtremos("Tarjetas", importeTarjetas);
                textoImprimir += this.TextoExtremos("Vales", importeVales);
                textoImprimir += "                             -----------\n";
                textoImprimir += this.TextoExtremos("", totalContado);
            }
            this.imprimir(textoImprimir);
            this.cortaTicket();
        }
    }
}
