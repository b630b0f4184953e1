/*
 * Models a surface feature deserialized from JSON. It adds only deviation statistics and a
 * measurement method to Feature, and unlike Sphere and Slot it has no fit type, datum label or
 * outlier flag.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Surface : Feature
  {
    [JsonProperty(PropertyName = "Max Dev")]
    public double? MaxDev { get; set; }

    /// <summary>
    /// This index is long?, so a missing key leaves it null.
    /// </summary>
    [JsonProperty(PropertyName = "Max Dev Index")]
    public long? MaxDevIndex { get; set; }

    [JsonProperty(PropertyName = "Mean Dev")]
    public double? MeanDev { get; set; }

    [JsonProperty(PropertyName = "Meas Method")]
    public string MeasMethod { get; set; }

    [JsonProperty(PropertyName = "Min Dev")]
    public double? MinDev { get; set; }

    [JsonProperty(PropertyName = "Min Dev Index")]
    public long? MinDevIndex { get; set; }

    [JsonProperty(PropertyName = "No. Pts")]
    public long? NoPts { get; set; }

    [JsonProperty(PropertyName = "RMS Dev")]
    public double? RMSDev { get; set; }

    [JsonProperty(PropertyName = "Std Dev")]
    public double? StdDev { get; set; }
  }
}
