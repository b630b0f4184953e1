/*
 * Holds process-wide view state in static members. Column display, order, width and sort settings
 * live in the shared Preferences object, while row heights live in a separate in-memory list.
 * Register methods add an entry only once. The Update and Display methods change an existing entry
 * and silently ignore unknown names or ids. Clear empties both lists but leaves the sort setting.
 */
using PolyWorksObmeVo;
using PolyWorksObmeVo.Logic.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Util
{
	public class SessionManager
    {
        public static RLPreferences Preferences { get; set; } = new RLPreferences();

        /// <summary>
        /// Row entries are kept apart from Preferences, keyed by their Index.
        /// </summary>
        private static List<RowFilters> _Rows = new List<RowFilters>();

        /// <summary>
        /// Returns the first column in list order whose name contains the given text, so "Width"
        /// also matches "Width (1)".
        /// </summary>
        private static ColumnFilters FindColumnByName(string columnName)
        {
            // We cannot search for exact column name since FlowView add " (SortIndex)" next to the column name
            return Preferences.ColumnFilters
                .FirstOrDefault(h => h.ColumnName.Contains(columnName));
        }

        private static RowFilters FindRowById(int id)
        {
            return _Rows.FirstOrDefault(h => h.Index.Equals(id));
        }

        public static void SortChange(string columnName, SortOrder sortMode)
        {
            Preferences.ColumnSorted.ColumnName = columnName;
            Preferences.ColumnSorted.Sorting = sortMode;
        }

        public static ColumnSorted GetColumnSorted()
        {
            return Preferences.ColumnSorted;
        }

        /// <summary>
        /// Skips the add when any registered name already contains this name.
        /// </summary>
        public static void RegisterColumn(ColumnFilters col)
        {
            if (FindColumnByName(col.ColumnName) == null)
            {
                Preferences.ColumnFilters.Add(col);
            }
        }

        public static void RegisterRow(RowFilters row)
        {
            if (FindRowById(row.Index) == null)
            {
                _Rows.Add(row);
            }
        }

        /// <summary>
        /// An empty name returns early, since Contains with an empty string would match the first
        /// column.
        /// </summary>
        public static void DisplayColumn(ColumnFilters col)
        {
            if (string.IsNullOrEmpty(col.ColumnName))
            {
                return;
            }

            var selectedColumn = FindColumnByName(col.ColumnName);

            if (selectedColumn != null)
            {
                selectedColumn.IsDisplayed = col.IsDisplayed;
            }
        }

        /// <summary>
        /// Unregistered columns count as displayed.
        /// </summary>
        public static bool IsColumnDisplayed(string columnName)
        {
            var selectedColumn = FindColumnByName(columnName);

            return selectedColumn == null || selectedColumn.IsDisplayed;
        }

        public static List<string> GetHiddenColumnsNames()
        {
            var hidden = new List<string>();

            foreach (var item in Preferences.ColumnFilters)
            {
                if (!item.IsDisplayed)
                {
                    hidden.Add(item.ColumnName);
                }
            }

            return hidden;
        }

        /// <summary>
        /// Returns the live list, so callers' changes alter Preferences directly.
        /// </summary>
        public static List<ColumnFilters> GetColumnsFilters()
        {
            return Preferences.ColumnFilters;
        }

        public static List<RowFilters> GetRowsFilters()
        {
            return _Rows;
        }

        public static void UpdateIndex(string colName, int colIndex)
        {
            var selectedColumn = FindColumnByName(colName);

            if (selectedColumn != null)
            {
                selectedColumn.DisplayIndex = colIndex;
            }
        }

        public static void UpdateWidth(string colName, int width)
        {
            var selectedColumn = FindColumnByName(colName);

            if (selectedColumn != null)
            {
                selectedColumn.Width = width;
            }
        }

        /// <summary>
        /// Ids are matched exactly, unlike column names.
        /// </summary>
        public static void UpdateHeight(int id, int height)
        {
            var selectedRow = FindRowById(id);

            if (selectedRow != null)
            {
                selectedRow.Height = height;
            }
        }

        /// <summary>
        /// Sort column and order are left as they are.
        /// </summary>
        public static void Clear()
        {
            Preferences.ColumnFilters.Clear();
            _Rows.Clear();
        }
	}
}
