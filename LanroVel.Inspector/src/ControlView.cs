/*
 * A named Resource with Content text read from JSON and a list of Dimension objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class ControlView : Resource
    {
        public List<Dimension> listDimensions;

        /// <summary>
        /// Because the constructor creates the list, code can add dimensions straight away, without
        /// a null check.
        /// </summary>
        public ControlView()
        {
            listDimensions = new List<Dimension>();
        }
        [JsonProperty("Content")]
        public string Content { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
}
