/*
 * Holds an error record whose Id and Message bind to JSON keys of the same names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanroVel.Inspector
{
  public class Error
  {
    [JsonProperty(PropertyName = "Id")]
    public string Id { get; set; }

    [JsonProperty(PropertyName = "Message")]
    public string Message { get; set; }
}
}
