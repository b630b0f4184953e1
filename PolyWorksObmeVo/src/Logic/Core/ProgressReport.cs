/*
 * Holds a step index, a total step count and a piece ID for reporting progress.
 */
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.Core
{
    [ExcludeFromCodeCoverage]
    public class ProgressReport
    {
        public int IndexProgress { get; set; }

        public int TotalProgress { get; set; }

        public string PieceID { get; set; }
    }
}
