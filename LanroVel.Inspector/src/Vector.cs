/*
 * Models a vector feature read from JSON and has the same shape as Slot. Its JsonProperty keys
 * carry spaces, hyphens and periods, and it holds two parallel sets of fit statistics: one for the
 * feature and one prefixed Local Plane. Numeric properties are nullable, so a key that is absent
 * or null in the JSON leaves the property null rather than zero.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Vector : Feature
  {
    /// <summary>
    /// Binding depends on this exact key string, including the hyphen; the property name itself
    /// plays no part in it.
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
    /// The Local Plane statistics come from keys separate from the unprefixed MaxDev, MeanDev and
    /// the rest, so the two sets are independent.
    /// </summary>
    [JsonProperty(PropertyName = "Local Plane Max Dev")]
    public double? LocalPlaneMaxDev { get; set; }

    /// <summary>
    /// Index and count fields use long? rather than int?, so integers beyond the int range still
    /// bind.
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
    /// The outlier flags are strings, so the JSON text binds without conversion to a bool.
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
