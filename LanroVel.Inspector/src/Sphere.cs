/*
 * Models a sphere feature deserialized from JSON. It extends Feature with a datum label, fit type,
 * measurement method and deviation statistics. Each property binds through its JsonProperty key,
 * and the nullable numbers stay null when a key is missing.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Sphere : Feature
  {
    [JsonProperty(PropertyName = "Datum Label")]
    public string DatumLabel { get; set; }

    [JsonProperty(PropertyName = "Fit Type")]
    public string FitType { get; set; }

    [JsonProperty(PropertyName = "Max Dev")]
    public double? MaxDev { get; set; }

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

    /// <summary>
    /// This flag is kept as a string, so the JSON value is not read as a boolean here.
    /// </summary>
    [JsonProperty(PropertyName = "Rejects Outliers")]
    public string RejectsOutliers { get; set; }

    [JsonProperty(PropertyName = "Std Dev")]
    public double? StdDev { get; set; }
  }
}
