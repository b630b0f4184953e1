using Newtonsoft.Json;
using System.Collections.Generic;

namespace LanroVel.Inspector
{
    /// <summary>
    /// Base for objects that carry dimensions. It holds both the dimension URIs and the loaded
    /// Dimension objects.
    /// </summary>
    public class MeasurementObject : Resource
    {
        /// <summary>
        /// Both lists start empty, so callers can add to them or enumerate them without null
        /// checks.
        /// </summary>
        public MeasurementObject()
        {
            // listDimensions has no JsonProperty, so it binds under its own member name.
            listDimensions = new List<Dimension>();
            Dimensions = new List<string>();
        }

        /// <summary>
        /// Holds a list of Dimension objects
        /// </summary>
        public List<Dimension> listDimensions { get; set; }

        /// <summary>
        /// Holds a list of Dimension URI
        /// </summary>
        public List<string> Dimensions { get; set; }

        /// <summary>
        /// Gets or sets the Custom Properties
        /// </summary>
        [JsonProperty(PropertyName = "Custom Properties")]
        public List<CustomProperty> CustomProperties { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }
    }
}
