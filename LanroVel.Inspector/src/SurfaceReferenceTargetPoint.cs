/*
 * Models a surface reference target point deserialized from JSON. It extends ReferenceTarget with
 * a nominal point and a normal vector, plus measurement settings such as depth, radius and
 * retraction distance.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    public class SurfaceReferenceTargetPoint : ReferenceTarget
    {
        [JsonProperty(PropertyName = "Align Dir")]
        public string AlignDir { get; set; }

        [JsonProperty(PropertyName = "Data")]
        public string Data { get; set; }

        [JsonProperty(PropertyName = "Datum Label")]
        public string DatumLabel { get; set; }

        [JsonProperty(PropertyName = "Depth")]
        public double? Depth { get; set; }

        [JsonProperty(PropertyName = "Meas Method")]
        public string MeasMethod { get; set; }

        /// <summary>
        /// The nominal position is an XYZ whose coordinates are each nullable.
        /// </summary>
        [JsonProperty(PropertyName = "Nom Pt")]
        public XYZ NomPt { get; set; }

        /// <summary>
        /// The normal binds to IJK, the same direction type that the comparison points use.
        /// </summary>
        [JsonProperty(PropertyName = "Normal")]
        public IJK Normal { get; set; }

        [JsonProperty(PropertyName = "Pt Type")]
        public string PtType { get; set; }

        [JsonProperty(PropertyName = "Rad")]
        public double? Rad { get; set; }

        [JsonProperty(PropertyName = "Retraction Dist")]
        public double? RetractionDist { get; set; }
    }
}
