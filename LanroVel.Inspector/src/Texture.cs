/*
 * Models a texture entry from JSON: a reference name plus a list of HATEOASLink media links.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Texture
  {
    [JsonProperty(PropertyName = "Medias")]
    public List<HATEOASLink> Medias { get; set; }

    [JsonProperty(PropertyName = "Reference Name")]
    public string ReferenceName { get; set; }
  }
}
