/*
 * Holds a row index and that row's height for row-size tracking.
 */
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Util
{
    [ExcludeFromCodeCoverage]
    public class RowFilters
    {
        public int Index { get; set; }

        public int Height { get; set; }
	}
}
