using Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Gives the rows of the destination the heights of the origin's used rows; pasting copies
    /// values, formats and column widths but not row heights.
    /// </summary>
    public class SheetCopy : ISheetCopy
    {
        public void CopyRowsHeight(Worksheet origin, Worksheet destiny)
        {
            var used = origin.UsedRange;
            for (int row = used.Row; row < used.Row + used.Rows.Count; row++)
            {
                destiny.Rows[row].RowHeight = origin.Rows[row].RowHeight;
            }
        }
    }
}
