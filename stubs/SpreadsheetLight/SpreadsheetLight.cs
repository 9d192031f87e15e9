// Stand-in for the SpreadsheetLight library (not served here): only the members that
// vistas/ImportarProductos calls, handing the work to ClosedXML.
using ClosedXML.Excel;

namespace SpreadsheetLight
{
    public class SLFont
    {
        public bool? Bold { get; set; }
    }

    public class SLStyle
    {
        public SLFont Font { get; } = new SLFont();
    }

    public class SLWorksheetStatistics
    {
        public int StartRowIndex { get; internal set; }
        public int EndRowIndex { get; internal set; }
        public int StartColumnIndex { get; internal set; }
        public int NumberOfColumns { get; internal set; }
    }

    public class SLDocument
    {
        private XLWorkbook libro;
        private IXLWorksheet hoja;

        public SLDocument()
        {
            libro = new XLWorkbook();
            hoja = libro.AddWorksheet("Sheet1");
        }

        public SLDocument(string archivo, string nombreHoja)
        {
            libro = new XLWorkbook(archivo);
            IXLWorksheet h;
            hoja = libro.TryGetWorksheet(nombreHoja, out h) ? h : libro.Worksheet(1);
        }

        public SLWorksheetStatistics GetWorksheetStatistics()
        {
            SLWorksheetStatistics s = new SLWorksheetStatistics { StartRowIndex = -1, EndRowIndex = -1, StartColumnIndex = -1 };
            IXLRange rango = hoja.RangeUsed();
            if (rango != null)
            {
                s.StartRowIndex = rango.FirstRow().RowNumber();
                s.EndRowIndex = rango.LastRow().RowNumber();
                s.StartColumnIndex = rango.FirstColumn().ColumnNumber();
                s.NumberOfColumns = rango.ColumnCount();
            }
            return s;
        }

        public SLStyle CreateStyle()
        {
            return new SLStyle();
        }

        public void SetColumnWidth(int columna, double ancho)
        {
            hoja.Column(columna).Width = ancho;
        }

        public void SetCellStyle(string celda, SLStyle estilo)
        {
            // Only the bold flag reaches the cell in this stub, and an unset bold writes false;
            // SpreadsheetLight applies every part of the style.
            hoja.Cell(celda).Style.Font.Bold = estilo.Font.Bold == true;
        }

        public void SetCellValue(string celda, string valor)
        {
            hoja.Cell(celda).SetValue(valor);
        }

        public string GetCellValueAsString(int fila, int columna)
        {
            return hoja.Cell(fila, columna).GetString();
        }

        public void SaveAs(string archivo)
        {
            libro.SaveAs(archivo);
        }
    }
}
