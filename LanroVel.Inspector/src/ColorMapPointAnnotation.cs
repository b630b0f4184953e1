/*
 * A Resource subtype with no members; ClearanceColorMapPoint derives from it.
 */
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class ColorMapPointAnnotation : Resource
    {
    }
}
