/*
 * Builds the dimension grid for the single feature named by Context.Feature and turns a grid cell
 * into a UDF string. GetRows loads that feature's dimensions through GetObjectDimensions.
 * GetUDFFromTable combines the context's names, the row's preferred control name, the column's
 * table id and the cell value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.TaskPane;

namespace PolyWorksObmeVo.Logic.UI.Controls
{
    public class DimensionsGridObjLogic : DimensionsGridLogic
    {
        public DimensionsGridObjLogic()
        {
        }

        public DimensionsGridObjLogic(Core.IReportWorkbook book, IDimensionsPanelLogic logic,
            IUDFBuilder builder) :
            base(book, logic, builder)
        {
        }

        protected override async Task<List<DimensionRow>> GetRows()
        {
            var dimensions = await GetObjectDimensions(Context.Feature);
            // Rows keep the order returned by GetFeatureDimensions, with no sorting, and leave
            // MeasObjId unset.
            return dimensions.Select(e => new DimensionRow {Dimension = e}).ToList();
        }

        protected override string GetUDFFromTable(int indexRow, int indexColumn)
        {
            var row = (DimensionRow) Model.DefaultView[indexRow].Row[ColNameDimension.InnerObject];
            var project = Context.ProjectName;
            var workspacep = Context.WorkspaceName;
            var piecep = Context.PieceName;
            // All rows belong to one feature, so the feature name comes from the context and not
            // from each dimension.
            var featurep = Context.FeatureName;
            var dimensionName = row.Dimension.GetPreferredControlName();
            // The table id is looked up by column index here, while the other grids look it up by
            // column name.
            var tableId = DimensionsPanel.GetColumnTableId(indexColumn);
            var cellValue = UDFProperty.GetValue(tableId, row.Dimension);
            var udf = UDFBuilder.ControlProperty(workspacep, project, piecep, featurep, dimensionName, tableId,
                cellValue);
            return udf;
        }

        private async Task<List<Dimension>> GetObjectDimensions(string id)
        {
            return await DataSource.GetFeatureDimensions(Context.Workspace, Context.Project, Context.Piece, id);
        }
    }
}
