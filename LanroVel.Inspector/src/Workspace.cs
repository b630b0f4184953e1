/*
 * Models a workspace whose Name binds to a JSON key and whose project list starts empty. Projects
 * and FullPath have no JsonProperty attribute, so they bind by their own names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Workspace : Resource
  {
    [JsonProperty(PropertyName = "Name")]
    public string Name { get; set; }

    public Workspace()
    {
      Projects = new List<Project>();
    }
    public List<Project> Projects { get; set; }
    public string FullPath { get; set; }
  }
}
