// Substituto simples do Microsoft Excel e do seu assembly de interop (Microsoft.Office.Interop.Excel):
// lê e grava arquivos .xlsx por meio do ClosedXML, sem COM e sem Excel instalado.
// Só tem os membros que o TorroZa usa. Sem janela: uma pasta nova do Excel visível é gravada
// como Pasta1.xlsx na pasta de trabalho a cada alteração, onde o usuário a abre.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; private set; }

        public bool Visible { get; set; }

        // Fecha as pastas abertas (libera os arquivos)
        public void Quit()
        {
            foreach (Workbook wb in Workbooks.lista) wb.xl.Dispose();
            Workbooks.lista.Clear();
        }
    }

    public class Workbooks
    {
        private readonly Application app;
        internal readonly List<Workbook> lista = new List<Workbook>();

        internal Workbooks(Application app) { this.app = app; }

        // Os demais argumentos do Excel são aceitos e ignorados: o arquivo é só lido
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return novo(new XLWorkbook(fs), null);
            }
        }

        // Pasta nova com uma planilha, mostrada ao usuário como Pasta1.xlsx
        public Workbook Add(object Template)
        {
            XLWorkbook xl = new XLWorkbook();
            xl.AddWorksheet("Plan1");
            return novo(xl, Path.Combine(Directory.GetCurrentDirectory(), "Pasta1.xlsx"));
        }

        private Workbook novo(XLWorkbook xl, string sArquivo)
        {
            Workbook wb = new Workbook(app, xl, sArquivo);
            lista.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        private readonly Application app;
        private readonly string sArquivo;
        internal readonly XLWorkbook xl;

        internal Workbook(Application app, XLWorkbook xl, string sArquivo)
        {
            this.app = app;
            this.xl = xl;
            this.sArquivo = sArquivo;
            Worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get; private set; }
        public Sheets Sheets { get { return Worksheets; } }

        // "Mostra" a pasta nova ao usuário quando o Excel está visível
        internal void alterou()
        {
            if (sArquivo != null && app.Visible) xl.SaveAs(sArquivo);
        }
    }

    public class Sheets
    {
        private readonly Workbook wb;

        internal Sheets(Workbook wb) { this.wb = wb; }

        // índice a partir de 1
        public object this[object Index]
        {
            // A sheet name as Index throws FormatException here, unlike Excel, which also accepts
            // a name.
            get { return new Worksheet(wb, wb.xl.Worksheet(Convert.ToInt32(Index))); }
        }
    }

    public class Worksheet
    {
        private readonly Workbook wb;
        private readonly IXLWorksheet ws;

        internal Worksheet(Workbook wb, IXLWorksheet ws) { this.wb = wb; this.ws = ws; }

        // de A1 até a última linha e coluna com conteúdo
        public Range UsedRange
        {
            get
            {
                IXLRow linha = ws.LastRowUsed();
                IXLColumn coluna = ws.LastColumnUsed();
                return new Range(wb, ws.Range(1, 1, linha == null ? 1 : linha.RowNumber(), coluna == null ? 1 : coluna.ColumnNumber()));
            }
        }

        public Range Cells { get { return new Range(wb, ws.AsRange()); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            return new Range(wb, ws.Range(Cell1 + ":" + Cell2));
        }
    }

    public class Range
    {
        private readonly Workbook wb;
        private readonly IXLRange xl;
        private readonly int iContagem;

        internal Range(Workbook wb, IXLRange xl) : this(wb, xl, xl.RowCount() * xl.ColumnCount()) { }

        private Range(Workbook wb, IXLRange xl, int iContagem)
        {
            this.wb = wb;
            this.xl = xl;
            this.iContagem = iContagem;
        }

        public Range Rows { get { return new Range(wb, xl, xl.RowCount()); } }
        public int Count { get { return iContagem; } }

        // como no interop: null (vazia), double (número) ou o texto da célula
        public object Value
        {
            get
            {
                // Only the first cell is read, unlike Excel, which gives an object[,] when the
                // range has several cells.
                XLCellValue v = xl.FirstCell().Value;
                if (v.IsBlank) return null;
                if (v.IsNumber) return v.GetNumber();
                return v.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                xl.Value = XLCellValue.FromObject(value, CultureInfo.InvariantCulture);
                wb.alterou();
            }
        }

        public object ColumnWidth
        {
            get { return xl.FirstColumn().WorksheetColumn().Width; }
            set
            {
                foreach (IXLRangeColumn coluna in xl.Columns()) coluna.WorksheetColumn().Width = Convert.ToDouble(value);
                wb.alterou();
            }
        }

        // célula da linha e coluna (a partir de 1); atribuir grava o valor nela
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(wb, xl.Cell(Convert.ToInt32(RowIndex), Convert.ToInt32(ColumnIndex)).AsRange()); }
            set { ((Range)this[RowIndex, ColumnIndex]).Value = value; }
        }
    }
}
