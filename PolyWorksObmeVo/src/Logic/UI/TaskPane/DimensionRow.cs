/*
 * Pairs a Dimension with the Id string of its measurement object, as a plain data holder.
 */
using LanroVel.Inspector;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    [ExcludeFromCodeCoverage]
    public class DimensionRow
    {
        public Dimension Dimension { get; set; }

        public String MeasObjId { get; set; }
    }
}
