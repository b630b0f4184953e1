/*
 * Finds the rectangular block of a DataGridView spanned by the visible selected cells, or by every
 * visible cell when nothing is selected. GetSelectedCells gathers those cells, GetLimits finds
 * their lowest and highest row index and column display index, and GetSelectionLimits turns the
 * bounds into a start corner, a size and a map from each block position to the grid's column
 * index. The grid is set once in the constructor and read afresh on every call.
 */
using System.Collections.Generic;
using System.Windows.Forms;



namespace PolyWorksObmeVo.UI.TaskPane
{
    class GridUtils
    {
        public DataGridView Grid { get; set; }
        public GridUtils(DataGridView grid)
        {
            Grid = grid;
        }

        /// <summary>
        /// Hidden selected cells are skipped, so a selection made only of hidden cells returns an
        /// empty list rather than falling back to the whole grid.
        /// </summary>
        public List<DataGridViewCell> GetSelectedCells()

        {   
            List<DataGridViewCell> SelectedCells = new List<DataGridViewCell>();

            if (Grid.SelectedCells.Count > 0)
            {
                for (int i = 0; i < Grid.SelectedCells.Count; i++)
                {
                    if (Grid.SelectedCells[i].Visible)
                        SelectedCells.Add(Grid.SelectedCells[i]);

                }
            }
            else
            {
                SelectedCells = new List<DataGridViewCell>();
                // With no selection the whole grid is gathered in row order, taking every column
                // of each row that is visible.
                foreach (DataGridViewRow row in Grid.Rows)
                {
                    for (int i = 0; i < Grid.Columns.Count; i++)
                    {
                        if (row.Cells[i].Visible)
                            SelectedCells.Add(row.Cells[i]);
                    }
                }

            }
            return SelectedCells;

        }

        /// <summary>
        /// Columns are measured by DisplayIndex, so the block follows on-screen order. For example,
        /// selected cells in rows 3 and 4 at display indexes 1 and 3 give rowIndex 3, colIndex 1,
        /// rows 2 and cols 3.
        /// </summary>
        public void GetSelectionLimits(out int rowIndex, out int colIndex, out int cols, out int rows,out int[,] displayColumns, out bool[] hiddenCols)
        {
            var cells = GetSelectedCells();

            rowIndex = -1;
            colIndex = -1;
            rows = 0;
            cols = 0;
            var minRowIndex = int.MaxValue;
            var minColIndex = int.MaxValue;
            var maxRowIndex = 0;
            var maxColIndex = 0;

            GetLimits(cells, out minRowIndex, out minColIndex, out maxRowIndex, out maxColIndex);

            // GetLimits leaves the minimums at int.MaxValue for an empty list, so this guard keeps
            // the outputs at -1 and 0 and the arrays empty.
            if (cells.Count > 0)
            {
                rowIndex = minRowIndex;
                colIndex = minColIndex;
                rows = maxRowIndex - minRowIndex + 1;
                cols = maxColIndex - minColIndex + 1;
            }
            // Block positions with no selected cell keep -1, and a block column with no selected
            // cell at all keeps true in hiddenCols.
            displayColumns = new int[rows, cols];
            hiddenCols = new bool[cols];
            for (int i = 0; i < cols; i++)
            {
                hiddenCols[i] = true;
            }
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    displayColumns[i, j] = -1;
                }
            }
            foreach (DataGridViewCell cell in cells)
            {
                // The stored value is ColumnIndex, so callers can reach the grid column behind
                // each displayed position.
                displayColumns[cell.RowIndex - rowIndex, cell.OwningColumn.DisplayIndex - colIndex] = cell.ColumnIndex;
                hiddenCols[cell.OwningColumn.DisplayIndex - colIndex] = false;
            }
        }

        /// <summary>
        /// For callers that don't need to know which block columns are empty.
        /// </summary>
        public void GetSelectionLimits(out int rowIndex, out int colIndex, out int cols, out int rows, out int[,] displayColumns)
        {
            bool[] _;
            GetSelectionLimits(out rowIndex, out colIndex, out cols, out rows, out displayColumns, out _);
        }

        /// <summary>
        /// Maximums start at 0, which is safe because row and display indexes are never negative.
        /// </summary>
        private void GetLimits(List<DataGridViewCell> cells, out int minRowIndex, out int minColIndex, out int maxRowIndex, out int maxColIndex) 
        {
            minRowIndex = int.MaxValue;
            minColIndex = int.MaxValue;
            maxRowIndex = 0;
            maxColIndex = 0;

            foreach (DataGridViewCell cell in cells)
            {

                if (cell.RowIndex < minRowIndex)
                {
                    minRowIndex = cell.RowIndex;
                }
                if (cell.OwningColumn.DisplayIndex < minColIndex)
                {
                    minColIndex = cell.OwningColumn.DisplayIndex;
                }
                if (cell.RowIndex > maxRowIndex)
                {
                    maxRowIndex = cell.RowIndex;
                }
                if (cell.OwningColumn.DisplayIndex > maxColIndex)
                {
                    maxColIndex = cell.OwningColumn.DisplayIndex;
                }
                
            }
            
        }
    }
}
