using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// An ellipse feature with fit statistics for the ellipse itself and for its local plane. The
    /// index fields are long and the deviations double, matching the JSON types. Each value stays
    /// null when the service omits it.
    /// </summary>
    public class Ellipse : Feature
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
		/// Gets or sets the Local Plane Fit Type
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Fit Type")]
		public string LocalPlaneFitType { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Max Dev
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Max Dev")]
		public double? LocalPlaneMaxDev { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Max Dev Index
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Max Dev Index")]
		public long? LocalPlaneMaxDevIndex { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Mean Dev
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Mean Dev")]
		public double? LocalPlaneMeanDev { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Min Dev
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Min Dev")]
		public double? LocalPlaneMinDev { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Min Dev Index
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Min Dev Index")]
		public long? LocalPlaneMinDevIndex { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane No. Pts
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane No. Pts")]
		public long? LocalPlaneNoPts { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane RMS Dev
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane RMS Dev")]
		public double? LocalPlaneRMSDev { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Rejects Outliers
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Rejects Outliers")]
		public string LocalPlaneRejectsOutliers { get; set; }

		/// <summary>
		/// Gets or sets the Local Plane Std Dev
		/// </summary>
		[JsonProperty(PropertyName = "Local Plane Std Dev")]
		public double? LocalPlaneStdDev { get; set; }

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
