using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Cell error values: the COM interface gives an error cell's value as an Int32 code (CVErr),
    /// Excel-DNA as an ExcelDna.Integration.ExcelError value.
    /// </summary>
    public static class ExcelError
    {
        private static readonly Dictionary<int, string> Codes = new Dictionary<int, string>
        {
            { -2146826288, "#NULL!" },
            { -2146826281, "#DIV/0!" },
            { -2146826273, "#VALUE!" },
            { -2146826265, "#REF!" },
            { -2146826259, "#NAME?" },
            { -2146826252, "#NUM!" },
            { -2146826246, "#N/A" }
        };

        private static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            { "ExcelErrorNull", "#NULL!" },
            { "ExcelErrorDiv0", "#DIV/0!" },
            { "ExcelErrorValue", "#VALUE!" },
            { "ExcelErrorRef", "#REF!" },
            { "ExcelErrorName", "#NAME?" },
            { "ExcelErrorNum", "#NUM!" },
            { "ExcelErrorNA", "#N/A" }
        };

        /// <summary>
        /// True for a CVErr code, the only error form that System.Runtime.InteropServices.ErrorWrapper
        /// accepts.
        /// </summary>
        public static bool IsExcelError(object value)
        {
            return value is int code && Codes.ContainsKey(code);
        }

        /// <summary>
        /// The error as written in a formula (#VALUE!, #N/A, ...), or null when value is no error.
        /// </summary>
        public static string GetText(object value)
        {
            if (IsExcelError(value))
            {
                return Codes[(int)value];
            }
            if (value is System.Runtime.InteropServices.ErrorWrapper wrapper)
            {
                return GetText(wrapper.ErrorCode);
            }
            if (value is ExcelDna.Integration.ExcelError)
            {
                return Names.TryGetValue(value.ToString(), out var text) ? text : "#VALUE!";
            }
            return null;
        }
    }
}
