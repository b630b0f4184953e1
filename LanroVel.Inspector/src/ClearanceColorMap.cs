/*
 * A ColorMap subtype with no members of its own.
 */
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class ClearanceColorMap : ColorMap
    {
    }
}
