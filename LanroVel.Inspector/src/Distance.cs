using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A distance feature that names the two features it is measured between.
    /// </summary>
    public class Distance : Feature
    {
		/// <summary>
		/// Gets or sets the Feature
		/// </summary>
		[JsonProperty(PropertyName = "Feature")]
		public string Feature { get; set; }

		/// <summary>
		/// Gets or sets the Ref Feature
		/// </summary>
		[JsonProperty(PropertyName = "Ref Feature")]
		public string RefFeature { get; set; }
    }
}
