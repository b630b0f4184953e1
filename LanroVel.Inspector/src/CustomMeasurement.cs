/*
 * A MeasurementObject that holds only a Type string and an Object Meas Script string from JSON.
 */
using System;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class CustomMeasurement : MeasurementObject
    {
        [JsonProperty("Object Meas Script")]
        public string ObjectMeasScript { get; set; }
        [JsonProperty("Type")]
        public string Type { get; set; }
    }
}
