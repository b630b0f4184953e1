using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A reference target tied to a feature. NomPt holds a nominal point; the other fields keep the
    /// service's text values.
    /// </summary>
    public class FeatureReferenceTarget : ReferenceTarget
    {
		/// <summary>
		/// Gets or sets the Align Dir
		/// </summary>
		[JsonProperty(PropertyName = "Align Dir")]
		public string AlignDir { get; set; }

		/// <summary>
		/// Gets or sets the Bound Object
		/// </summary>
		[JsonProperty(PropertyName = "Bound Object")]
		public string BoundObject { get; set; }

		/// <summary>
		/// Gets or sets the Nom Pt
		/// </summary>
		[JsonProperty(PropertyName = "Nom Pt")]
		public XYZ NomPt { get; set; }

		/// <summary>
		/// Gets or sets the Pt Type
		/// </summary>
		[JsonProperty(PropertyName = "Pt Type")]
		public string PtType { get; set; }
    }
}
