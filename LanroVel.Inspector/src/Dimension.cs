using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A dimension result: nominal, measured, deviation, tolerance and pass/warn outcome. JSON
    /// field names such as "% Tol" and "Char No." cannot be C# identifiers, so each property maps
    /// to its field through JsonProperty. A field the service leaves out stays null.
    /// </summary>
    public class Dimension : Resource
    {
		/// <summary>
		/// Gets or sets the % Tol
		/// </summary>
		[JsonProperty(PropertyName = "% Tol")]
		public int? PercentTol { get; set; }

		/// <summary>
		/// Gets or sets the Char Name
		/// </summary>
		[JsonProperty(PropertyName = "Char Name")]
		public string CharName { get; set; }

		/// <summary>
		/// Gets or sets the Char No.
		/// </summary>
		[JsonProperty(PropertyName = "Char No.")]
		public string CharNo { get; set; }

		/// <summary>
		/// Gets or sets the Composite
		/// </summary>
		[JsonProperty(PropertyName = "Composite")]
		public string Composite { get; set; }

		/// <summary>
		/// Gets or sets the Control
		/// </summary>
		[JsonProperty(PropertyName = "Control")]
		public string Control { get; set; }

		/// <summary>
		/// Gets or sets the Control Internal
		/// </summary>
		[JsonProperty(PropertyName = "Control Internal")]
		public string ControlInternal { get; set; }

		/// <summary>
		/// Gets or sets the Custom Properties
		/// </summary>
		[JsonProperty(PropertyName = "Custom Properties")]
		public List<CustomProperty> CustomProperties { get; set; }

		/// <summary>
		/// Gets or sets the DRF
		/// </summary>
		[JsonProperty(PropertyName = "DRF")]
		public string DRF { get; set; }

		/// <summary>
		/// Gets or sets the Datum Features
		/// </summary>
		[JsonProperty(PropertyName = "Datum Features")]
		public string DatumFeatures { get; set; }

		/// <summary>
		/// Gets or sets the Dev
		/// </summary>
		[JsonProperty(PropertyName = "Dev")]
		public Deviation Dev { get; set; }

		/// <summary>
		/// Gets or sets the Dim CSys
		/// </summary>
		[JsonProperty(PropertyName = "Dim CSys")]
		public string DimCSys { get; set; }

		/// <summary>
		/// Gets or sets the Dim Data Align
		/// </summary>
		[JsonProperty(PropertyName = "Dim Data Align")]
		public string DimDataAlign { get; set; }

		/// <summary>
		/// Gets or sets the Ind Feature
		/// </summary>
		[JsonProperty(PropertyName = "Ind Feature")]
		public string IndFeature { get; set; }

		/// <summary>
		/// Gets or sets the Mat Cond Mod
		/// </summary>
		[JsonProperty(PropertyName = "Mat Cond Mod")]
		public string MatCondMod { get; set; }

		/// <summary>
		/// Gets or sets the Meas
		/// </summary>
		[JsonProperty(PropertyName = "Meas")]
		public double? Meas { get; set; }

		/// <summary>
		/// Gets or sets the Meas Date and Time
		/// </summary>
		[JsonProperty(PropertyName = "Meas Date and Time")]
		public DateTime? MeasDateAndTime { get; set; }

		/// <summary>
		/// Gets or sets the Nom
		/// </summary>
		[JsonProperty(PropertyName = "Nom")]
		public double? Nom { get; set; }

		/// <summary>
		/// Gets or sets the Note
		/// </summary>
		[JsonProperty(PropertyName = "Note")]
		public string Note { get; set; }

		/// <summary>
		/// Gets or sets the Object Name
		/// </summary>
		[JsonProperty(PropertyName = "Object Name")]
		public string ObjectName { get; set; }

		/// <summary>
		/// Gets or sets the Out Tol
		/// </summary>
		[JsonProperty(PropertyName = "Out Tol")]
		public double? OutTol { get; set; }

		/// <summary>
		/// Gets or sets the TZ Size
		/// </summary>
		[JsonProperty(PropertyName = "TZ Size")]
		public double? TZSize { get; set; }

		/// <summary>
		/// Gets or sets the Test
		/// </summary>
		[JsonProperty(PropertyName = "Test")]
		public string Test { get; set; }

		/// <summary>
		/// Gets or sets the Tol
		/// </summary>
		[JsonProperty(PropertyName = "Tol")]
		public GeometryControlTolerance Tol { get; set; }

		/// <summary>
		/// Gets or sets the Warn Test
		/// </summary>
		[JsonProperty(PropertyName = "Warn Test")]
		public string WarnTest { get; set; }

        /// <summary>
        /// Picks the control name to use for this dimension. ControlInternal wins whenever it has
        /// text; otherwise Control is returned.
        /// </summary>
        public string GetPreferredControlName()
        {
            // Null and empty are treated alike, so an empty internal name never hides Control.
            if (string.IsNullOrEmpty(ControlInternal))
            {
                // This may still be null when neither name was sent.
                return Control;
            }
            return ControlInternal;
        }
    }
}
