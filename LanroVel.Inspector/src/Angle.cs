using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// Defines an Angle object.
    /// </summary>
    public class Angle : Feature
    {
        /// <summary>
        /// The first feature of the dimension.
        /// </summary>
        [JsonProperty(PropertyName = "Feature")]
        public string Feature { get; set; }

        /// <summary>
        /// The second feature of the dimension. This property is used for Dihedral angles only.
        /// </summary>
        [JsonProperty(PropertyName = "Ref Feature")]
        public string RefFeature { get; set; }
    }
}
