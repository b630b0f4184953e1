/*
 * Rewrites the UDFs that lie fully inside a selected range so they use a new input, and returns
 * their new formula text as a grid laid out like the range.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Util;
using System.Collections.Generic;
using System.Linq;

namespace PolyWorksObmeVo.Logic.Core
{
    public class ReplaceInput : LogicBase
    {
        public ReplaceInput(IReportWorkbook workbook) : base(workbook) { }

        public string[,] CreateReplacedUDFs(RangeSelection inputRange, PieceBase newInput)
        {
            List<IFormula> UDFs = ReportWorkbook.ActiveSheet.GetFormulas()
                .Where(e => inputRange.Contains(e.Cell.ColumnFirst, e.Cell.RowFirst, e.Cell.ColumnLast, e.Cell.RowLast)).ToList();

            // The grid has one slot per cell, and each UDF's text goes at the offset of its
            // top-left cell from the range's first cell. For example, a UDF at row 4, column 2 in
            // a range starting at row 3, column 2 lands at [1, 0]. Cells without a UDF stay null.
            var cols = inputRange.IndexLastColumn - inputRange.IndexFirstColumn + 1;
            string[,] originalFormulas = new string[inputRange.IndexLastRow - inputRange.IndexFirstRow + 1, cols];

            foreach (var udf in UDFs)
            {
                var indexRow = udf.Cell.RowFirst - inputRange.IndexFirstRow;
                var indexCol = udf.Cell.ColumnFirst - inputRange.IndexFirstColumn;
                var newFormula = udf.ReplaceInput(newInput).ToString();
                originalFormulas[indexRow, indexCol] = newFormula;
            }

            return originalFormulas;
        }
    }
}
