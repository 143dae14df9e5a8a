/*
 * Builds a one-sheet .xlsx file from rows of values and returns its path in the temp folder. Write
 * first assembles the worksheet XML in memory. It then creates a zip holding the five parts a
 * reader follows: content types, the root relationship to the workbook, the workbook listing one
 * sheet, that sheet's relationship, and the sheet itself. Nothing here deletes the file.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Writes the smallest .xlsx workbook a reader takes: one sheet of inline strings and numbers.
    /// </summary>
    internal static class Xlsx
    {
        private const string Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private const string Relationships = "http://schemas.openxmlformats.org/package/2006/relationships";
        private const string OfficeRelationships = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        public static string Write(params object[][] rows)
        {
            StringBuilder sheet = new StringBuilder("<worksheet xmlns=\"" + Main + "\"><sheetData>");
            for (int r = 0; r < rows.Length; r++)
            {
                sheet.Append("<row r=\"" + (r + 1) + "\">");
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // The column letter is 'A' plus the index, so only the first 26 columns get
                    // valid names; for example, c = 2 in the first row gives "C1".
                    string cell = (char)('A' + c) + (r + 1).ToString();
                    object value = rows[r][c];
                    // Strings are written inline and XML-escaped, so no shared-strings part is
                    // needed. Any other value becomes a numeric cell formatted with the invariant
                    // culture, so 1.5 stays "1.5" under any current culture.
                    sheet.Append(value is string
                        ? "<c r=\"" + cell + "\" t=\"inlineStr\"><is><t>" + SecurityElement.Escape((string)value) + "</t></is></c>"
                        : "<c r=\"" + cell + "\"><v>" + Convert.ToString(value, CultureInfo.InvariantCulture) + "</v></c>");
                }
                sheet.Append("</row>");
            }
            sheet.Append("</sheetData></worksheet>");

            // A fresh GUID in each name keeps separate calls, including parallel tests, from
            // writing the same file.
            string file = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
            {
                Part(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>"
                    + "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
                // Relationship ids only need to be unique within their own .rels file, so rId1
                // here does not clash with rId1 in the workbook's relationships.
                Part(zip, "_rels/.rels", "<Relationships xmlns=\"" + Relationships + "\"><Relationship Id=\"rId1\" Type=\"" + OfficeRelationships + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Part(zip, "xl/workbook.xml", "<workbook xmlns=\"" + Main + "\" xmlns:r=\"" + OfficeRelationships + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Part(zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"" + Relationships + "\"><Relationship Id=\"rId1\" Type=\"" + OfficeRelationships + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Part(zip, "xl/worksheets/sheet1.xml", sheet.ToString());
            }
            return file;
        }

        private static void Part(ZipArchive zip, string name, string xml)
        {
            // Disposing the writer closes the entry before the next one is created, which Create
            // mode requires. UTF8Encoding(false) leaves out the byte-order mark.
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write(xml);
            }
        }
    }
}
