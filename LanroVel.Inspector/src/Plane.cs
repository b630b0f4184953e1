using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A plane feature with fit type and deviation statistics. Index and count fields are long and
    /// deviations are double. Every value stays null when the service omits it.
    /// </summary>
    public class Plane : Feature
    {
		/// <summary>
		/// Gets or sets the Datum Label
		/// </summary>
		[JsonProperty(PropertyName = "Datum Label")]
		public string DatumLabel { get; set; }

		/// <summary>
		/// Gets or sets the Fit Type
		/// </summary>
		[JsonProperty(PropertyName = "Fit Type")]
		public string FitType { get; set; }

		/// <summary>
		/// Gets or sets the Max Dev
		/// </summary>
		[JsonProperty(PropertyName = "Max Dev")]
		public double? MaxDev { get; set; }

		/// <summary>
		/// Gets or sets the Max Dev Index
		/// </summary>
		[JsonProperty(PropertyName = "Max Dev Index")]
		public long? MaxDevIndex { get; set; }

		/// <summary>
		/// Gets or sets the Mean Dev
		/// </summary>
		[JsonProperty(PropertyName = "Mean Dev")]
		public double? MeanDev { get; set; }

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
		/// Gets or sets the Min Dev Index
		/// </summary>
		[JsonProperty(PropertyName = "Min Dev Index")]
		public long? MinDevIndex { get; set; }

		/// <summary>
		/// Gets or sets the No. Pts
		/// </summary>
		[JsonProperty(PropertyName = "No. Pts")]
		public long? NoPts { get; set; }

		/// <summary>
		/// Gets or sets the RMS Dev
		/// </summary>
		[JsonProperty(PropertyName = "RMS Dev")]
		public double? RMSDev { get; set; }

		/// <summary>
		/// Gets or sets the Rejects Outliers
		/// </summary>
		[JsonProperty(PropertyName = "Rejects Outliers")]
		public string RejectsOutliers { get; set; }

		/// <summary>
		/// Gets or sets the Std Dev
		/// </summary>
		[JsonProperty(PropertyName = "Std Dev")]
		public double? StdDev { get; set; }
    }
}
