// Part of the Excel stand-in: the file a workbook is saved to. Not Excel's format: a plain XML of the
// sheets (cells with values and formulas, row heights, merged areas, validation, custom properties, pictures as
// base64 PNG) and the custom XML parts, which Workbooks.Open reads back. Also the PDF export.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;

namespace ExcelStub
{
    /// <summary>
    /// Write turns a workbook into one XML element per sheet plus its custom XML parts, and Read
    /// rebuilds a Workbook from that XML, adding the sheets in file order and then making the sheet
    /// named by the "active" attribute the active one. FormatOf only maps the file's extension to a
    /// format, because Write saves the same XML whatever the extension.
    /// </summary>
    internal static class WorkbookFile
    {
        public static void Write(Workbook wb, string file)
        {
            var root = new XElement("workbook", new XAttribute("active", Workbook.SheetName(wb.ActiveSheet)));
            foreach (var item in wb.SheetList)
            {
                if (item is Chart chart)
                {
                    // A chart sheet keeps only its name in this file, whereas Excel saves the
                    // chart itself.
                    root.Add(new XElement("chart", new XAttribute("name", chart.Name)));
                    continue;
                }
                var sheet = (Worksheet)item;
                var x = new XElement("sheet", new XAttribute("name", sheet.Name));
                foreach (var (row, column, cell) in sheet.CellsIn(sheet.Cells))
                {
                    var c = new XElement("cell", new XAttribute("r", row), new XAttribute("c", column));
                    if (cell.Formula != null)
                    {
                        c.Add(new XAttribute("f", cell.Formula));
                    }
                    if (cell.Value != null)
                    {
                        c.Add(new XAttribute("t", TypeCode(cell.Value)), cell.Value is double d ? d.ToString("R", CultureInfo.InvariantCulture)
                            : cell.Value is DateTime t ? t.ToString("o") : cell.Value is bool b ? (b ? "1" : "0") : cell.Value is ExcelError e ? ((int)e).ToString() : cell.Value.ToString());
                    }
                    if (cell.Validation is Validation.Data v)
                    {
                        c.Add(new XElement("validation", new XAttribute("type", (int)v.Type), new XAttribute("show", v.ShowInput),
                            new XAttribute("title", v.InputTitle ?? ""), new XAttribute("message", v.InputMessage ?? "")));
                    }
                    x.Add(c);
                }
                x.Add(sheet.RowHeights.Select(h => new XElement("row", new XAttribute("r", h.Key), new XAttribute("height", h.Value))));
                x.Add(sheet.Merges.Select(m => new XElement("merge", new XAttribute("address", m.Address[false, false]))));
                x.Add(sheet.CustomProperties.Items.Select(p => new XElement("property", new XAttribute("name", p.Name), Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
                x.Add(sheet.PictureList.Select(p => new XElement("picture", new XAttribute("name", p.Name), new XAttribute("left", p.Left), new XAttribute("top", p.Top),
                    new XAttribute("width", p.Width), new XAttribute("height", p.Height), Convert.ToBase64String(p.Png))));
                root.Add(x);
            }
            root.Add(wb.CustomXMLParts.Parts.Select(p => new XElement("customXml", p.XML)));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            root.Save(file);
        }

        public static Workbook Read(Application app, string file)
        {
            // Opening a real Excel .xlsx fails here, because it is a zip package and XElement.Load
            // throws on it; Excel itself opens such files.
            var root = XElement.Load(file);
            var wb = new Workbook(app, Path.GetFileName(file)) { Path = Path.GetDirectoryName(file), FileFormat = FormatOf(file) };
            foreach (var x in root.Elements().Where(e => e.Name != "customXml"))
            {
                if (x.Name == "chart")
                {
                    wb.AddSheet(new Chart(wb, (string)x.Attribute("name")));
                    continue;
                }
                var sheet = new Worksheet(wb, (string)x.Attribute("name"));
                foreach (var c in x.Elements("cell"))
                {
                    var cell = sheet.GetOrAddCell((int)c.Attribute("r"), (int)c.Attribute("c"));
                    cell.Formula = (string)c.Attribute("f");
                    cell.Value = Value((string)c.Attribute("t"), c.Nodes().OfType<XText>().FirstOrDefault()?.Value ?? "");
                    var v = c.Element("validation");
                    if (v != null)
                    {
                        cell.Validation = new Validation.Data
                        {
                            Type = (XlDVType)(int)v.Attribute("type"), ShowInput = (bool)v.Attribute("show"),
                            InputTitle = (string)v.Attribute("title"), InputMessage = (string)v.Attribute("message"),
                        };
                    }
                }
                foreach (var h in x.Elements("row"))
                {
                    sheet.RowHeights[(int)h.Attribute("r")] = (double)h.Attribute("height");
                }
                foreach (var m in x.Elements("merge"))
                {
                    var corners = Microsoft.Office.Interop.Excel.Range.ParseA1((string)m.Attribute("address"));
                    sheet.Merges.Add(new Microsoft.Office.Interop.Excel.Range(sheet, corners[0], corners[1], corners[2], corners[3]));
                }
                foreach (var p in x.Elements("property"))
                {
                    sheet.CustomProperties.Add((string)p.Attribute("name"), p.Value);
                }
                foreach (var p in x.Elements("picture"))
                {
                    sheet.PictureList.Add(new Picture(sheet, (string)p.Attribute("name"), Convert.FromBase64String(p.Value))
                    {
                        Left = (double)p.Attribute("left"), Top = (double)p.Attribute("top"), Width = (double)p.Attribute("width"), Height = (double)p.Attribute("height"),
                    });
                }
                wb.AddSheet(sheet);
            }
            foreach (var part in root.Elements("customXml"))
            {
                wb.CustomXMLParts.Add(part.Value);
            }
            var active = wb.SheetList.FirstOrDefault(s => Workbook.SheetName(s) == (string)root.Attribute("active"));
            if (active != null)
            {
                wb.ActivateSheetQuietly(active);
            }
            return wb;
        }

        public static XlFileFormat FormatOf(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xlsm": return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                case ".xlsb": return XlFileFormat.xlExcel12;
                case ".xls": return XlFileFormat.xlExcel8;
                case ".xltx": return XlFileFormat.xlOpenXMLTemplate;
                case ".csv": return XlFileFormat.xlCSV;
                default: return XlFileFormat.xlOpenXMLWorkbook;
            }
        }

        /// <summary>One PDF page per worksheet listing its used cells' text, row by row.</summary>
        public static void WritePdf(Workbook wb, string file)
        {
            var pages = new List<string>();
            foreach (var sheet in wb.SheetList.OfType<Worksheet>())
            {
                var used = sheet.UsedRange;
                var lines = new List<string> { sheet.Name };
                foreach (Microsoft.Office.Interop.Excel.Range row in used.Rows)
                {
                    lines.Add(string.Join("   ", row.Cells.Cast<Microsoft.Office.Interop.Excel.Range>().Select(c => (string)c.Text)));
                }
                var text = new StringBuilder("BT /F1 9 Tf 40 800 Td 11 TL\n");
                // Each sheet gets a single page holding the sheet name and at most 69 rows of cell
                // text, with later rows dropped. Excel's PDF export instead flows onto further
                // pages and keeps the formatting.
                foreach (var line in lines.Take(70))
                {
                    text.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '\n");
                }
                pages.Add(text.Append("ET").ToString());
            }
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(pages[i]) + " >>\nstream\n" + pages[i] + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10")).Append(" 00000 n \n"));
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes(file, Encoding.ASCII.GetBytes(pdf.ToString()));
        }

        private static string TypeCode(object value) => value is double ? "n" : value is bool ? "b" : value is DateTime ? "d" : value is ExcelError ? "e" : "s";

        private static object Value(string type, string text)
        {
            switch (type)
            {
                case null: return null;
                case "n": return double.Parse(text, CultureInfo.InvariantCulture);
                case "b": return text == "1";
                case "d": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "e": return (ExcelError)int.Parse(text);
                default: return text;
            }
        }
    }
}
