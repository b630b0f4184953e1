/*
 * Adds a nominal point, a point-type string and a bound-object name to ReferenceTarget, each read
 * from its JSON key.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class CrossSectionReferenceTarget : ReferenceTarget
    {
        [JsonProperty("Bound Object")]
        public string BoundObject { get; set; }
        [JsonProperty("Nom Pt")]
        public XYZ NomPt { get; set; }
        [JsonProperty("Pt Type")]
        public string PtType { get; set; }
    }
}
