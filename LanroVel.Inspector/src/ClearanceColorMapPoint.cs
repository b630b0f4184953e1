/*
 * A single clearance color-map point: location, closest point, clearance value and vector, index
 * and color.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class ClearanceColorMapPoint : ColorMapPointAnnotation
    {
        [JsonProperty("Attach Pt")]
        public XYZ AttachPt { get; set; }
        [JsonProperty("Clearance")]
        public double? Clearance { get; set; }
        [JsonProperty("Clearance XYZ")]
        public XYZ ClearanceXYZ { get; set; }
        [JsonProperty("Closest Pt")]
        public XYZ ClosestPt { get; set; }
        /// <summary>
        /// A JSON null inside the array becomes a null entry, and the list's length is not checked.
        /// </summary>
        [JsonProperty("Color")]
        public List<int?> Color { get; set; }
        [JsonProperty("Index")]
        public int? Index { get; set; }
        [JsonProperty("Pt")]
        public XYZ Pt { get; set; }
    }
}
