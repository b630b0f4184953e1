using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    /// <summary>
    /// Encapsulate all table logic outside of PolyWorksReport
    /// Sugar syntax for sorting, filtering and tagging is exposed
    /// </summary>
    public interface IDimensionsPanelLogic
	{
		DataTable DataTable { get; set; }
		void ClearSort();

		/// <summary>
		/// Test only interface method
		/// </summary>
		void ClearTable();
		void CreateTable(List<DimensionRow> rows);
		/// <summary>
		/// displayCols maps table cells to columns, and hiddenCols marks the columns left out.
		/// </summary>
		string CreateUDFRangeAsString(int rowIndex, int colIndex, int rows, int cols, int[,] displayCols, bool[] hiddenCols);
		string GetColumnTableId(string name);
		string GetColumnTableId(int indexCol);
		Task InsertUDF(int indexRow, int indexCol, int deltaPosRow = 0, int deltaPosCol = 0);
		Task InsertUDF(string udf);
		Task InsertUDFRangeAsync(int indexRow, int indexCol, int numberRows, int numberCols, int[,] displayColumns, bool[] hiddencols);
		/// <summary>
		/// Same as InsertUDFRangeAsync, but rows and columns are swapped in the sheet.
		/// </summary>
		Task InsertUDFRangeTransposedAsync(int indexRow, int indexCol, int numberRows, int numberCols, int[,] displayColumns, bool[] hiddencols);
		void ResetFilter();
		void SetModelFilter(string txtInput);

		/// <summary>
		/// Table is sorted by its first column and according to other parameters inherited from 
		/// table state
		/// </summary>
		void Sort(bool? ascendent);
		void SortAsNumber(bool? ascendent, string columnName);
	}
}
