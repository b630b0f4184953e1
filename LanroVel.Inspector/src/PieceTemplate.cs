/*
 * Piece template that replaces the base filter key with the JSON key declared on its Name
 * property.
 */
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    public class PieceTemplate : PieceBase
    {
        public PieceTemplate() : base()
        {
            // GetType() is the runtime type, so the Name property is looked up on whatever class
            // was actually constructed.
            System.Reflection.PropertyInfo propertyInfo = GetType().GetProperty("Name");
            object[] customPropertStrings = propertyInfo.GetCustomAttributes(typeof(JsonPropertyAttribute), true) as object[];
            // Without a JsonProperty attribute, FilterForName keeps the base default "Name"; here
            // both paths give "Name".
            if ((customPropertStrings != null) && (customPropertStrings.Length > 0))
            {
                JsonPropertyAttribute myPropertyAttribute = (JsonPropertyAttribute)customPropertStrings[0];
                FilterForName = myPropertyAttribute.PropertyName;
            }
        }

		/// <summary>
		/// Gets or sets the Name
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }
    }
}
