/*
 * Models a surface comparison point deserialized from JSON. It extends ComparisonPoint with
 * tolerance percentages, deviation extremes split by sign, direction vectors and filtering
 * settings. Keys such as "% Out of Tol" and "Max Dev +" cannot be C# identifiers, so each property
 * binds by its JsonProperty name. Vector values bind to IJK objects, and the other numbers are
 * nullable, so absent keys leave null rather than zero.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    public class SurfaceComparisonPoint : ComparisonPoint
    {

        /// <summary>
        /// No range is enforced here; the property holds whatever number the JSON carries, whether
        /// it is written as a percentage or as a fraction.
        /// </summary>
        [JsonProperty(PropertyName = "% Out of Safe Zone")]
        public double? PercentOutOfSafeZone { get; set; }

        [JsonProperty(PropertyName = "% Out of Tol")]
        public double? PercentOutOfTol { get; set; }

        [JsonProperty(PropertyName = "Data")]
        public string Data { get; set; }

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
        /// The signed extremes come from their own keys, separate from MaxDev and MinDev, and
        /// nothing here derives one set from the other.
        /// </summary>
        [JsonProperty(PropertyName = "Max Dev +")]
        public double? MaxDevPlus { get; set; }

        [JsonProperty(PropertyName = "Max Dev -")]
        public double? MaxDevMinus { get; set; }

        /// <summary>
        /// This binds as a nested IJK object, so the JSON value must be an object or null.
        /// </summary>
        [JsonProperty(PropertyName = "Mean Data IJK")]
        public IJK MeanDataIJK { get; set; }

        [JsonProperty(PropertyName = "Meas Dir")]
        public string MeasDir { get; set; }

        [JsonProperty(PropertyName = "Meas Method")]
        public string MeasMethod { get; set; }

        [JsonProperty(PropertyName = "Min Dev")]
        public double? MinDev { get; set; }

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

        /// <summary>
        /// This is also an IJK. A JSON null or a missing key leaves it null, so read it with a null
        /// check.
        /// </summary>
        [JsonProperty(PropertyName = "Surf IJK")]
        public IJK SurfIJK { get; set; }

        [JsonProperty(PropertyName = "Tol Filtering")]
        public string TolFiltering { get; set; }
    }
}
