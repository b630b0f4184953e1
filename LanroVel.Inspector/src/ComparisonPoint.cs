/*
 * Comparison-point data on a MeasurementObject: nominal XYZ, max distance, index, type and script.
 * CrossSectionComparisonPoint builds on it.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class ComparisonPoint : MeasurementObject
    {
        /// <summary>
        /// Date and Time are separate strings and are never parsed into DateTime, so their format
        /// is whatever the JSON holds.
        /// </summary>
        [JsonProperty("Date")]
        public string Date { get; set; }
        [JsonProperty("Index")]
        public long? Index { get; set; }
        [JsonProperty("Max Dist")]
        public double? MaxDist { get; set; }
        [JsonProperty("Nom")]
        public XYZ Nom { get; set; }
        [JsonProperty("Object Meas Script")]
        public string ObjectMeasScript { get; set; }
        [JsonProperty("Time")]
        public string Time { get; set; }
        [JsonProperty("Type")]
        public string Type { get; set; }
    }
}
