/*
 * Models a slot feature read from JSON by Newtonsoft. The key names contain spaces, hyphens and
 * periods, so the JsonProperty strings, not the C# names, decide which keys bind. It extends
 * Feature with two parallel sets of fit statistics: one for the slot itself and one prefixed Local
 * Plane. Numeric properties are nullable, so a key that is absent or null in the JSON leaves the
 * property null rather than zero.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Slot : Feature
  {
    /// <summary>
    /// The key includes a hyphen and spaces. Renaming the property is harmless, but changing this
    /// string stops the value from binding.
    /// </summary>
    [JsonProperty(PropertyName = "C-S Best-Fit")]
    public string CSBestFit { get; set; }

    [JsonProperty(PropertyName = "C-S Name")]
    public string CSName { get; set; }

    [JsonProperty(PropertyName = "Datum Label")]
    public string DatumLabel { get; set; }

    [JsonProperty(PropertyName = "Fit Type")]
    public string FitType { get; set; }

    [JsonProperty(PropertyName = "Local Plane Fit Type")]
    public string LocalPlaneFitType { get; set; }

    /// <summary>
    /// The Local Plane statistics mirror the unprefixed ones further down but come from separate
    /// keys, so the two sets can hold different values.
    /// </summary>
    [JsonProperty(PropertyName = "Local Plane Max Dev")]
    public double? LocalPlaneMaxDev { get; set; }

    /// <summary>
    /// Index and point-count fields use long? rather than int?, so integers beyond the int range
    /// still bind.
    /// </summary>
    [JsonProperty(PropertyName = "Local Plane Max Dev Index")]
    public long? LocalPlaneMaxDevIndex { get; set; }

    [JsonProperty(PropertyName = "Local Plane Mean Dev")]
    public double? LocalPlaneMeanDev { get; set; }

    [JsonProperty(PropertyName = "Local Plane Min Dev")]
    public double? LocalPlaneMinDev { get; set; }

    [JsonProperty(PropertyName = "Local Plane Min Dev Index")]
    public long? LocalPlaneMinDevIndex { get; set; }

    [JsonProperty(PropertyName = "Local Plane No. Pts")]
    public long? LocalPlaneNoPts { get; set; }

    [JsonProperty(PropertyName = "Local Plane RMS Dev")]
    public double? LocalPlaneRMSDev { get; set; }

    /// <summary>
    /// Outlier flags are kept as strings, so the JSON text binds without any conversion to a bool.
    /// </summary>
    [JsonProperty(PropertyName = "Local Plane Rejects Outliers")]
    public string LocalPlaneRejectsOutliers { get; set; }

    [JsonProperty(PropertyName = "Local Plane Std Dev")]
    public double? LocalPlaneStdDev { get; set; }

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

    [JsonProperty(PropertyName = "Rejects Outliers")]
    public string RejectsOutliers { get; set; }

    [JsonProperty(PropertyName = "Std Dev")]
    public double? StdDev { get; set; }
  }
}
