using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// Base for measured features. Date and Time are kept as the raw strings the service sends, not
    /// parsed. Subclasses add only the fields of their own feature type.
    /// </summary>
    public class Feature : MeasurementObject
    {
		/// <summary>
		/// Gets or sets the Date
		/// </summary>
		[JsonProperty(PropertyName = "Date")]
		public string Date { get; set; }

		/// <summary>
		/// Gets or sets the Feature Data Alignments
		/// </summary>
		[JsonProperty(PropertyName = "Feature Data Alignments")]
		public string FeatureDataAlignments { get; set; }

		/// <summary>
		/// Gets or sets the Feature Points Data Alignments
		/// </summary>
		[JsonProperty(PropertyName = "Feature Points Data Alignments")]
		public string FeaturePointsDataAlignments { get; set; }

		/// <summary>
		/// Gets or sets the Object Meas Script
		/// </summary>
		[JsonProperty(PropertyName = "Object Meas Script")]
		public string ObjectMeasScript { get; set; }

		/// <summary>
		/// Gets or sets the Time
		/// </summary>
		[JsonProperty(PropertyName = "Time")]
		public string Time { get; set; }

		/// <summary>
		/// Gets or sets the Type
		/// </summary>
		[JsonProperty(PropertyName = "Type")]
		public string Type { get; set; }
    }
}
