using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A hemmed-edge comparison point with deviation statistics. "Max Dev +" and "Max Dev -" are
    /// separate JSON fields, mapped to MaxDevPlus and MaxDevMinus. The percentage fields are
    /// doubles, unlike Dimension's integer "% Tol".
    /// </summary>
    public class HemmedEdgeComparisonPoint : ComparisonPoint
    {
		/// <summary>
		/// Gets or sets the % Out of Safe Zone
		/// </summary>
		[JsonProperty(PropertyName = "% Out of Safe Zone")]
		public double? PercentOutOfSafeZone { get; set; }

		/// <summary>
		/// Gets or sets the % Out of Tol
		/// </summary>
		[JsonProperty(PropertyName = "% Out of Tol")]
		public double? PercentOutOfTol { get; set; }

		/// <summary>
		/// Gets or sets the Data
		/// </summary>
		[JsonProperty(PropertyName = "Data")]
		public string Data { get; set; }

		/// <summary>
		/// Gets or sets the Edge IJK
		/// </summary>
		[JsonProperty(PropertyName = "Edge IJK")]
		public IJK EdgeIJK { get; set; }

		/// <summary>
		/// Gets or sets the Max Data-Pt-to-Nom-Surf Ang
		/// </summary>
		[JsonProperty(PropertyName = "Max Data-Pt-to-Nom-Surf Ang")]
		public double? MaxDataPtToNomSurfAng { get; set; }

		/// <summary>
		/// Gets or sets the Max Dev
		/// </summary>
		[JsonProperty(PropertyName = "Max Dev")]
		public double? MaxDev { get; set; }

		/// <summary>
		/// Gets or sets the Max Dev +
		/// </summary>
		[JsonProperty(PropertyName = "Max Dev +")]
		public double? MaxDevPlus { get; set; }

		/// <summary>
		/// Gets or sets the Max Dev -
		/// </summary>
		[JsonProperty(PropertyName = "Max Dev -")]
		public double? MaxDevMinus { get; set; }

		/// <summary>
		/// Gets or sets the Mean Data IJK
		/// </summary>
		[JsonProperty(PropertyName = "Mean Data IJK")]
		public IJK MeanDataIJK { get; set; }

		/// <summary>
		/// Gets or sets the Meas Method
		/// </summary>
		[JsonProperty(PropertyName = "Meas Method")]
		public string MeasMethod { get; set; }

		/// <summary>
		/// Gets or sets the Min Dev
		/// </summary>
		[JsonProperty(PropertyName = "Min Dev")]
		public double? MinDev { get; set; }

		/// <summary>
		/// Gets or sets the No. Pts
		/// </summary>
		[JsonProperty(PropertyName = "No. Pts")]
		public long? NoPts { get; set; }

		/// <summary>
		/// Gets or sets the Nom Surf Type
		/// </summary>
		[JsonProperty(PropertyName = "Nom Surf Type")]
		public string NomSurfType { get; set; }

		/// <summary>
		/// Gets or sets the Offset
		/// </summary>
		[JsonProperty(PropertyName = "Offset")]
		public double? Offset { get; set; }

		/// <summary>
		/// Gets or sets the RMS Dev
		/// </summary>
		[JsonProperty(PropertyName = "RMS Dev")]
		public double? RMSDev { get; set; }

		/// <summary>
		/// Gets or sets the Rad
		/// </summary>
		[JsonProperty(PropertyName = "Rad")]
		public double? Rad { get; set; }

		/// <summary>
		/// Gets or sets the Rel to Cmp Pt
		/// </summary>
		[JsonProperty(PropertyName = "Rel to Cmp Pt")]
		public string RelToCmpPt { get; set; }

		/// <summary>
		/// Gets or sets the Sign Filtering
		/// </summary>
		[JsonProperty(PropertyName = "Sign Filtering")]
		public string SignFiltering { get; set; }

		/// <summary>
		/// Gets or sets the Std Dev
		/// </summary>
		[JsonProperty(PropertyName = "Std Dev")]
		public double? StdDev { get; set; }

		/// <summary>
		/// Gets or sets the Surf IJK
		/// </summary>
		[JsonProperty(PropertyName = "Surf IJK")]
		public IJK SurfIJK { get; set; }

		/// <summary>
		/// Gets or sets the Tol Filtering
		/// </summary>
		[JsonProperty(PropertyName = "Tol Filtering")]
		public string TolFiltering { get; set; }
    }
}
