/*
 * Holds a project's properties for a UI view: RefreshModelAsync keeps the context, fetches the
 * project from DataSource and copies it into a new Model, which GetListProperties returns.
 */
using System;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using PWInspector.Common.Models;
using PWInspector.Common.Util;

namespace PolyWorksObmeVo.Logic.UI {
    public class ProjectPropertiesLogic : LogicBase, IProjectPropertiesLogic {
        public LanroVel.Inspector.Project Model { get; set; }
        Context Ctx { get; set; }

        public ProjectPropertiesLogic() {
            Init();
        }

        public ProjectPropertiesLogic(IReportWorkbook wb) : base(wb) {
            Init();
        }

        /// <summary>
        /// Both constructors call this, so Model stays null until RefreshModelAsync runs.
        /// </summary>
        void Init() {
            Ctx = new Context();
            Model = null;
        }

        public async Task RefreshModelAsync(Context ctx) {
            Ctx = ctx;
            // Model is replaced before the await, so a read during the fetch sees an empty project
            // rather than the previous one.
            Model = new LanroVel.Inspector.Project();

            var get = await DataSource.GetProject(ctx.Workspace, ctx.Project);

            Objects.CopyEqualProps(Model, get);
        }

        public LanroVel.Inspector.Project GetListProperties() {
            return Model;
        }

        /// <summary>
        /// With no await inside, the workbook call runs synchronously and the returned task is
        /// already complete.
        /// </summary>
        public async Task InsertUDF (string udf) {
            ReportWorkbook.InsertUDF(udf, 0, 0);
        }
    }
}
