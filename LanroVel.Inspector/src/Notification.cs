/*
 * Wraps a JSON notification carrying an Id and a Description, and tells its kind by comparing the
 * Id with three fixed identifier strings held in Types.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
  public class Notification
  {
    public class Types
    {
      public static string ProjectSaved = "d73d5f09-279d-4472-907e-b3e4e4f2eefc";
      public static string ProjectModified = "118b7756-0612-4119-a28d-2cb7815cb609";
      public static string ProjectPieceChanged = "8eede064-f977-4215-b518-2c4a910d2a5b";

    }
    [JsonProperty(PropertyName = "Description")]
    public string Description { get; set; }

    [JsonProperty(PropertyName = "Id")]
    public string Id { get; set; }

    /// <summary>
    /// Each check is an ordinal string comparison, so the Id must match exactly, including letter
    /// case, and a null Id matches none of them.
    /// </summary>
    public bool IsProjectSaved()
    {
      return Id == Types.ProjectSaved;
    }

    public bool IsProjectModified()
    {
      return Id == Types.ProjectModified;
    }

    public bool IsProjectOrPieceChanged()
    {
      return Id == Types.ProjectPieceChanged;
    }
  }
}
