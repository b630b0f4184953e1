using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A flush-and-gap measurement. It has measured points on both sides plus a measurement zone
    /// given by centre, directions and size. Offsets stay null when the service omits them.
    /// </summary>
    public class FlushGap : MeasurementObject
    {
		/// <summary>
		/// Gets or sets the A1 Offset
		/// </summary>
		[JsonProperty(PropertyName = "A1 Offset")]
		public double? A1Offset { get; set; }

		/// <summary>
		/// Gets or sets the A2 Offset
		/// </summary>
		[JsonProperty(PropertyName = "A2 Offset")]
		public double? A2Offset { get; set; }

		/// <summary>
		/// Gets or sets the B1 Offset
		/// </summary>
		[JsonProperty(PropertyName = "B1 Offset")]
		public double? B1Offset { get; set; }

		/// <summary>
		/// Gets or sets the B2 Offset
		/// </summary>
		[JsonProperty(PropertyName = "B2 Offset")]
		public double? B2Offset { get; set; }

		/// <summary>
		/// Gets or sets the C-S Name
		/// </summary>
		[JsonProperty(PropertyName = "C-S Name")]
		public string CSName { get; set; }

		/// <summary>
		/// Gets or sets the Idx
		/// </summary>
		[JsonProperty(PropertyName = "Idx")]
		public long? Idx { get; set; }

		/// <summary>
		/// Gets or sets the Meas A1
		/// </summary>
		[JsonProperty(PropertyName = "Meas A1")]
		public XYZ MeasA1 { get; set; }

		/// <summary>
		/// Gets or sets the Meas A2
		/// </summary>
		[JsonProperty(PropertyName = "Meas A2")]
		public XYZ MeasA2 { get; set; }

		/// <summary>
		/// Gets or sets the Meas AC
		/// </summary>
		[JsonProperty(PropertyName = "Meas AC")]
		public XYZ MeasAC { get; set; }

		/// <summary>
		/// Gets or sets the Meas B1
		/// </summary>
		[JsonProperty(PropertyName = "Meas B1")]
		public XYZ MeasB1 { get; set; }

		/// <summary>
		/// Gets or sets the Meas B2
		/// </summary>
		[JsonProperty(PropertyName = "Meas B2")]
		public XYZ MeasB2 { get; set; }

		/// <summary>
		/// Gets or sets the Meas BC
		/// </summary>
		[JsonProperty(PropertyName = "Meas BC")]
		public XYZ MeasBC { get; set; }

		/// <summary>
		/// Gets or sets the Meas Method
		/// </summary>
		[JsonProperty(PropertyName = "Meas Method")]
		public string MeasMethod { get; set; }

		/// <summary>
		/// Gets or sets the Meas Zone Ctr
		/// </summary>
		[JsonProperty(PropertyName = "Meas Zone Ctr")]
		public XYZ MeasZoneCtr { get; set; }

		/// <summary>
		/// Gets or sets the Meas Zone Flush IJK
		/// </summary>
		[JsonProperty(PropertyName = "Meas Zone Flush IJK")]
		public IJK MeasZoneFlushIJK { get; set; }

		/// <summary>
		/// Gets or sets the Meas Zone Gap IJK
		/// </summary>
		[JsonProperty(PropertyName = "Meas Zone Gap IJK")]
		public IJK MeasZoneGapIJK { get; set; }

		/// <summary>
		/// Gets or sets the Meas Zone Height
		/// </summary>
		[JsonProperty(PropertyName = "Meas Zone Height")]
		public double? MeasZoneHeight { get; set; }

		/// <summary>
		/// Gets or sets the Meas Zone IJK
		/// </summary>
		[JsonProperty(PropertyName = "Meas Zone IJK")]
		public IJK MeasZoneIJK { get; set; }

		/// <summary>
		/// Gets or sets the Meas Zone Width
		/// </summary>
		[JsonProperty(PropertyName = "Meas Zone Width")]
		public double? MeasZoneWidth { get; set; }

		/// <summary>
		/// Gets or sets the Nom Method
		/// </summary>
		[JsonProperty(PropertyName = "Nom Method")]
		public string NomMethod { get; set; }

		/// <summary>
		/// Gets or sets the Object Meas Script
		/// </summary>
		[JsonProperty(PropertyName = "Object Meas Script")]
		public string ObjectMeasScript { get; set; }

		/// <summary>
		/// Gets or sets the Type
		/// </summary>
		[JsonProperty(PropertyName = "Type")]
		public string Type { get; set; }
    }
}
