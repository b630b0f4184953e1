using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A direction given by three components. Each one is nullable, so a partly sent vector keeps
    /// null in the missing axes.
    /// </summary>
    public class IJK
    {
		/// <summary>
		/// Gets or sets the I
		/// </summary>
		[JsonProperty(PropertyName = "I")]
		public double? I { get; set; }

		/// <summary>
		/// Gets or sets the J
		/// </summary>
		[JsonProperty(PropertyName = "J")]
		public double? J { get; set; }

		/// <summary>
		/// Gets or sets the K
		/// </summary>
		[JsonProperty(PropertyName = "K")]
		public double? K { get; set; }
    }
}
