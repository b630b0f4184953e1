using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A navigation link: Href holds the target and Rel its relation name.
    /// </summary>
    public class HATEOASLink
    {
		/// <summary>
		/// Gets or sets the Href
		/// </summary>
		[JsonProperty(PropertyName = "Href")]
		public string Href { get; set; }

		/// <summary>
		/// Gets or sets the Rel
		/// </summary>
		[JsonProperty(PropertyName = "Rel")]
		public string Rel { get; set; }
    }
}
