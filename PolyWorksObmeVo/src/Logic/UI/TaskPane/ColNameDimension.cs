/*
 * Names the DataTable column that holds each row's source DimensionRow object.
 */
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    [ExcludeFromCodeCoverage]
    public class ColNameDimension 
    {
        public static string InnerObject = "DimensionInnerObject";
    }
}
