/*
 * Arc adds the fit-quality figures of a fitted arc to Feature, and Newtonsoft.Json binds each
 * property to the key in its JsonProperty attribute, since keys such as "No. Pts" cannot be C#
 * identifiers.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class Arc : Feature
    {
        [JsonProperty("C-S Best-Fit")]
        public string CSBestFit { get; set; }
        [JsonProperty("C-S Name")]
        public string CSName { get; set; }
        [JsonProperty("Fit Type")]
        public string FitType { get; set; }
        [JsonProperty("Max Dev")]
        public double? MaxDev { get; set; }
        /// <summary>
        /// Both index fields are taken as sent, with no check that they fall within NoPts, and a
        /// missing key leaves them null rather than 0.
        /// </summary>
        [JsonProperty("Max Dev Index")]
        public long? MaxDevIndex { get; set; }
        [JsonProperty("Mean Dev")]
        public double? MeanDev { get; set; }
        [JsonProperty("Min Dev")]
        public double? MinDev { get; set; }
        [JsonProperty("Min Dev Index")]
        public long? MinDevIndex { get; set; }
        [JsonProperty("No. Pts")]
        public long? NoPts { get; set; }
        [JsonProperty("RMS Dev")]
        public double? RMSDev { get; set; }
        [JsonProperty("Rejects Outliers")]
        public string RejectsOutliers { get; set; }
        [JsonProperty("Std Dev")]
        public double? StdDev { get; set; }
    }
}
