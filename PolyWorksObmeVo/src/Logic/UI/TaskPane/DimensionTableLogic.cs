/*
 * Keeps a list of DimensionRow objects and renders them into a TableModel's DataTable. The table
 * has one column per property of the first dimension, a column holding the row object itself, and
 * an autoincrement column. Create must run first to build the columns. The sort methods then
 * rebuild only the rows from a reordered copy, while Dimensions keeps the original order so that
 * ClearSort can restore it. Filtering works on the table's default view and matches text in any
 * string column.
 */
using PolyWorksObmeVo.Logic.UI.Controls;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Util;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class DimensionTableLogic : IDimensionTableLogic
    {

        /// <summary>
        /// Effectively read-only: the setter discards values, and the table belongs to TableModel.
        /// </summary>
        public DataTable DataTable
        {
            get { return this.TableModel.Table; }
            set {}
        }
        private List<DimensionRow> Dimensions;
        private TableModel TableModel { get; set; }
        private List<ColumnModel> MandatoryColums { get; set; }

        public DimensionTableLogic()
        {
            this.Init(DimensionsHeaders.CreateColumns());
        }
        public DimensionTableLogic(List<ColumnModel> requiredCols)
        {
            this.Init(requiredCols);
        }
        private void Init(List<ColumnModel> requiredCols)
        {
            this.MandatoryColums = requiredCols;
            this.TableModel = new TableModel();
            this.TableModel.RequiredColumns = requiredCols;
            this.Dimensions = new List<DimensionRow>();
        }

        /// <summary>
        /// Columns come from the first dimension's properties, so all dimensions are expected to
        /// share its type. Null or empty input throws after the table has already been cleared.
        /// </summary>
        public void Create(List<DimensionRow> dimensions)
        {
            this.Dimensions = dimensions;
            this.TableModel.Clear();
            if (this.Dimensions == null || this.Dimensions.Count == 0)
            {
                // table is already clear
                throw new System.Exception();
            }

            // Create Column
            this.TableModel.AddColumsFromObject(this.Dimensions[0].Dimension);
            // Stores the DimensionRow object itself, so each table row carries its source object.
            this.TableModel.AddColumn(ColNameDimension.InnerObject, typeof(DimensionRow));
            this.TableModel.AddAutoincrementColumn();
            // Create Rows
            this.CreateRows(this.Dimensions);
        }

        public void Sort(bool ascendent = true)
        {
            // Orders by CharNo using CharNoComparer. The result is a new list, so Dimensions keeps
            // its load order.
            var list = Dimensions.OrderBy(e => e.Dimension.CharNo, new CharNoComparer(ascendent)).ToList();
            CreateRows(list);
        }

        /// <summary>
        /// Sorts by the property path held in the named column's Id. A plain Id is read directly by
        /// reflection, while a dotted Id such as A.B walks nested properties through
        /// GetPropertyValue.
        /// </summary>
        public void SortAsNumber(bool ascendent = true, string columnName = "")
        {
            var columnId = MandatoryColums.FirstOrDefault(r => r.Name == columnName).Id;
            string[] values = columnId.Split('.');
            List<DimensionRow> list = new List<DimensionRow>();
            if (values.Length == 1)
            {
                list = ascendent
                    ? Dimensions.OrderBy(e => e.Dimension.GetType().GetProperty(columnId).GetValue(e.Dimension, null)).ToList()
                    : Dimensions.OrderByDescending(e => e.Dimension.GetType().GetProperty(columnId).GetValue(e.Dimension, null)).ToList();
            }
            else if (values.Length > 1)
            {
                list = ascendent
                    ? Dimensions.OrderBy(e => this.GetPropertyValue(e.Dimension, columnId)).ToList()
                    : Dimensions.OrderByDescending(e => this.GetPropertyValue(e.Dimension, columnId)).ToList();
            }
            CreateRows(list);
        }
        public void ClearSort()
        {
            CreateRows(this.Dimensions);
        }

        public void Clear()
        {
            this.TableModel.Clear();
            this.Dimensions = new List<DimensionRow>();
        }

        public string GetObjectColumnId(string name)
        {
            return this.TableModel.GetObjectColumnId(name);
        }

        public string GetObjectColumnId(int indexCol)
        {
            return this.TableModel.GetObjectColumnId(indexCol);
        }

        /// <summary>
        /// Joins one LIKE clause per string column with OR, so a row is kept when any text column
        /// contains the filter. Only spaces are trimmed from the filter.
        /// </summary>
        public void SetFilter(string filter)
        {
            var table = this.DataTable;
            var i = true;
            foreach (DataColumn item in table.Columns)
            {
                if (item.DataType == typeof(string))
                {
                    // The first clause replaces any earlier filter instead of appending to it.
                    if (i)
                    {
                        table.DefaultView.RowFilter = string.Format("[" + item.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(filter.Trim(new[] { ' ' })));
                        i = false;
                    }
                    else
                    {
                        table.DefaultView.RowFilter += string.Format(" OR [" + item.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(filter.Trim(new[] { ' ' })));
                    }
                }
            }
        }

        public string GetFilter()
        {
            return this.DataTable.DefaultView.RowFilter;
        }

        public void ResetFilter()
        {
            this.DataTable.DefaultView.RowFilter = string.Empty;
        }

        // Auxiliary methods
        private void CreateRows(List<DimensionRow> dimensions)
        {
            this.TableModel.ClearRows();
            
            foreach (var dimension in dimensions)
            {
                DataRow dataRow = this.TableModel.AddRowFromObject(dimension.Dimension);
                dataRow[ColNameDimension.InnerObject] = dimension;
            }
        }

        /// <summary>
        /// Walks a dotted path one property at a time; for example, A.B reads A and then B from A's
        /// value. A null value or a missing property along the path raises NullReferenceException,
        /// which is caught and returned as null.
        /// </summary>
        private object GetPropertyValue(object obj, string propertyName)
        {
            try
            {
                foreach (var info in propertyName.Split('.').Select(s => obj.GetType().GetProperty(s)))
                    obj = info.GetValue(obj, null);
                return obj;
            }
            catch (System.NullReferenceException)
            {
                return null;
            }
        }
    }
}
