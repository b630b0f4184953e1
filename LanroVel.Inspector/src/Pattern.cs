using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// A pattern feature whose only extra field is its datum label.
    /// </summary>
    public class Pattern : Feature
    {
		/// <summary>
		/// Gets or sets the Datum Label
		/// </summary>
		[JsonProperty(PropertyName = "Datum Label")]
		public string DatumLabel { get; set; }
    }
}
