/*
 * Loads a report item table from the data source into a DataTable of string columns and filters
 * its rows by a text search. It turns selected cells into UDF strings that are inserted into the
 * report workbook. UpdateModel must run before the UDF methods, because cell lookups go through
 * the filtered DefaultView and the Context it stores. Single cells come from CreateUDFFromCell,
 * and range methods delegate to the UDF table creator. The parameterless constructor passes this
 * object to that creator, so the creator calls back into CreateUDFFromCell for each cell.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.Util;
using LanroVel.Inspector;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI
{
    public class ReportItemTableLogic
        : LogicBase, IUDFCreator
    {
        /// <summary>
        /// Backs Model, whose setter discards values, so the table created in Init stays the only
        /// instance.
        /// </summary>
        private DataTable DataTable { get; set; }
        private IUDFBuilder UDFBuilder { get; set; }
        public Context Context { get; set; }

        public DataTable Model
        {
            get
            {
                return DataTable;
            }
            set
            {}
        }

        private IUDFTableCreator UDFTable { get; set; }

        public ReportItemTableLogic()
            :base()
        {
            Init(new UDFBuilder(), new UDFTableCreator(this));
        }

        public ReportItemTableLogic(
            IReportWorkbook book,
            IUDFBuilder builder,
            IUDFTableCreator udfTable)
            : base(book)
        {
            this.Init(builder, udfTable);
        }

        /// <summary>
        /// Replaces the table and the Context with fresh empty ones, so calling it again drops any
        /// loaded rows.
        /// </summary>
        public void Init(IUDFBuilder builder, IUDFTableCreator udfTable)
        {
            DataTable = new DataTable();
            UDFBuilder = builder;
            Context = new Context();
            UDFTable = udfTable;
        }

        /// <summary>
        /// Update Model with ReportItemTable given by its id
        /// </summary>
        public async Task UpdateModel(string reportTableId, Context context)
        {
            // Clears the previous table's text filter so the new rows start unfiltered.
            ResetReportItemFilter();
            context.ReportItemTable = reportTableId;
            Context = context;
            // GetReportTable reads the stored Context, so Context must be assigned before this
            // call.
            var table = await this.GetReportTable(reportTableId);
            // A null result returns before clearing, so the previous rows and columns stay in
            // place.
            if(table == null)
                return;
            Model.Rows.Clear();
            Model.Columns.Clear();

            var index = 0;
            var columns = DataTable.Columns;
            // The column count comes from the first row. That first row is also added as data
            // below, so any header cells appear as an ordinary row.
            foreach (var name in table[0])
            {
                columns.Add(new DataColumn("col_" + index, typeof(string)));
                index++;
            }

            // Each inner list becomes one row, with its cells stored in order as col_0, col_1 and
            // so on.
            foreach (var item in table)
            {
                index = 0;
                var row = Model.NewRow();
                foreach (var cell in item)
                {
                    row["col_" + index] = cell;
                    index++;
                }
                Model.Rows.Add(row);
            }
        }

        /// <summary>
        /// Uses the stored Context for workspace, project and piece, and returns only the Content
        /// grid of the fetched table.
        /// </summary>
        public async Task<List<List<string>>> GetReportTable(string id)
        {
            return (await DataSource.GetReportItemTable(Context.Workspace, Context.Project, Context.Piece, id)).Content;
        }

        /// <summary>
        /// Builds one UDF for a cell as seen in the filtered view. indexRow is a position in
        /// DefaultView, so the value is read through the view. The row index written into the UDF
        /// is that row's position in the unfiltered table. Example: if a filter leaves only table
        /// rows 3 and 7, indexRow 1 reads row 7 and writes "7".
        /// </summary>
        public string CreateUDFFromCell(int indexRow, int indexColumn)
        {
            
            var Projectname = this.Context.ProjectName;
            var workspacename = this.Context.WorkspaceName;
            var pieceName = this.Context.PieceName; 
            var reportItemTableName = this.Context.ReportItemTableName;
            var column = this.DataTable.Columns[indexColumn];
            var value = DataTable.DefaultView[indexRow].Row[indexColumn].ToString();
            var originalindex = DataTable.Rows.IndexOf(DataTable.DefaultView[indexRow].Row);

            return UDFBuilder.ReportItemElement(new List<string> 
                                           {
                                               workspacename, 
                                               Projectname, 
                                               pieceName, 
                                               reportItemTableName,
                                               indexColumn.ToString(),
                                               originalindex.ToString()
                                           }, value);
        }

        /// <summary>
        /// Builds the UDF grid through the table creator and inserts it as one table.
        /// udfRange.Length is the total cell count, for example 6 for a 2x3 selection.
        /// </summary>
        public async Task InsertUDFRangeAsync(
            int indexRow, 
            int indexCol, 
            int numberRows, 
            int numberCols,
            int[,] displayCols)
        {
            
            var udfRange = this.CreateUDFTable(indexRow, indexCol, numberRows, numberCols, displayCols);
            await ReportWorkbook.InsertUDFTableAsync(new PolyWorksObmeVo.Logic.Core.UDFTable(udfRange.Length, udfRange));

            
        }

        /// <summary>
        /// Same as InsertUDFRangeAsync, except rows and columns are swapped before insertion, so a
        /// 2x3 selection is placed as 3x2.
        /// </summary>
        public async Task InsertUDFRangeTransponseAsync(
            int indexRow, 
            int indexCol, 
            int rows, 
            int cols,
            int[,] displayCols)
        {
            
            var table = this.CreateUDFTable(indexRow, indexCol, rows, cols, displayCols);

            var udfRange = Table.Transpose(table);
            await ReportWorkbook.InsertUDFTableAsync(new PolyWorksObmeVo.Logic.Core.UDFTable(udfRange.Length, udfRange));
        }

        /// <summary>
        /// Returns the grid as text, with tabs between cells and a line break after each row.
        /// </summary>
        public string CreateUDFRangeAsString(
            int rowIndex, 
            int colIndex, 
            int rows, 
            int cols,
            int[,] displayCols)
        {
            return this.UDFTable.CreateUDFTableAsString(rowIndex, colIndex, rows, cols, displayCols);
        }

        private string[,] CreateUDFTable(
            int indexRow, 
            int indexCol, 
            int numberRows, 
            int numberCols,
            int[,] displayCols)
        {
            return this.UDFTable.CreateUDFTable(indexRow, indexCol, numberRows, numberCols, displayCols);
        }

        /// <summary>
        /// Overload whose hiddencols array drops columns from the output grid.
        /// </summary>
        private string[,] CreateUDFTable(
            int indexRow, 
            int indexCol, 
            int numberRows, 
            int numberCols,
            int[,] displayCols,
            bool[] hiddencols)
        {
            return this.UDFTable.CreateUDFTable(indexRow, indexCol, numberRows, numberCols, displayCols, hiddencols);
        }

        /// <summary>
        /// Builds one RowFilter that keeps a row when any string column contains the text. Each
        /// clause has the form [col_n] LIKE '%…%' around the escaped text, and clauses are joined
        /// with OR. Only spaces are trimmed from the text, not tabs.
        /// </summary>
        public void SetModelFilter(string text)
        {
            var i = true;
            foreach (DataColumn item in Model.Columns)
            {
                if (item.DataType == typeof (string))
                {
                    // The first string column sets the filter outright, replacing any earlier one;
                    // later columns are appended.
                    if (i)
                    {
                        Model.DefaultView.RowFilter = string.Format("[" + item.ColumnName + "] LIKE '%{0}%'",
                            PreviewFilterUtil.EscapeValues(text.Trim(new char[] {' '})));
                        this.DataTable.DefaultView.RowFilter = string.Format("[" + item.ColumnName + "] LIKE '%{0}%'",
                            PreviewFilterUtil.EscapeValues(text.Trim(new char[] {' '})));
                        i = false;
                    }
                    else
                    {
                        Model.DefaultView.RowFilter +=
                            string.Format(" OR [" + item.ColumnName + "] LIKE '%{0}%'",
                                PreviewFilterUtil.EscapeValues(text.Trim(new char[] {' '})));
                        this.DataTable.DefaultView.RowFilter +=
                            string.Format(" OR [" + item.ColumnName + "] LIKE '%{0}%'",
                                PreviewFilterUtil.EscapeValues(text.Trim(new char[] {' '})));
                    }
                }
            }
        }

        /// <summary>
        /// An empty RowFilter shows every row again.
        /// </summary>
        public void ResetReportItemFilter()
        {
            Model.DefaultView.RowFilter = string.Empty;
            this.DataTable.DefaultView.RowFilter = string.Empty;
        }

        /// <summary>
        /// Returns the filter currently applied to the view, which is empty when none is set.
        /// </summary>
        public string GetFilter()
        {
            return Model.DefaultView.RowFilter;
        }

        
    }
}
