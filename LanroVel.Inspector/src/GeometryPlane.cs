using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A plane given by four coefficients A, B, C and D, read as sent by the service.
    /// </summary>
    public class GeometryPlane
    {
		/// <summary>
		/// Gets or sets the A
		/// </summary>
		[JsonProperty(PropertyName = "A")]
		public double? A { get; set; }

		/// <summary>
		/// Gets or sets the B
		/// </summary>
		[JsonProperty(PropertyName = "B")]
		public double? B { get; set; }

		/// <summary>
		/// Gets or sets the C
		/// </summary>
		[JsonProperty(PropertyName = "C")]
		public double? C { get; set; }

		/// <summary>
		/// Gets or sets the D
		/// </summary>
		[JsonProperty(PropertyName = "D")]
		public double? D { get; set; }
    }
}
