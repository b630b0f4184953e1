/*
 * Acts as the task-pane front for a dimension table. Sorting, filtering and table building go to
 * an IDimensionTableLogic, while UDFs are produced by a UDF table creator and inserted into the
 * report workbook. It supports single-cell, range, transposed-range and tab-separated text output.
 * Range methods take a hiddencols array that drops columns from the output.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Controls;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class DimensionsPanelLogic : IDimensionsPanelLogic
    {
        private IReportWorkbook ReportWorkbook { get; set; }
        private IDimensionTableLogic DimensionTable { get; set; }
        private IUDFTableCreator UDFTable { get; set; }

        public DataTable DataTable
        {
            get { return DimensionTable.DataTable;}
            set {}
        }

        /// <summary>
        /// Builds its own DimensionTableLogic with the standard dimension headers, whereas the
        /// second constructor accepts any table logic.
        /// </summary>
        public DimensionsPanelLogic(
            IReportWorkbook book,
            UDFTableCreator udfcreator)
        {
            this.ReportWorkbook = book;
            this.DimensionTable = new DimensionTableLogic(DimensionsHeaders.CreateColumns());
            this.UDFTable = udfcreator;
        }
        public DimensionsPanelLogic(
            IReportWorkbook book,
            IDimensionTableLogic table,
            IUDFTableCreator udfcreator)
        {
            this.ReportWorkbook = book;
            this.DimensionTable = table;
            this.UDFTable = udfcreator;
        }



        /// <summary>
        /// A null direction clears the sort and restores load order; true or false sorts by CharNo.
        /// </summary>
        public void Sort(bool? ascendent)
        {
            if (ascendent == null)
            {
                DimensionTable.ClearSort();
                return;
            }
            DimensionTable.Sort(ascendent.Value);
        }

        /// <summary>
        /// Follows the same null rule as Sort, but orders by the value of the named column.
        /// </summary>
        public void SortAsNumber(bool? ascendent, string columnName)
        {
            if (ascendent == null)
            {
                DimensionTable.ClearSort();
                return;
            }
            DimensionTable.SortAsNumber( ascendent.Value, columnName);
        }
        public void ClearSort()
        {
            DimensionTable.ClearSort();
        }


        public void ClearTable()
        {
            DimensionTable.Clear();
        }


        public void CreateTable(List<DimensionRow> rows)
        {
            DimensionTable.Create(rows);
        }


        /// <summary>
        /// deltaPosRow and deltaPosCol are passed unchanged to the workbook, and both default to
        /// zero.
        /// </summary>
        public async Task InsertUDF(int indexRow, int indexCol, int deltaPosRow = 0, int deltaPosCol = 0)
        {
            var udf = this.UDFTable.CreateUDFFromCell(indexRow, indexCol);

            await this.ReportWorkbook.InsertUDF(udf, deltaPosRow, deltaPosCol);
            
        }


        /// <summary>
        /// The grid has one column per column not marked hidden, and udfRange.Length is its cell
        /// count. Example: 3 rows and 4 columns with 1 hidden give a 3x3 grid of length 9.
        /// </summary>
        public async Task InsertUDFRangeAsync(
            int indexRow, 
            int indexCol, 
            int numberRows, 
            int numberCols,
            int[,] displayColumns,
            bool[] hiddencols)
        {
            
            var udfRange = this.CreateUdfTable(indexRow, indexCol, numberRows, numberCols, displayColumns, hiddencols);

            
            await ReportWorkbook.InsertUDFTableAsync(new Core.UDFTable(udfRange.Length, udfRange));
        }


        /// <summary>
        /// Inserts an already built UDF string with zero offsets.
        /// </summary>
        public async Task InsertUDF(string udf)
        {
            await this.ReportWorkbook.InsertUDF(udf, 0, 0);
            
        }

        /// <summary>
        /// Hidden columns are dropped before transposing, so 2 rows with 3 visible columns are
        /// placed as 3 rows of 2.
        /// </summary>
        public async Task InsertUDFRangeTransposedAsync(
            int indexRow, 
            int indexCol, 
            int numberRows, 
            int numberCols,
            int[,] displayColumns,
            bool[] hiddencols)
        {
            

            var udfRange = Table.Transpose(this.UDFTable.CreateUDFTable(indexRow, indexCol, numberRows, numberCols, displayColumns, hiddencols));

            await ReportWorkbook.InsertUDFTableAsync(new Core.UDFTable(udfRange.Length, udfRange));
        }

        /// <summary>
        /// Returns the grid as text, with tabs between cells and CRLF after each row.
        /// </summary>
        public string CreateUDFRangeAsString(
            int rowIndex, 
            int colIndex, 
            int rows, 
            int cols,
            int[,] displayCols,
            bool[] hiddencols)
        {
            return this.UDFTable.CreateUDFTableAsString(rowIndex, colIndex, rows, cols, displayCols, hiddencols);
        }

        private string[,] CreateUdfTable(
            int indexRow, 
            int indexCol, 
            int numberRows, 
            int numberCols,
            int[,] displayColumns,
            bool[] hiddencols)
        {
            return this.UDFTable.CreateUDFTable(indexRow, indexCol, numberRows, numberCols, displayColumns, hiddencols);
        } 

        public void SetModelFilter(string txtInput)
        {
            DimensionTable.SetFilter(txtInput);
        }

        public void ResetFilter()
        {
            DimensionTable.ResetFilter();
        } 

        public string GetColumnTableId(int indexCol)
        {
            return DimensionTable.GetObjectColumnId(indexCol);
        }

        public string GetColumnTableId(string name)
        {
            return DimensionTable.GetObjectColumnId(name);
        }

    }
}
