/*
 * Builds grids of UDF strings for a rectangular selection by asking an IUDFCreator for each cell,
 * and can flatten a grid to tab-separated text. displayColumns maps each selected position to a
 * column index in the creator's table. A value of -1 marks a position with no column, and that
 * position gets an empty string.
 */
using System.Linq;
using System.Text;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class UDFTableCreator : IUDFTableCreator
    {

        private IUDFCreator Creator { get; set; }

        public UDFTableCreator(IUDFCreator creator)
        {
            Creator = creator;
        }

        /// <summary>
        /// The output has the same size as the selection. Each cell's row is indexRow plus its
        /// offset, and its column is read from displayColumns; for example, indexRow 5 with
        /// displayColumns[1,0] = 2 asks for cell (6, 2).
        /// </summary>
        public string[,] CreateUDFTable(
            int indexRow,
            int indexCol,
            int numberRows,
            int numberCols,
            int[,] displayColumns)
        {
            
            var udfRange = new string[numberRows, numberCols];

            for (var row = 0; row < numberRows; row++)
            {
                for (var col = 0; col < numberCols; col++)
                {
                    // if displayColumns is equal to -1 the view does not contain the column, need empty udf
                    if (displayColumns[row, col] > -1)
                    {
                        udfRange[row, col] = Creator.CreateUDFFromCell(indexRow + row, displayColumns[row, col]);
                    }
                    else
                    {
                        udfRange[row, col] = string.Empty;
                    }
                }
            }
            return udfRange;
        }

        /// <summary>
        /// hiddenCols is indexed by selection column and needs at least numberCols entries. The
        /// output width is the number of false entries in the whole array, and mindex packs visible
        /// columns to the left. Example: hiddenCols {false, true, false} gives width 2, with
        /// selection columns 0 and 2 landing in output columns 0 and 1.
        /// </summary>
        public string[,] CreateUDFTable(
            int indexRow,
            int indexCol,
            int numberRows,
            int numberCols,
            int[,] displayColumns,
            bool[] hiddenCols)
        {
            var count = hiddenCols.Where(e => e == false).Count();
            var udfRange = new string[numberRows, count];
            var mindex = 0;

            for (var row = 0; row < numberRows; row++)
            {
                mindex = 0;
                for (var col = 0; col < numberCols; col++)
                {
                    // if displayColumns is equal to -1 the view does not contain the column, need empty udf
                    if (!hiddenCols[col])
                    {
                        if (displayColumns[row, col] > -1)
                        {
                            udfRange[row, mindex] = Creator.CreateUDFFromCell(indexRow + row, displayColumns[row, col]);
                        }
                        else
                        {
                            udfRange[row, mindex] = string.Empty;
                        }
                        mindex++;
                    }
                }
            }
            return udfRange;
        }

        public string CreateUDFTableAsString(
            int rowIndex, 
            int colIndex, 
            int rows, 
            int cols,
            int[,] displayCols)
        {
            var udfRange = this.CreateUDFTable(rowIndex, colIndex, rows, cols, displayCols);
            return this.CreateTableString(udfRange);

        }
        public string CreateUDFTableAsString(
            int rowIndex, 
            int colIndex, 
            int rows, 
            int cols,
            int[,] displayCols,
            bool[] hiddencols)
        {
            var udfRange = this.CreateUDFTable(rowIndex, colIndex, rows, cols, displayCols, hiddencols);
            return this.CreateTableString(udfRange);

        }

        /// <summary>
        /// Passes straight through to the creator, so this class can also supply single-cell UDFs.
        /// </summary>
        public string CreateUDFFromCell(
                        int indexCellRow, 
                        int indexCellCol)
        {
           return Creator.CreateUDFFromCell(indexCellRow, indexCellCol);
        }

        /// <summary>
        /// Tabs separate cells within a row, and every row, including the last, ends with CRLF. A
        /// 2x2 grid of a, b, c, d gives the line a-tab-b, then the line c-tab-d. An empty grid
        /// gives an empty string.
        /// </summary>
        private string CreateTableString(string[,] udfs)
        {
            if (udfs.Length == 0)
                return string.Empty;
            var row = udfs.GetUpperBound(0) + 1;
            var col = udfs.GetUpperBound(1) + 1;
            var builder = new StringBuilder();

            for (var indexrow = 0; indexrow < row; indexrow++)
            {
                for (var indexcol = 0; indexcol < col; indexcol++)
                {
                    builder.Append(udfs[indexrow, indexcol]);
                    if (indexcol < col - 1)
                    {
                        builder.Append("\t");
                    }
                }
                builder.Append("\r\n");
            }

            return builder.ToString();
        }
    }
}
