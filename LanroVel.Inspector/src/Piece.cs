using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace LanroVel.Inspector
{
    /// <summary>
    /// An inspected piece. Its name lives in "Piece Name", not "Name".
    /// </summary>
    public class Piece : PieceBase
    {
        /// <summary>
        /// Runs after the base constructor, so it overrides the default FilterForName of "Name".
        /// </summary>
        public Piece() : base()
        {
            // Reads the JSON field name from the PieceName attribute, so FilterForName follows any
            // change to that attribute.
            System.Reflection.PropertyInfo propertyInfo = GetType().GetProperty("PieceName");
            object[] customPropertStrings = propertyInfo.GetCustomAttributes(typeof(JsonPropertyAttribute), true) as object[];
            // If the attribute were missing, the base default "Name" would be kept.
            if ((customPropertStrings != null) && (customPropertStrings.Length > 0))
            {
                JsonPropertyAttribute myPropertyAttribute = (JsonPropertyAttribute)customPropertStrings[0];
                // For this class this becomes "Piece Name".
                FilterForName = myPropertyAttribute.PropertyName;
            }
        }

        /// <summary>
        /// Gets or sets the Approval Status
        /// </summary>
        [JsonProperty(PropertyName = "Approval Status")]
        public string ApprovalStatus { get; set; }

        /// <summary>
        /// Gets or sets the Custom Properties
        /// </summary>
        [JsonProperty(PropertyName = "Custom Properties")]
        public List<CustomProperty> CustomProperties { get; set; }

        /// <summary>
        /// Gets or sets the Date Time
        /// </summary>
        [JsonProperty(PropertyName = "Date Time")]
        public DateTime? DateTime { get; set; }

        /// <summary>
        /// Gets or sets the Device
        /// </summary>
        [JsonProperty(PropertyName = "Device")]
        public string Device { get; set; }

        /// <summary>
        /// Gets or sets the Email
        /// </summary>
        [JsonProperty(PropertyName = "Email")]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the Operator
        /// </summary>
        [JsonProperty(PropertyName = "Operator")]
        public string Operator { get; set; }

        /// <summary>
        /// Gets or sets the Order Number
        /// </summary>
        [JsonProperty(PropertyName = "Order Number")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the Piece Name
        /// </summary>
        [JsonProperty(PropertyName = "Piece Name")]
        public string PieceName { get; set; }

        /// <summary>
        /// Gets or sets the Piece Template Date Time
        /// </summary>
        [JsonProperty(PropertyName = "Piece Template Date Time")]
        public DateTime? PieceTemplateDateTime { get; set; }

        /// <summary>
        /// Gets or sets the Piece Template Name
        /// </summary>
        [JsonProperty(PropertyName = "Piece Template Name")]
        public string PieceTemplateName { get; set; }

        /// <summary>
        /// Gets or sets the Serial Number
        /// </summary>
        [JsonProperty(PropertyName = "Serial Number")]
        public string SerialNumber { get; set; }
    }
}
