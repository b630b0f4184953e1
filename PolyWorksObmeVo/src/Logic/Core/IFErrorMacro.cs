using PolyWorksObmeVo.Util;
using System;
using System.Globalization;
using System.Linq;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Wraps add-in formulas as =IFERROR(PW_X(...),fallback) so a workbook opened without the
    /// add-in still shows the last value, and rewrites a cell's fallback after its value changed.
    /// </summary>
    public class IFErrorMacro : IIFErrorMacro
    {
        private IReportWorkbook ReportWorkbook { get; set; }

        public IFErrorMacro(IReportWorkbook workbook)
        {
            ReportWorkbook = workbook;
        }

        /// <summary>
        /// The fallback is the value, or the error the cell shows when e is set. Text is quoted
        /// with its quotes doubled, numbers are written in invariant form, errors as #VALUE! etc.
        /// </summary>
        public static string AddIfErrorFormula(string formula, object onErrorValue, Exception e = null)
        {
            var fallback = e != null ? IntegrityUtil.CellMessage(e) : onErrorValue;
            return "=IFERROR(" + formula.TrimStart('=') + "," + ToLiteral(fallback) + ")";
        }

        public static bool StartsWithIfError(string formula)
        {
            return formula != null && formula.TrimStart('=', ' ').StartsWith("IFERROR(", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only cells that still hold the formula wrapped in IFERROR are rewritten, and only when
        /// the text changes.
        /// </summary>
        public void UpdateMacro(IFormula formula)
        {
            var sheet = ReportWorkbook.Sheets.FirstOrDefault(e => e.Id == formula.ReportSheetId);
            if (sheet == null)
            {
                return;
            }
            string current = sheet.GetCellFormula(formula.ColumnIndex, formula.RowIndex);
            var text = formula.ToStringMacroIferror(formula.Value, formula.LastError);
            if (StartsWithIfError(current) && current != text)
            {
                sheet.Worksheet.Cells[formula.RowIndex + 1, formula.ColumnIndex + 1].Formula = text;
            }
        }

        private static string ToLiteral(object value)
        {
            var error = UDF.ExcelError.GetText(value);
            if (error != null)
            {
                return error;
            }
            switch (value)
            {
                case null:
                    return "\"\"";
                case bool b:
                    return b ? "TRUE" : "FALSE";
                case string s:
                    return "\"" + s.Replace("\"", "\"\"") + "\"";
                case IConvertible c when !(value is char) && !(value is DateTime):
                    return c.ToString(CultureInfo.InvariantCulture);
                default:
                    return "\"" + value.ToString().Replace("\"", "\"\"") + "\"";
            }
        }
    }
}
