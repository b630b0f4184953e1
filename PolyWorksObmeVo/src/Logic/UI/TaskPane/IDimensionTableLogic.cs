using System.Collections.Generic;
using System.Data;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
	/// <summary>
	/// Holds the dimensions table with its filter and sort state.
	/// </summary>
	public interface IDimensionTableLogic
	{
		DataTable DataTable { get; set; }
		void Clear();
		void ClearSort();
		void Create(List<DimensionRow> dimensions);
		string GetObjectColumnId(string name);
		string GetObjectColumnId(int indexCol);
		void ResetFilter();
		void SetFilter(string filter);

		/// <summary>
		/// Table is sorted by its first column and according to other parameters
		/// </summary>
		void Sort(bool ascendent = true);
		/// <summary>
		/// Sorts by numeric value rather than by text; an empty columnName falls back to the first
		/// column.
		/// </summary>
		void SortAsNumber(bool ascendent = true, string columnName = "");
	}
}
