using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanroVel.Inspector
{
    /// <summary>
    /// One point of a deviation colour map. Each property binds to the service's JSON field name,
    /// spaces included, so the attribute strings must match the service exactly. Every value is
    /// nullable, so a field missing from the response stays null instead of failing the read.
    /// </summary>
    public class DeviationColorMapPoint : ColorMapPointAnnotation
    {
		/// <summary>
		/// Gets or sets the Attach Pt
		/// </summary>
		[JsonProperty(PropertyName = "Attach Pt")]
		public XYZ AttachPt { get; set; }

		/// <summary>
		/// Gets or sets the Color
		/// </summary>
		[JsonProperty(PropertyName = "Color")]
		public List<int?> Color { get; set; }

		/// <summary>
		/// Gets or sets the Dev
		/// </summary>
		[JsonProperty(PropertyName = "Dev")]
		public XYZ Dev { get; set; }

		/// <summary>
		/// Gets or sets the Dist
		/// </summary>
		[JsonProperty(PropertyName = "Dist")]
		public Deviation Dist { get; set; }

		/// <summary>
		/// Gets or sets the Index
		/// </summary>
		[JsonProperty(PropertyName = "Index")]
		public int? Index { get; set; }

		/// <summary>
		/// Gets or sets the Meas
		/// </summary>
		[JsonProperty(PropertyName = "Meas")]
		public XYZ Meas { get; set; }

		/// <summary>
		/// Gets or sets the Nom
		/// </summary>
		[JsonProperty(PropertyName = "Nom")]
		public XYZ Nom { get; set; }

		/// <summary>
		/// Gets or sets the Out Tol Dist
		/// </summary>
		[JsonProperty(PropertyName = "Out Tol Dist")]
		public double? OutTolDist { get; set; }

		/// <summary>
		/// Gets or sets the Out Tol XYZ
		/// </summary>
		[JsonProperty(PropertyName = "Out Tol XYZ")]
		public XYZ OutTolXYZ { get; set; }
    }
}
