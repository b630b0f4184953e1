/*
 * Wraps a cell's formula text in an IFERROR formula built from the pending formula's value. Null
 * text, or text that already starts with IFERROR, is returned unchanged.
 */
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Logic
{
    public class IfErrorCreator : IPendingFormulaCreator
    {
        public string CreateString(string currentCellText, PendingFormula udf)
        {
            string formulaText = currentCellText;

            if (formulaText != null && !IFErrorMacro.StartsWithIfError(formulaText))
            {
                formulaText = IFErrorMacro.AddIfErrorFormula(formulaText, udf.Value, null);
            }
            return formulaText;
        }
    }
}
