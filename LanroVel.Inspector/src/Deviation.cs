/*
 * Deviation pairs a Flag string with a nullable Value. DeviationColorMap is a ColorMap subtype
 * with no members of its own.
 */
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class Deviation
    {
        [JsonProperty("Flag")]
        public string Flag { get; set; }
        [JsonProperty("Value")]
        public double? Value { get; set; }
    }
    public class DeviationColorMap : ColorMap
    {
    }
}
