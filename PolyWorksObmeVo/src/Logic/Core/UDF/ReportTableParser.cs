using System.Globalization;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Reads the numbers of report table cells, which come as text: invariant form first, then
    /// the user's culture (e.g. "1,5" with a French decimal comma).
    /// </summary>
    public static class ReportTableParser
    {
        public static bool TryParse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }
    }
}
