/*
 * Builds dimension grid rows for every measurement object of the current workspace, project and
 * piece, and turns a grid cell into a UDF string. GetRows goes through the objects one at a time.
 * It collects each object's feature dimensions, tags them with the object's id, and sorts all rows
 * by CharNo. GetUDFFromTable reads a row back from the panel's table view. It then passes the
 * context names, the dimension's own object name, the column's table id and the cell value to the
 * UDF builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Logic.UI.Controls
{
    public class DimensionsGridCVAllLogic : DimensionsGridLogic
    {
        public DimensionsGridCVAllLogic()
        {
        }

        public DimensionsGridCVAllLogic(Core.IReportWorkbook book, IDimensionsPanelLogic logic,
            IUDFBuilder builder) :
            base(book, logic, builder)
        {
        }

        protected override async Task<List<DimensionRow>> GetRows()
        {
            var all = new List<DimensionRow>();
            var objs = await DataSource.GetMeasurementObjects(Context.Workspace, Context.Project, Context.Piece);
            // Objects are fetched in sequence, and each one is awaited before the next. If one
            // object fails, the error is logged and only that object's dimensions are left out;
            // the other objects still load.
            foreach (var obj in objs)
            {
                try
                {
                    var dims = await DataSource.GetFeatureDimensions(Context.Workspace, Context.Project, Context.Piece,
                        obj.Id);
                    // MeasObjId records which measurement object each row came from, since rows
                    // from many objects end up in one grid.
                    dims.ForEach(g => { all.Add(new DimensionRow {Dimension = g, MeasObjId = obj.Id}); });
                }
                catch (Exception ex)
                {
                    Log.LogEntry("Error AllControlsLogic Getting AllControls", ex);
                }
            }

            // Sorting runs after every object has been gathered, so rows from different objects
            // mix by CharNo instead of staying grouped per object.
            all = all.OrderBy(e => e.Dimension.CharNo, new IntegerInStringComparer()).ToList();

            // An empty result, including every object failing, ends in CV_NoControl instead of an
            // empty grid.
            if (all == null || all.Count == 0)
            {
                throw new CustomException(CustomException.ManagedException.CV_NoControl);
            }

            return all;
        }

        protected override string GetUDFFromTable(int indexRow, int indexColumn)
        {
            // defensive programming
            if (indexRow >= DimensionsPanel.DataTable.Rows.Count)
            {
                return string.Empty;
            }

            // defensive programming
            if (indexColumn >= DimensionsPanel.DataTable.Columns.Count)
            {
                return string.Empty;
            }

            var column = DimensionsPanel.DataTable.Columns[indexColumn];
            var projectp = Context.ProjectName;
            var workspacep = Context.WorkspaceName;
            var piecep = Context.PieceName;
            var dimensionRow =
                (DimensionRow) DimensionsPanel.DataTable.DefaultView[indexRow].Row[ColNameDimension.InnerObject];
            // Rows here span many objects, so the feature name comes from each row's dimension,
            // not from the context.
            var featurep = dimensionRow.Dimension.ObjectName;
            var dimensionName = dimensionRow.Dimension.GetPreferredControlName();
            // The column is matched to its table id by column name. The cell value is then read
            // from the dimension for that table id.
            var tableId = DimensionsPanel.GetColumnTableId(column.ColumnName);
            var cellValue = UDFProperty.GetValue(tableId, dimensionRow.Dimension);
            var udf = UDFBuilder.ControlProperty(workspacep, projectp, piecep, featurep, dimensionName,
                tableId, cellValue);
            return udf;
        }
    }
}
