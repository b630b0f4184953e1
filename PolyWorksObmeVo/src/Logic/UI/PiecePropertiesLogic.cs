/*
 * Keeps the properties of one piece for a UI view. RefreshModelAsync fetches the piece named by a
 * context from DataSource and fills a fresh model with CopyEqualProps. GetListProperties hands
 * that model out, and InsertUDF passes a string to the report workbook.
 */
using PWInspector.Common.Models;
using PWInspector.Common.Util;
using System;
using System.Threading.Tasks;
using static PWInspector.Common.Util.Objects;

namespace PolyWorksObmeVo.Logic.UI
{
    public class PiecePropertiesLogic : Core.LogicBase, IPiecePropertiesLogic
    {
        private LanroVel.Inspector.Piece Model { get; set; }
        public Context Ctx { get; set; }
        public PiecePropertiesLogic() : base() { Init(); }
        public PiecePropertiesLogic(Core.IReportWorkbook wb) : base(wb) { Init(); }
        private void Init()
        {
            Model = new LanroVel.Inspector.Piece();
            Ctx = new Context();
        }
        public async Task RefreshModelAsync(Context ctx)
        {
            // Ctx is stored before the await, so it changes even when the fetch throws; Model then
            // keeps the previous piece.
            Ctx = ctx;
            var piece = await DataSource.GetPiece(ctx.Workspace, ctx.Project, ctx.Piece);
            Model = new LanroVel.Inspector.Piece();
            CopyEqualProps(Model, piece);
        }

        public LanroVel.Inspector.Piece GetListProperties()
        {
            return Model;
        }

        public async Task InsertUDF(string udf) { await ReportWorkbook.InsertUDF(udf, 0, 0); }
    }
}
