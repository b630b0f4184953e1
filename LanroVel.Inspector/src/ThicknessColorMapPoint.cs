/*
 * Models one point of a thickness color map read from JSON. It pairs the measured, nominal,
 * deviation and out-of-tolerance thickness values with the points and the color used to show them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class ThicknessColorMapPoint : ColorMapPointAnnotation
  {
    [JsonProperty(PropertyName = "Attach Pt")]
    public XYZ AttachPt { get; set; }

    /// <summary>
    /// Color is a list of nullable ints, so the JSON decides its length and any entry may be null.
    /// </summary>
    [JsonProperty(PropertyName = "Color")]
    public List<int?> Color { get; set; }

    [JsonProperty(PropertyName = "Dev Thk")]
    public double? DevThk { get; set; }

    [JsonProperty(PropertyName = "Index")]
    public int? Index { get; set; }

    [JsonProperty(PropertyName = "Meas Opp Pt")]
    public XYZ MeasOppPt { get; set; }

    [JsonProperty(PropertyName = "Meas Pt")]
    public XYZ MeasPt { get; set; }

    /// <summary>
    /// Measured, nominal and deviation thickness arrive as separate keys, and none of them is
    /// computed from the others here.
    /// </summary>
    [JsonProperty(PropertyName = "Meas Thk")]
    public double? MeasThk { get; set; }

    [JsonProperty(PropertyName = "Meas Thk XYZ")]
    public XYZ MeasThkXYZ { get; set; }

    [JsonProperty(PropertyName = "Nom Thk")]
    public double? NomThk { get; set; }

    [JsonProperty(PropertyName = "Out Tol Thk")]
    public double? OutTolThk { get; set; }
  }
}
