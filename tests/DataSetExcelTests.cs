/*
 * Checks that each of the three DataSetExcel exports gives the same output whether the table is
 * picked by name or by zero-based index. It also checks that an index past the last table throws
 * before any file is written. Each test builds a fresh two-table data set and writes to unique
 * temporary paths.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace ExcelDataset
{
    public class DataSetExcelTests
    {
        // Table 0 is a decoy, so an export by index 1 must pick "People".
        private static DataSetExcel CreateDataSet()
        {
            DataSetExcel dataSet = new DataSetExcel();
            dataSet.Tables.Add("Other").Columns.Add("X");
            dataSet.Tables["Other"].Rows.Add("decoy");
            DataTable people = dataSet.Tables.Add("People");
            people.Columns.Add("Name");
            people.Columns.Add("Age", typeof(int));
            people.Rows.Add("Rossi, Mario", 40);
            // The null age makes the second row end in an empty field in every export.
            people.Rows.Add("Bianchi \"Gigi\"", DBNull.Value);
            return dataSet;
        }

        private static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void ExportCSVQuotesFieldsByNameAndIndex()
        {
            string byName = TempFile(), byIndex = TempFile();
            CreateDataSet().ExportCSV("People", byName);
            CreateDataSet().ExportCSV(1, byIndex);
            // The first field is quoted because it holds a comma. The second row's quotes are
            // doubled inside a quoted field, and its null age leaves nothing after the trailing
            // comma.
            string[] expected = { "\"Rossi, Mario\",40", "\"Bianchi \"\"Gigi\"\"\"," };
            Assert.Equal(expected, File.ReadAllLines(byName));
            Assert.Equal(expected, File.ReadAllLines(byIndex));
        }

        [Fact]
        public void ExportExcelXMLWritesCellsByNameAndIndex()
        {
            string byName = TempFile(), byIndex = TempFile();
            CreateDataSet().ExportExcelXML("People", byName);
            CreateDataSet().ExportExcelXML(1, byIndex);
            string xml = File.ReadAllText(byName);
            // The expected text pins the worksheet name, one-based row and cell indexes, and a
            // String type even for the integer age.
            Assert.Contains("<Worksheet ss:Name=\"FoglioX\"><Table><Row ss:Index=\"1\"><Cell ss:Index=\"1\">"
                            + "<Data ss:Type=\"String\">Rossi, Mario</Data></Cell><Cell ss:Index=\"2\">"
                            + "<Data ss:Type=\"String\">40</Data></Cell></Row><Row ss:Index=\"2\">", xml);
            Assert.Contains("<Cell ss:Index=\"2\"><Data ss:Type=\"String\"></Data></Cell></Row></Table>", xml);
            Assert.Equal(xml, File.ReadAllText(byIndex));
        }

        [Fact]
        public void ExportExcelPIAFillsCellsByNameAndIndex()
        {
            string byName = TempFile(), byIndex = TempFile();
            CreateDataSet().ExportExcelPIA("People", byName);
            CreateDataSet().ExportExcelPIA(1, byIndex);
            // The interop SaveAs here writes tab-separated text without quoting, so the comma and
            // quotes appear unchanged.
            string[] expected = { "Rossi, Mario\t40", "Bianchi \"Gigi\"\t" };
            Assert.Equal(expected, File.ReadAllLines(byName));
            Assert.Equal(expected, File.ReadAllLines(byIndex));
        }

        [Fact]
        public void IndexPastLastTableThrowsAndWritesNoFile()
        {
            string outputFile = TempFile();
            DataSetExcel dataSet = CreateDataSet();
            // With two tables the valid indexes are 0 and 1, so 2 must throw.
            Assert.Throws<IndexOutOfRangeException>(() => dataSet.ExportCSV(2, outputFile));
            Assert.Throws<IndexOutOfRangeException>(() => dataSet.ExportExcelXML(2, outputFile));
            Assert.Throws<IndexOutOfRangeException>(() => dataSet.ExportExcelPIA(2, outputFile));
            // All three calls share one path, so its absence shows that none of them created the
            // file before the lookup failed.
            Assert.False(File.Exists(outputFile));
        }
    }
}
