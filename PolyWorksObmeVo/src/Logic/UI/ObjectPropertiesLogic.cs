/*
 * Loads a measurement object from the data source into Properties, keeping the workspace, project
 * and piece context it was looked up with, and passes UDF text on to the report workbook.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PWInspector.Common.Models;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.UI
{
    public class ObjectPropertiesLogic : LogicBase
    {
        public MeasurementObject Properties { get; set; }
        public Context Context { get; set; }
        public string ObjectName { get; set; }

        public ObjectPropertiesLogic() { }
        public ObjectPropertiesLogic(IReportWorkbook wb) : base(wb) { }

        async Task<MeasurementObject> GetObject(string wk, string pj, string pi, string obj)
        {
           return  await DataSource.GetMeasurementObject(wk, pj, pi, obj);

        }

        /// <summary>
        /// Context is assigned before the await, so it holds the new context even when the fetch
        /// throws; the id is looked up within that context's workspace, project and piece.
        /// </summary>
        public async Task UpdatePropertiesModel(string id, Context ctx)
        {
            Context = ctx;
             Properties = await GetObject(ctx.Workspace, ctx.Project, ctx.Piece, id);
        }

        public async Task InsertUDF(string udf)
        {
            await ReportWorkbook.InsertUDF(udf, 0, 0);
        }
    }
}
