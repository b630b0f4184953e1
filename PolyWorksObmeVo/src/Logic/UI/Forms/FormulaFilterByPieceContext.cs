/*
 * Keeps only the formulas whose workspace, project and piece match the given piece context,
 * returning a new list and leaving the input list unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using PWInspector.Common.Models;
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    /// <summary>
    /// Filter Formula by Piece Context
    /// </summary>
    internal class FormulaFilterByPieceContext : IFormulaFilter
    {
        public Context PieceContext { get; set; }

        public FormulaFilterByPieceContext(Context pieceContext) { PieceContext = pieceContext; }

        public List<IFormula> Filter(List<IFormula> formulas)
        {
            return formulas.Where(f => IsPieceCtx(f)).ToList();
        }

        private bool IsPieceCtx(IFormula f)
        {
            // Each identifier may hold an id or a name, and deciding the match is left to
            // Context.IsPieceContext.
            return PieceContext.IsPieceContext(f.Context.WorkspaceIdOrName, f.Context.ProjectIdOrName, f.Context.PieceIdOrName);
        }
    }
}
