/*
 * Follows the same pattern for a piece template. RefreshModelAsync loads the template for the
 * context's workspace, project and piece, then fills a new model with CopyEqualProps.
 * GetListProperties returns that model until the next refresh.
 */
using PWInspector.Common.Models;
using PWInspector.Common.Util;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using static PWInspector.Common.Util.Objects;

namespace PolyWorksObmeVo.Logic.UI
{
    public class PieceTemplatePropertiesLogic : Core.LogicBase, IPieceTemplatePropertiesLogic
    {
        private LanroVel.Inspector.PieceTemplate Model { get; set; }
        public Context Ctx { get; set; }
        /// <summary>
        /// Only used for testing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PieceTemplatePropertiesLogic() : base() { Init(); }
        public PieceTemplatePropertiesLogic(Core.IReportWorkbook wb) : base(wb) { Init(); }
        /// <summary>
        /// Both constructors call this, so Model and Ctx are non-null before any refresh; until
        /// then GetListProperties returns an empty template.
        /// </summary>
        private void Init()
        {
            Model = new LanroVel.Inspector.PieceTemplate();
            Ctx = new Context();
        }
        public async Task RefreshModelAsync(Context ctx)
        {
            Ctx = ctx;
            var pieceTemplate = await DataSource.GetPieceTemplate(ctx.Workspace, ctx.Project, ctx.Piece);
            // A new instance is built on each refresh, so callers still holding the earlier model
            // see no changes to it.
            Model = new LanroVel.Inspector.PieceTemplate();
            CopyEqualProps(Model, pieceTemplate);
        }

        public LanroVel.Inspector.PieceTemplate GetListProperties()
        {
            return Model;
        }

        public async Task InsertUDF(string udf) { await ReportWorkbook.InsertUDF(udf, 0, 0); }
    }
}
