/*
 * Models a 3D point from JSON with X, Y and Z as nullable doubles, so a missing coordinate stays
 * null rather than zero.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanroVel.Inspector
{
  public class XYZ
  {
    [JsonProperty(PropertyName = "X")]
    public double? X { get; set; }
    
    [JsonProperty(PropertyName = "Y")]
    public double? Y { get; set; }
    
    [JsonProperty(PropertyName = "Z")]
    public double? Z { get; set; }
  }
}
