/*
 * Builds the dimension grid from one control view, chosen by Context.ControlView, and turns a grid
 * cell into a UDF string. GetRows asks GetControlView for the view and its dimensions, then wraps
 * each dimension in a row. GetUDFFromTable reads the row back through Model's default view. It
 * combines the context names, the dimension's object name, the column's table id and the cell
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PWInspector.Common.Util;

namespace PolyWorksObmeVo.Logic.UI.Controls
{
    public class DimensionsGridCVLogic : DimensionsGridLogic
    {
        public DimensionsGridCVLogic()
        {
        }

        public DimensionsGridCVLogic(Core.IReportWorkbook book, IDimensionsPanelLogic logic,
            IUDFBuilder builder) :
            base(book, logic, builder)
        {
        }

        protected override async Task<List<DimensionRow>> GetRows()
        {
            var controlView = await GetControlView(Context.ControlView);

            // An empty dimension list is treated as an error. Which exception is thrown depends
            // only on whether Context.ControlViewSnapshot equals "".
            if (controlView == null || controlView.listDimensions.Count <= 0)
            {
                throw Context.ControlViewSnapshot == ""
                    ? new CustomException(CustomException.ManagedException.CV_NoItemsNoSnaps)
                    : new CustomException(CustomException.ManagedException.CV_NoItems);
            }

            // Rows keep the control view's dimension order and leave MeasObjId unset.
            return controlView
                .listDimensions
                .Select(e => new DimensionRow {Dimension = e})
                .ToList();
        }

        protected override string GetUDFFromTable(int indexRow, int indexCol)
        {
            // There is no range check here, so an index outside the table or the view fails in the
            // indexer.
            var column = DimensionsPanel.DataTable.Columns[indexCol];
            var projectp = Context.ProjectName;
            var workspacep = Context.WorkspaceName;
            var piecep = Context.PieceName;
            var dimensionRow = (DimensionRow) Model.DefaultView[indexRow].Row[ColNameDimension.InnerObject];
            var tableId = DimensionsPanel.GetColumnTableId(column.ColumnName);
            var cellValue = UDFProperty.GetValue(tableId, dimensionRow.Dimension);
            var featurep = dimensionRow.Dimension.ObjectName;
            var dimensionName = dimensionRow.Dimension.GetPreferredControlName();

            var udf = UDFBuilder.ControlProperty(workspacep, projectp, piecep, featurep, dimensionName,
                tableId, cellValue);
            return udf;
        }

        private async Task<ControlView> GetControlView(string id)
        {
            // The view and its dimensions come from two separate awaited calls with the same id.
            // The new ControlView is filled from the first result through Objects.CopyEqualProps,
            // then gets the second result as listDimensions.
            var cv = await DataSource.GetControlView(Context.Workspace, Context.Project,
                Context.Piece, id);
            var dimensions = await DataSource.GetControlViewDimensions(Context.Workspace, Context.Project,
                Context.Piece, id);

            var controlView = new ControlView();
            Objects.CopyEqualProps(controlView, cv);
            controlView.listDimensions = dimensions;
            return controlView;
        }
    }
}
