/*
 * Holds on/off flags for the multi-piece report, undo and replace-piece ribbon buttons, each
 * starting disabled until a caller sets it.
 */
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.UI.Ribbon
{
    [ExcludeFromCodeCoverage]
    public class RibbonWorkbook
    {
        public bool MultiPieceReportButtonEnabled { get; set; }
        public bool UndoButtonEnabled { get; set; }
        public bool ReplacePieceButtonEnabled { get; set; }

        public RibbonWorkbook()
        {
            MultiPieceReportButtonEnabled = false;
            UndoButtonEnabled = false;
            ReplacePieceButtonEnabled = false;

        }

    }
}
