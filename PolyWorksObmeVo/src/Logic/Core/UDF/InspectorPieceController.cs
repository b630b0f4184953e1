/*
 * Forwards piece operations to the Inspector client's data source. Saving a project, opening a
 * piece and reading the active piece each pass their arguments unchanged to InspectorClient.Api,
 * so the client given to the constructor must already have its Api set before any of these calls.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Implementation that changes the piece
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class InspectorPieceController : IPieceController
    {
        public IInspectorClient InspectorClient { get; set; }

        /// <summary>
        /// Cached list of all the piece base available
        /// </summary>
        public List<PieceBase> AvailablePieces { get; set; }


        public InspectorPieceController(IInspectorClient inspector)
        {
            InspectorClient = inspector;
            // The cache starts as an empty list rather than null, so callers can enumerate it or
            // add to it right away.
            AvailablePieces = new List<PieceBase>();
        }


        public void SavePiece(string workspacePath, string project)
        {
            InspectorClient.Api.SaveProject(workspacePath, project);
        }


        #region Open

        public void ChangePieceCOM(string workspace, string project, string piece, bool isPieceTemplate = false)
        {
            InspectorClient.Api.OpenPieceCOM(workspace, project, piece, isPieceTemplate);
        }

        public async Task<PieceBase> GetActivePiece(string workspace, string project)
        {
            return await InspectorClient.Api.GetActivePiece(workspace, project);
        }

        #endregion

    }
}
