/*
 * Copies row heights from an origin worksheet onto a destination worksheet.
 */
using Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface ISheetCopy
    {
        void CopyRowsHeight(Worksheet origin, Worksheet destiny);
    }
}
