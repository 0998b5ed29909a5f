using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace ExcelDataset
{
    public class DataSetExcel : System.Data.DataSet
    {
        public DataSetExcel()
        {
        }

        public DataSetExcel(string DataSetName)
            : base(DataSetName)
        {
        }

        public void ExportExcelPIA(int tableIndex, string outputFile)
        {
            // Resolves the index to a name and delegates; an out-of-range index throws from Tables
            // before any file is touched.
            ExportExcelPIA(this.Tables[tableIndex].TableName, outputFile);
        }

        /// <summary>
        /// Needs the spreadsheet application installed; an unknown name makes Tables return null,
        /// so the loops below throw.
        /// </summary>
        public void ExportExcelPIA(string tableName, string outputFile)
        {
            // Creiamo la DataTable da esportare
            DataTable dtXls = this.Tables[tableName];

            //dichiarazioni necessarie per l'utilizzo di Excel
            object missingValue = Missing.Value;

            //creiamo un'istanza dell'applicazione
            Excel.ApplicationClass excelApp = new Excel.ApplicationClass();

            //creiamo un workbook
            Excel.Workbook excelBook = excelApp.Workbooks.Add(missingValue);

            // e facciamo in modo di lavorare sul foglio 1
            Excel.Worksheet excelSheet = (Excel.Worksheet)excelBook.Sheets[1];

            // Assegnazione dati
            for (int i = 0; i < dtXls.Rows.Count; i++)
            {
                for (int J = 0; J < dtXls.Columns.Count; J++)
                {
                    // Spreadsheet cells are 1-based, so DataTable row 0, column 0 lands in cell
                    // [1,1]; no header row is written, so column names are not exported.
                    Excel.Range range = (Excel.Range)excelSheet.Cells[i + 1, J + 1];
                    // Every value goes in as text via ToString(), so numbers and dates arrive as
                    // strings and DBNull becomes an empty string.
                    range.Value2 = dtXls.Rows[i][J].ToString();
                }
            }
            // evitiamo il prompt di "Overwrite?"
            excelApp.DisplayAlerts = false;
            //Salviamo il documento con il nome voluto ed eventualmente chiudiamo tutto
            excelApp.Workbooks[1].SaveAs(outputFile, missingValue, missingValue, missingValue, missingValue, missingValue,
                                         Excel.XlSaveAsAccessMode.xlNoChange, missingValue, missingValue, missingValue,
                                         missingValue, missingValue);
            // Quit is reached only if SaveAs succeeds; an exception anywhere above leaves the
            // spreadsheet application process running.
            excelApp.Quit();
        }

        public void ExportExcelXML(int tableIndex, string outputFile)
        {
            ExportExcelXML(this.Tables[tableIndex].TableName, outputFile);
        }
        /// <summary>
        /// This function reads the data from the DataTable and creates an XML Spreadsheet Document
        /// Format of the created XML Document:
        /// <?xml version="1.0"?><?mso-application progid="Sheet"?>
        /// <Workbook xmlns="urn:schemas-microsoft-com:office:spreadsheet" 
        /// xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet">
        /// <Worksheet ss:Name="FoglioX">
        /// <Table>
        /// <Row ss:Index="1">
        /// <Cell ss:Index="1"><Data ss:Type="String">value</Data></Cell>
        /// <Cell ss:Index="2"><Data ss:Type="String">value</Data></Cell>
        /// </Row>
        /// </Table>
        /// </Worksheet>
        /// </Workbook>       
        /// </summary>
        public void ExportExcelXML(string tableName, string outputFile)
        {
            // Creiamo la DataTable da esportare
            DataTable dtXls = this.Tables[tableName];

            string XmlNamespaceName = "urn:schemas-microsoft-com:office:spreadsheet";
            // Create XML Document to create...
            XmlDocument myXmlDocument = new XmlDocument();
            String myXMLDeclaration = "<?xml version=\"1.0\"?><?mso-application progid=\"Sheet\"?><Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\"></Workbook>";

            // The declaration and processing instruction are loaded together with an empty
            // Workbook root, so the element created below is appended directly under that root.
            myXmlDocument.LoadXml(myXMLDeclaration);

            // Create Worksheet element
            XmlElement workSheetElement = myXmlDocument.CreateElement("Worksheet", XmlNamespaceName);

            // The ss prefix maps to the same namespace as the default one declared on Workbook, so
            // these attributes serialize as ss:Name, ss:Index and ss:Type.
            XmlAttribute attribWorksheetElement = myXmlDocument.CreateAttribute("ss", "Name", XmlNamespaceName);

            // Every export uses this fixed sheet name, independent of the table name.
            attribWorksheetElement.Value = "FoglioX";

            // append attributes for worksheet name.
            workSheetElement.Attributes.Append(attribWorksheetElement);


            XmlElement tableElement = myXmlDocument.CreateElement("Table", XmlNamespaceName);

            for (int i = 0; i < dtXls.Rows.Count; i++)
            {
                // Creating row to add in worksheet
                XmlElement rowElement = myXmlDocument.CreateElement("Row", XmlNamespaceName);

                // Creating attributes for row
                XmlAttribute attribElement = myXmlDocument.CreateAttribute("ss", "Index", XmlNamespaceName);

                // Row and cell indexes are 1-based, so table row i becomes ss:Index="i+1".
                attribElement.Value = (i + 1).ToString();

                // Putting attributes into row
                rowElement.Attributes.Append(attribElement);

                for (int J = 0; J < dtXls.Columns.Count; J++)
                {
                    XmlElement cellElement = myXmlDocument.CreateElement("Cell", XmlNamespaceName);

                    XmlAttribute cellAttribute = myXmlDocument.CreateAttribute("ss", "Index", XmlNamespaceName);

                    cellAttribute.Value = (J + 1).ToString();

                    // Create the data node for cell
                    XmlElement dataElement = myXmlDocument.CreateElement("Data", XmlNamespaceName);

                    // Putting string in the node.
                    dataElement.InnerText = dtXls.Rows[i][J].ToString();

                    XmlAttribute dataAttribute = myXmlDocument.CreateAttribute("ss", "Type", XmlNamespaceName);

                    // Every cell is typed String regardless of the column's DataType, matching the
                    // text-only output of the other exports.
                    dataAttribute.Value = "String";

                    // putting data attribute for data node
                    dataElement.Attributes.Append(dataAttribute);

                    // Append cell to node and Append data element to cell
                    cellElement.Attributes.Append(cellAttribute);

                    cellElement.AppendChild(dataElement);

                    // Appending cell into row node.
                    rowElement.AppendChild(cellElement);

                }
                // appending row element into Table element.
                tableElement.AppendChild(rowElement);
            }

            // Appending tableElement into workSheetElement
            workSheetElement.AppendChild(tableElement);

            // Appending workSheetElement into workbook.
            myXmlDocument.DocumentElement.AppendChild(workSheetElement);

            // Save Xml Document for spreadsheet, unindented so empty cells stay empty
            myXmlDocument.PreserveWhitespace = true;
            myXmlDocument.Save(outputFile);

        }



        public void ExportCSV(int tableIndex, string outputFile)
        {
            ExportCSV(this.Tables[tableIndex].TableName, outputFile);
        }

        /// <summary>
        /// This function export a DataTable Contents to a CSV file
        /// CSV File Format: usual comma separated values:
        /// </summary>
        public void ExportCSV(string tableName, string outputFile)
        {
            // Creiamo la DataTable da esportare
            DataTable dtXls = this.Tables[tableName];

            // File.CreateText overwrites an existing file; the writer is closed only if no
            // exception occurs during the loop.
            TextWriter writer = File.CreateText(outputFile);
            StringBuilder builder = new StringBuilder();
            // write the values
            for (int i = 0; i < dtXls.Rows.Count; i++)
            {
                // The builder is reused across rows and must be emptied first, or each line would
                // repeat all previous rows.
                builder.Remove(0, builder.Length);
                foreach (DataColumn column in dtXls.Columns)
                {
                    string value = dtXls.Rows[i][column.Ordinal].ToString();
                    // A value containing a comma, quote or newline is wrapped in quotes, with its
                    // quotes doubled; null cells (DBNull) become empty fields.
                    if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0) { value = "\"" + value.Replace("\"", "\"\"") + "\""; }
                    builder.Append(value);
                    if (column.Ordinal != dtXls.Columns.Count - 1) { builder.Append(","); }
                }
                // WriteLine uses the platform newline and the text writer's default UTF-8
                // encoding.
                writer.WriteLine(builder);
            }
            writer.Close();
        }

    }
}
