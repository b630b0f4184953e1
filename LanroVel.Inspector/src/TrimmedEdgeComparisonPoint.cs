/*
 * Models a trimmed-edge comparison point deserialized from JSON. It carries the same tolerance,
 * deviation and filtering values as the surface comparison point, plus an edge direction and a 3D
 * distance sign. Every property binds by its JsonProperty key, because keys such as "% Out of Tol"
 * and "Max Dev -" cannot be identifiers. Nullable numbers and IJK objects stay null when their
 * keys are absent.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    public class TrimmedEdgeComparisonPoint : ComparisonPoint
    {

        [JsonProperty(PropertyName = "% Out of Safe Zone")]
        public double? PercentOutOfSafeZone { get; set; }

        [JsonProperty(PropertyName = "% Out of Tol")]
        public double? PercentOutOfTol { get; set; }

        /// <summary>
        /// C# identifiers cannot start with a digit, so the property takes a leading underscore
        /// while the JSON key stays "3D Dist Sign".
        /// </summary>
        [JsonProperty(PropertyName = "3D Dist Sign")]
        public string _3DDistSign { get; set; }

        [JsonProperty(PropertyName = "Data")]
        public string Data { get; set; }

        /// <summary>
        /// The edge direction binds as an IJK object and is kept separate from SurfIJK further
        /// down.
        /// </summary>
        [JsonProperty(PropertyName = "Edge IJK")]
        public IJK EdgeIJK { get; set; }

        [JsonProperty(PropertyName = "Eff Pos")]
        public string EffPos { get; set; }

        [JsonProperty(PropertyName = "Linked Object")]
        public string LinkedObject { get; set; }

        [JsonProperty(PropertyName = "Max Cmp-Pt-to-Nom-Surf Ang")]
        public double? MaxCmpPtToNomSurfAng { get; set; }

        [JsonProperty(PropertyName = "Max Data-Pt-to-Nom-Surf Ang")]
        public double? MaxDataPtToNomSurfAng { get; set; }

        [JsonProperty(PropertyName = "Max Dev")]
        public double? MaxDev { get; set; }

        /// <summary>
        /// The plus and minus extremes are read from their own keys; MaxDev and MinDev are not
        /// derived from them.
        /// </summary>
        [JsonProperty(PropertyName = "Max Dev +")]
        public double? MaxDevPlus { get; set; }

        [JsonProperty(PropertyName = "Max Dev -")]
        public double? MaxDevMinus { get; set; }

        [JsonProperty(PropertyName = "Mean Data IJK")]
        public IJK MeanDataIJK { get; set; }

        [JsonProperty(PropertyName = "Meas Method")]
        public string MeasMethod { get; set; }

        [JsonProperty(PropertyName = "Min Dev")]
        public double? MinDev { get; set; }

        /// <summary>
        /// The point count uses long?, so large counts bind and a missing key leaves it null.
        /// </summary>
        [JsonProperty(PropertyName = "No. Pts")]
        public long? NoPts { get; set; }

        [JsonProperty(PropertyName = "Nom Surf Type")]
        public string NomSurfType { get; set; }

        [JsonProperty(PropertyName = "Offset")]
        public double? Offset { get; set; }

        [JsonProperty(PropertyName = "RMS Dev")]
        public double? RMSDev { get; set; }

        [JsonProperty(PropertyName = "Rad")]
        public double? Rad { get; set; }

        [JsonProperty(PropertyName = "Rel to Cmp Pt")]
        public string RelToCmpPt { get; set; }

        [JsonProperty(PropertyName = "Sign Filtering")]
        public string SignFiltering { get; set; }

        [JsonProperty(PropertyName = "Std Dev")]
        public double? StdDev { get; set; }

        [JsonProperty(PropertyName = "Surf IJK")]
        public IJK SurfIJK { get; set; }

        [JsonProperty(PropertyName = "Tol Filtering")]
        public string TolFiltering { get; set; }
    }
}
