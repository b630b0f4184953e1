using PolyWorksObmeVo.Logic.Core.UDF;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Checks on cell formula texts: whether they call an add-in worksheet function, the call
    /// inside an IFERROR wrapper, and whether an argument is an id rather than a name.
    /// </summary>
    public class FormulaUtil
    {
        private static readonly List<string> UDFNames = PWFormulas.GetUDFNames();

        public bool ContainsPolyworksUDF(string formula)
        {
            return formula != null && UDFNames.Any(name => formula.IndexOf(name + "(", StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// =IFERROR(PW_X(...),fallback) gives =PW_X(...); a formula without the wrapper is
        /// returned as it is.
        /// </summary>
        public string RemoveIFErrorMacro(string formula)
        {
            if (!IFErrorMacro.StartsWithIfError(formula))
            {
                return formula;
            }
            var parsed = new FormulaParser().Parse(formula);
            return parsed.Parameters.Count > 0 ? "=" + parsed.Parameters[0] : formula;
        }

        /// <summary>
        /// The inspection application identifies its items by GUID; anything else is a name.
        /// </summary>
        public bool ParamIsId(string param)
        {
            return Guid.TryParse(param, out _);
        }
    }
}
