/*
 * The base color-map resource holds an Active flag, a Name and a list of HATEOASLink media links,
 * all filled from JSON keys.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class ColorMap : Resource
    {
        [JsonProperty("Active")]
        public Boolean? Active { get; set; }
        [JsonProperty("Medias")]
        public List<HATEOASLink> Medias { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
}
