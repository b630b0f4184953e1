/*
 * Circle extends Feature with two parallel sets of fit statistics, one under plain keys and one
 * under keys prefixed "Local Plane". Each set has a fit type, min, max, mean, RMS and std
 * deviations, the indices of the min and max points, a point count and an outlier-rejection
 * setting. Newtonsoft.Json fills the nullable numbers from the attribute keys and leaves them null
 * when a key is missing.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class Circle : Feature
    {
        [JsonProperty("C-S Best-Fit")]
        public string CSBestFit { get; set; }
        [JsonProperty("C-S Name")]
        public string CSName { get; set; }
        [JsonProperty("Datum Label")]
        public string DatumLabel { get; set; }
        [JsonProperty("Fit Type")]
        public string FitType { get; set; }
        /// <summary>
        /// The Local Plane block has the same ten statistics as the unprefixed block below it. If
        /// one set gains a key and the other does not, the missing property simply stays unset,
        /// because Newtonsoft.Json skips JSON keys that have no matching property.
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
        /// RejectsOutliers is a string, not a bool, so its text passes through without parsing.
        /// </summary>
        [JsonProperty("Rejects Outliers")]
        public string RejectsOutliers { get; set; }
        [JsonProperty("Std Dev")]
        public double? StdDev { get; set; }
    }
}
