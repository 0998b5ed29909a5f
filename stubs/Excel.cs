// Stand-in for the spreadsheet application's interop assembly, Microsoft.Office.Interop.Excel:
// no package registry serves it and these machines have neither the application nor COM. It holds
// only the members DataSetExcel calls; the cells set are kept in memory and SaveAs writes the first
// sheet as tab-separated text, one line a row. With the real application, reference its real
// interop assembly instead of this project.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public class ApplicationClass
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> books = new List<Workbook>();

        public Workbook this[int index] => books[index - 1];

        public Workbook Add(object template)
        {
            Workbook book = new Workbook();
            books.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        public void SaveAs(object filename, object fileFormat, object password, object writeResPassword,
                           object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode,
                           object conflictResolution, object addToMru, object textCodepage,
                           object textVisualLayout, object local)
        {
            Dictionary<(int Row, int Column), Range> cells = Sheets[1].Cells.Cells;
            int rows = cells.Keys.Select(key => key.Row).DefaultIfEmpty().Max();
            int columns = cells.Keys.Select(key => key.Column).DefaultIfEmpty().Max();
            IEnumerable<string> lines = Enumerable.Range(1, rows).Select(row => string.Join("\t",
                Enumerable.Range(1, columns).Select(column =>
                    cells.TryGetValue((row, column), out Range cell) ? cell.Value2?.ToString() : "")));
            File.WriteAllLines(filename.ToString(), lines);
        }
    }

    public class Sheets
    {
        private readonly Worksheet[] sheets = { new Worksheet() };

        public Worksheet this[int index] => sheets[index - 1];
    }

    public class Worksheet
    {
        public Range Cells { get; } = new Range();
    }

    public class Range
    {
        internal Dictionary<(int Row, int Column), Range> Cells { get; } = new Dictionary<(int Row, int Column), Range>();

        public object Value2 { get; set; }

        public Range this[int row, int column]
        {
            get
            {
                if (!Cells.TryGetValue((row, column), out Range cell))
                {
                    cell = new Range();
                    Cells[(row, column)] = cell;
                }
                return cell;
            }
        }
    }
}
