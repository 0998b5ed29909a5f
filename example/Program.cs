/*
 * Loads a data set from the XML file in the second argument, picks one table by the third
 * argument, and writes it to the file in the fourth argument using the export named in the first.
 */
using System;

namespace ExcelDataset
{
    public static class Program
    {
        // Usage: <csv|xml|pia> <input.xml> <table name or index> <output file>
        public static void Main(string[] args)
        {
            DataSetExcel dataSet = new DataSetExcel();
            dataSet.ReadXml(args[1]);
            // A table argument that parses as an integer is always treated as an index, so a table
            // whose name is all digits cannot be picked by name.
            bool byIndex = int.TryParse(args[2], out int tableIndex);
            switch (args[0])
            {
                case "csv":
                    if (byIndex) { dataSet.ExportCSV(tableIndex, args[3]); } else { dataSet.ExportCSV(args[2], args[3]); }
                    break;
                case "xml":
                    if (byIndex) { dataSet.ExportExcelXML(tableIndex, args[3]); } else { dataSet.ExportExcelXML(args[2], args[3]); }
                    break;
                case "pia":
                    if (byIndex) { dataSet.ExportExcelPIA(tableIndex, args[3]); } else { dataSet.ExportExcelPIA(args[2], args[3]); }
                    break;
                default:
                    throw new ArgumentException("Unknown export: " + args[0]);
            }
        }
    }
}
