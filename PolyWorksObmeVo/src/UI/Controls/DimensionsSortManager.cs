using System;
using System.Data;
using System.Windows.Forms;
using PolyWorksObmeVo.Logic.UI.Controls;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.UI.Controls
{
    /// <summary>
    /// Sorts the dimensions grid through its logic: the characteristic number column with the
    /// CharNo order, every other column by value. The saved sort is applied again after each
    /// rebind.
    /// </summary>
    public class DimensionsSortManager
    {
        private DataGridView Grid { get; set; }
        private Action<bool?> Sort { get; set; }
        private Func<DataTable> Model { get; set; }
        private Action<bool?, string> SortAsNumber { get; set; }

        public DimensionsSortManager(DataGridView grid, Action<bool?> sort, Func<DataTable> model, Action<bool?, string> sortAsNumber)
        {
            Grid = grid;
            Sort = sort;
            Model = model;
            SortAsNumber = sortAsNumber;
        }

        /// <summary>
        /// Columns sort only through this manager; the sort saved in the session is applied.
        /// </summary>
        public void Start()
        {
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            var sorted = SessionManager.GetColumnSorted();
            if (sorted != null && sorted.Sorting != SortOrder.None && Grid.Columns.Contains(sorted.ColumnName))
            {
                Apply(Grid.Columns[sorted.ColumnName], sorted.Sorting);
            }
        }

        public void SortColumn(int colIndex, SortOrder order)
        {
            if (colIndex < 0 || colIndex >= Grid.Columns.Count)
            {
                return;
            }
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                column.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            Apply(Grid.Columns[colIndex], order);
        }

        private void Apply(DataGridViewColumn column, SortOrder order)
        {
            if (Model() == null || Model().Rows.Count == 0)
            {
                return;
            }
            bool? ascending = order == SortOrder.None ? (bool?)null : order == SortOrder.Ascending;
            try
            {
                if (column.Name == new DimensionsHeaders().CharNo.Name)
                {
                    Sort(ascending);
                }
                else
                {
                    SortAsNumber(ascending, column.Name);
                }
                column.HeaderCell.SortGlyphDirection = order;
            }
            catch (Exception ex)
            {
                // Columns read from custom properties have no sort of their own.
                Log.LogEntry(ex);
            }
        }
    }
}
