using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A tolerance band with lower and upper limits, optional warning limits and a bonus. Each
    /// bound is nullable, so a one-sided tolerance leaves the other side null.
    /// </summary>
    public class GeometryControlTolerance
    {
		/// <summary>
		/// Gets or sets the Bonus
		/// </summary>
		[JsonProperty(PropertyName = "Bonus")]
		public double? Bonus { get; set; }

		/// <summary>
		/// Gets or sets the Display
		/// </summary>
		[JsonProperty(PropertyName = "Display")]
		public string Display { get; set; }

		/// <summary>
		/// Gets or sets the Lo
		/// </summary>
		[JsonProperty(PropertyName = "Lo")]
		public double? Lo { get; set; }

		/// <summary>
		/// Gets or sets the LoWarn
		/// </summary>
		[JsonProperty(PropertyName = "LoWarn")]
		public double? LoWarn { get; set; }

		/// <summary>
		/// Gets or sets the Up
		/// </summary>
		[JsonProperty(PropertyName = "Up")]
		public double? Up { get; set; }

		/// <summary>
		/// Gets or sets the UpWarn
		/// </summary>
		[JsonProperty(PropertyName = "UpWarn")]
		public double? UpWarn { get; set; }
    }
}
