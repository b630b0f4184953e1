/*
 * Backs a piece property view: GetListProperties returns the Piece, RefreshModelAsync takes a new
 * Context.
 */
using LanroVel.Inspector;
using System.Threading.Tasks;
using Models = PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI
{
    public interface IPiecePropertiesLogic
    {
        Piece GetListProperties();

        Task InsertUDF(string udf);

        Task RefreshModelAsync(Models.Context ctx);
    }
}
