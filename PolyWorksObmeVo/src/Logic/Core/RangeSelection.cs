/*
 * Describes a rectangular block of cells by inclusive first and last row and column indexes. It
 * also gives derived row and column counts and containment tests used to pick out the formulas
 * inside a selection.
 */
using System.Collections.Generic;
using System.Linq;

namespace PolyWorksObmeVo.Logic.Core
{
    public class RangeSelection
    {
        /// <summary>
        /// Gets the index of the first column.
        /// </summary>
        public int IndexFirstColumn { get; set; }

        /// <summary>
        /// Gets the index of the first row.
        /// </summary>
        public int IndexFirstRow { get; set; }

        /// <summary>
        /// Gets or sets the index of the last column.
        /// </summary>
        public int IndexLastColumn { get; set; }

        /// <summary>
        /// Gets or sets the index of the last row.
        /// </summary>
        public int IndexLastRow { get; set; }
        /// <summary>
        /// Counts are inclusive: rows 2 to 5 give 4 rows, and a single-cell range gives 1.
        /// </summary>
        public int Rows { get => IndexLastRow - IndexFirstRow + 1; private set { } }
        public int Cols { get => IndexLastColumn - IndexFirstColumn + 1; private set { } }

        public RangeSelection()
        {
            IndexFirstColumn = 0;
            IndexFirstRow = 0;
            IndexLastColumn = 0;
            IndexLastRow = 0;
        }

        /// <summary>
        /// Builds a one-cell range at the given row and column.
        /// </summary>
        public RangeSelection(int indexRow, int indexCol)
        {
            IndexFirstRow = indexRow;
            IndexFirstColumn = indexCol;
            IndexLastRow = indexRow;
            IndexLastColumn = indexCol;
        }

        /// <summary>
        /// Measures from the given range's first row and column to the largest row and column index
        /// among the formulas; for example, a first row of 3 and a largest row of 7 give 5. The
        /// returned range starts at zero and holds these extents in its last-row and last-column
        /// fields.
        /// </summary>
        public static RangeSelection CalculateCellRange(RangeSelection rannge, List<IFormula> formulas)
        {
            var maxRow = formulas.Max(y => y.RowIndex);
            var maxCol = formulas.Max(y => y.ColumnIndex);
            var rows = maxRow - rannge.IndexFirstRow + 1;
            var cols = maxCol  - rannge.IndexFirstColumn + 1;
            var result = new RangeSelection() 
            {
                 IndexLastRow = rows,
                 IndexLastColumn = cols,
            };
            return result;
        }

        /// <summary>
        /// Wraps the four bounds, given in column-row order, in a range and runs the same inclusive
        /// test.
        /// </summary>
        internal bool Contains(int indexColumnFirst, int indexRowFirst, int indexColumnLast, int indexRowLast)
        {
            RangeSelection o = new()
            {
                IndexFirstColumn = indexColumnFirst,
                IndexLastColumn = indexColumnLast, 
                IndexFirstRow = indexRowFirst,
                IndexLastRow = indexRowLast
            };
            return this.Contains(o);
        }

        /// <summary>
        /// True when o lies entirely within this range, borders included, so a range contains
        /// itself.
        /// </summary>
        internal bool Contains(RangeSelection o)
        {
            return (this.IndexFirstColumn <= o.IndexFirstColumn
                && this.IndexFirstRow <= o.IndexFirstRow
                && this.IndexLastColumn >= o.IndexLastColumn
                && this.IndexLastRow >= o.IndexLastRow);
        }
    }
}
