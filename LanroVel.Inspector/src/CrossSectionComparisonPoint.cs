/*
 * Adds cross-section data to ComparisonPoint: section name, data source, deviation spread,
 * filtering settings and two directions.
 */
using Newtonsoft.Json;
using static LanroVel.Inspector.InspectorHelper;
namespace LanroVel.Inspector
{
    public class CrossSectionComparisonPoint : ComparisonPoint
    {
        [JsonProperty("C-S Name")]
        public string CSName { get; set; }
        [JsonProperty("Data")]
        public string Data { get; set; }
        [JsonProperty("Max Data-Pt-to-Nom-Surf Ang")]
        public double? MaxDataPtToNomSurfAng { get; set; }
        /// <summary>
        /// Both direction fields, Mean Data IJK and Surf IJK, are read into IJK objects and stay
        /// null when their key is absent.
        /// </summary>
        [JsonProperty("Mean Data IJK")]
        public IJK MeanDataIJK { get; set; }
        [JsonProperty("RMS Dev")]
        public double? RMSDev { get; set; }
        [JsonProperty("Sign Filtering")]
        public string SignFiltering { get; set; }
        [JsonProperty("Std Dev")]
        public double? StdDev { get; set; }
        [JsonProperty("Surf IJK")]
        public IJK SurfIJK { get; set; }
        [JsonProperty("Tol Filtering")]
        public string TolFiltering { get; set; }
    }
}
