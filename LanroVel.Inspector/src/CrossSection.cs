/*
 * CrossSection extends MeasurementObject with the results and settings of a section cut: its plane
 * equation, offset and sampling step, deviation extremes and spreads, angle and distance limits,
 * and percentages of points outside tolerance. Newtonsoft.Json binds each property to the exact
 * key text in its attribute. Numbers are nullable and stay null when their key is absent.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class CrossSection : MeasurementObject
    {
        /// <summary>
        /// Characters such as %, + and - cannot appear in identifiers, so these keys bind to names
        /// spelled out as Percent, Plus and Minus.
        /// </summary>
        [JsonProperty("% Pts Out Safe Zone")]
        public double? PercentPtsOutSafeZone { get; set; }
        [JsonProperty("% Pts Out Tol")]
        public double? PercentPtsOutTol { get; set; }
        [JsonProperty("Best-Fit")]
        public string BestFit { get; set; }
        [JsonProperty("Data Alignments")]
        public string DataAlignments { get; set; }
        /// <summary>
        /// The "Equation ABCD" key is read into a single GeometryPlane object, not into four
        /// separate numbers.
        /// </summary>
        [JsonProperty("Equation ABCD")]
        public GeometryPlane EquationABCD { get; set; }
        [JsonProperty("Index")]
        public long? Index { get; set; }
        [JsonProperty("Max Ang")]
        public double? MaxAng { get; set; }
        [JsonProperty("Max Data-to-Ref Ang")]
        public double? MaxDataToRefAng { get; set; }
        [JsonProperty("Max Data-to-Ref Dist")]
        public double? MaxDataToRefDist { get; set; }
        [JsonProperty("Max Dev +")]
        public double? MaxDevPlus { get; set; }
        [JsonProperty("Max Dev -")]
        public double? MaxDevMinus { get; set; }
        [JsonProperty("Max Dev-Vect-to-Plane Ang")]
        public double? MaxDevVectToPlaneAng { get; set; }
        [JsonProperty("Max Dist")]
        public double? MaxDist { get; set; }
        [JsonProperty("Max Pt-to-Plane Dist")]
        public double? MaxPtToPlaneDist { get; set; }
        [JsonProperty("Meas Method")]
        public string MeasMethod { get; set; }
        [JsonProperty("Meas Submethod")]
        public string MeasSubmethod { get; set; }
        /// <summary>
        /// Flags such as this one, Sign Filtering, Tol Filtering and Use Error Compensation are
        /// strings, not bools, so their text is not interpreted here.
        /// </summary>
        [JsonProperty("Meas Vertices beyond Nom")]
        public string MeasVerticesBeyondNom { get; set; }
        [JsonProperty("No. Vertices")]
        public long? NoVertices { get; set; }
        [JsonProperty("Nom Method")]
        public string NomMethod { get; set; }
        [JsonProperty("Offset")]
        public double? Offset { get; set; }
        [JsonProperty("RMS Dev")]
        public double? RMSDev { get; set; }
        [JsonProperty("Sampling Step")]
        public double? SamplingStep { get; set; }
        [JsonProperty("Sign Filtering")]
        public string SignFiltering { get; set; }
        [JsonProperty("Std Dev")]
        public double? StdDev { get; set; }
        [JsonProperty("Tol Filtering")]
        public string TolFiltering { get; set; }
        [JsonProperty("Use Error Compensation")]
        public string UseErrorCompensation { get; set; }
    }
}
