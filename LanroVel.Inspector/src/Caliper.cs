/*
 * Caliper extends MeasurementObject with a two-tip caliper record: the size and direction of each
 * tip, paired nominal and measured contact points and endpoints, extraction and method settings,
 * and an orientation. Newtonsoft.Json fills each property from the key in its attribute, so a C#
 * property can be renamed freely, but changing an attribute string breaks the binding. Nullable
 * numbers and reference-typed points stay null when their key is absent.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class Caliper : MeasurementObject
    {
        /// <summary>
        /// C# identifiers cannot start with a digit, so the "1st" and "2nd" keys map to
        /// underscore-prefixed properties. The attribute text, spelling included, is what gets
        /// matched, so keep it as written.
        /// </summary>
        [JsonProperty("1st Tip Dir")]
        public string _1stTipDir { get; set; }
        [JsonProperty("1st Tip Heigth")]
        public double? _1stTipHeigth { get; set; }
        [JsonProperty("1st Tip Rad")]
        public double? _1stTipRad { get; set; }
        [JsonProperty("1st Tip Width")]
        public double? _1stTipWidth { get; set; }
        [JsonProperty("2nd Tip Dir")]
        public string _2ndTipDir { get; set; }
        [JsonProperty("2nd Tip Heigth")]
        public double? _2ndTipHeigth { get; set; }
        [JsonProperty("2nd Tip Rad")]
        public double? _2ndTipRad { get; set; }
        [JsonProperty("2nd Tip Width")]
        public double? _2ndTipWidth { get; set; }
        [JsonProperty("Axis Type")]
        public string AxisType { get; set; }
        [JsonProperty("C-S Name")]
        public string CSName { get; set; }
        [JsonProperty("Data")]
        public string Data { get; set; }
        [JsonProperty("Extraction Type")]
        public string ExtractionType { get; set; }
        [JsonProperty("Fit Depth")]
        public double? FitDepth { get; set; }
        [JsonProperty("Index")]
        public long? Index { get; set; }
        [JsonProperty("Max Ang")]
        public double? MaxAng { get; set; }
        /// <summary>
        /// Meas and Nom points come in matching pairs, one for each contact point and endpoint, and
        /// each is read into its own XYZ object.
        /// </summary>
        [JsonProperty("Meas 1st Contact Pt")]
        public XYZ Meas1stContactPt { get; set; }
        [JsonProperty("Meas 1st Endpoint")]
        public XYZ Meas1stEndpoint { get; set; }
        [JsonProperty("Meas 2nd Contact Pt")]
        public XYZ Meas2ndContactPt { get; set; }
        [JsonProperty("Meas 2nd Endpoint")]
        public XYZ Meas2ndEndpoint { get; set; }
        [JsonProperty("Meas Method")]
        public string MeasMethod { get; set; }
        [JsonProperty("Nom 1st Contact Pt")]
        public XYZ Nom1stContactPt { get; set; }
        [JsonProperty("Nom 1st Endpoint")]
        public XYZ Nom1stEndpoint { get; set; }
        [JsonProperty("Nom 2nd Contact Pt")]
        public XYZ Nom2ndContactPt { get; set; }
        [JsonProperty("Nom 2nd Endpoint")]
        public XYZ Nom2ndEndpoint { get; set; }
        [JsonProperty("Nom Extraction Type")]
        public string NomExtractionType { get; set; }
        [JsonProperty("Nom Max Ang")]
        public double? NomMaxAng { get; set; }
        [JsonProperty("Nom Method")]
        public string NomMethod { get; set; }
        [JsonProperty("Nom Retraction Dist")]
        public double? NomRetractionDist { get; set; }
        [JsonProperty("Object Meas Script")]
        public string ObjectMeasScript { get; set; }
        /// <summary>
        /// Orientation is read into an IJK object, unlike the point fields, which use XYZ.
        /// </summary>
        [JsonProperty("Orientation")]
        public IJK Orientation { get; set; }
        [JsonProperty("Retraction Dist")]
        public double? RetractionDist { get; set; }
        [JsonProperty("Tip Shape")]
        public string TipShape { get; set; }
        [JsonProperty("Type")]
        public string Type { get; set; }
    }
}
