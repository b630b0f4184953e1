/*
 * Cone extends Feature with a datum label, a measurement method and two matching sets of fit
 * statistics, one unprefixed and one under "Local Plane" keys. Unlike Circle, it has no C-S
 * fields. Each numeric property is nullable, so an absent key reads as null and never as a false
 * zero.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class Cone : Feature
    {
        [JsonProperty("Datum Label")]
        public string DatumLabel { get; set; }
        [JsonProperty("Fit Type")]
        public string FitType { get; set; }
        /// <summary>
        /// Each Local Plane property here corresponds to one plain property further down, and the
        /// two lists have to be extended together to keep the sets symmetric.
        /// </summary>
        [JsonProperty("Local Plane Fit Type")]
        public string LocalPlaneFitType { get; set; }
        [JsonProperty("Local Plane Max Dev")]
        public double? LocalPlaneMaxDev { get; set; }
        [JsonProperty("Local Plane Max Dev Index")]
        public long? LocalPlaneMaxDevIndex { get; set; }
        [JsonProperty("Local Plane Mean Dev")]
        public double? LocalPlaneMeanDev { get; set; }
        [JsonProperty("Local Plane Min Dev")]
        public double? LocalPlaneMinDev { get; set; }
        [JsonProperty("Local Plane Min Dev Index")]
        public long? LocalPlaneMinDevIndex { get; set; }
        [JsonProperty("Local Plane No. Pts")]
        public long? LocalPlaneNoPts { get; set; }
        [JsonProperty("Local Plane RMS Dev")]
        public double? LocalPlaneRMSDev { get; set; }
        [JsonProperty("Local Plane Rejects Outliers")]
        public string LocalPlaneRejectsOutliers { get; set; }
        [JsonProperty("Local Plane Std Dev")]
        public double? LocalPlaneStdDev { get; set; }
        [JsonProperty("Max Dev")]
        public double? MaxDev { get; set; }
        [JsonProperty("Max Dev Index")]
        public long? MaxDevIndex { get; set; }
        [JsonProperty("Mean Dev")]
        public double? MeanDev { get; set; }
        [JsonProperty("Meas Method")]
        public string MeasMethod { get; set; }
        [JsonProperty("Min Dev")]
        public double? MinDev { get; set; }
        [JsonProperty("Min Dev Index")]
        public long? MinDevIndex { get; set; }
        [JsonProperty("No. Pts")]
        public long? NoPts { get; set; }
        [JsonProperty("RMS Dev")]
        public double? RMSDev { get; set; }
        /// <summary>
        /// RejectsOutliers and its Local Plane counterpart stay as raw strings rather than bools.
        /// </summary>
        [JsonProperty("Rejects Outliers")]
        public string RejectsOutliers { get; set; }
        [JsonProperty("Std Dev")]
        public double? StdDev { get; set; }
    }
}
