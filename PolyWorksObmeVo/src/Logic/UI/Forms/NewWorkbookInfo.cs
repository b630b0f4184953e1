/*
 * Carries what is needed to create a new workbook: its name, the ids of the sheets to copy and a
 * replacement piece.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    [ExcludeFromCodeCoverage]
    public class NewWorkbookInfo
    {
        public string NewWorkbookName { get; set; }
        public List<string> SheetIdsToCopy { get; set; }
        public LanroVel.Inspector.PieceBase PieceReplacement { get; set; }
    }
}
