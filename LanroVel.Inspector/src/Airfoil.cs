using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace LanroVel.Inspector
{
    /// <summary>
    /// Defines an Airfoil object.
    /// </summary>
    public class Airfoil : MeasurementObject
    {
        /// <summary>
        /// Name of the coordinate system used.
        /// </summary>
        [JsonProperty(PropertyName = "C-S Name")]
        public string CSName { get; set; }

        /// <summary>
        /// Direction of the datum as nominal vector IJK.
        /// </summary>
        [JsonProperty(PropertyName = "Datum IJK")]
        public IJK DatumIJK { get; set; }

        /// <summary>
        /// Whether nominal edges were used. Nominal edges are defined at inspection steps.
        /// </summary>
        [JsonProperty(PropertyName = "Edges")]
        public string Edges { get; set; }

        /// <summary>
        /// The numeric identifier of the measurement object. It will keep its value even if the measurement
        /// object is renamed.
        /// </summary>
        [JsonProperty(PropertyName = "Idx")]
        public long? Idx { get; set; }

        /// <summary>
        /// Geometrical shape of the leading edge.
        /// </summary>
        [JsonProperty(PropertyName = "LE Shape")]
        public string LEShape { get; set; }

        /// <summary>
        /// Location of the center of mass of the section, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Ctrd")]
        public XYZ MeasCtrd { get; set; }

        /// <summary>
        /// Location of the center of the leading edge circle, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas LE Circle Ctr")]
        public XYZ MeasLECircleCtr { get; set; }

        /// <summary>
        /// Actual leading edge point, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas LE Pt")]
        public XYZ MeasLEPt { get; set; }

        /// <summary>
        /// Location of the tangent point for the actual leading edge point, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas LE Tg Pt")]
        public XYZ MeasLETgPt { get; set; }

        /// <summary>
        /// Location of the point where the measured airfoil is the thickest, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Max Thk Pt")]
        public XYZ MeasMaxThkPt { get; set; }

        /// <summary>
        /// The Method used to measure the airfoil sections.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Method")]
        public string MeasMethod { get; set; }

        /// <summary>
        /// Center of the best fit circle of the mid-camber points, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas SEC Ctr")]
        public XYZ MeasSECCtr { get; set; }

        /// <summary>
        /// Location of the stacking axis, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Stacking Pt")]
        public XYZ MeasStackingPt { get; set; }

        /// <summary>
        /// Location the trailing edge circle center, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas TE Circle Ctr")]
        public XYZ MeasTECircleCtr { get; set; }

        /// <summary>
        /// Actual trailing edge point as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas TE Pt")]
        public XYZ MeasTEPt { get; set; }

        /// <summary>
        /// Location of the tangent point for the actual trailing edge point, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas TE Tg Pt")]
        public XYZ MeasTETgPt { get; set; }

        /// <summary>
        /// Location of the center of nominal zones, as coordinates XYZ.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Zone Ctr")]
        public XYZ MeasZoneCtr { get; set; }

        /// <summary>
        /// Measured height of the airfoil zones.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Zone Height")]
        public double? MeasZoneHeight { get; set; }

        /// <summary>
        /// Measured height direction of the airfoil zones, as nominal vector IJK.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Zone Height IJK")]
        public IJK MeasZoneHeightIJK { get; set; }

        /// <summary>
        /// Measured direction of the airfoil zones, as nominal vector IJK.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Zone IJK")]
        public IJK MeasZoneIJK { get; set; }

        /// <summary>
        /// Measured width of the airfoil zones.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Zone Width")]
        public double? MeasZoneWidth { get; set; }

        /// <summary>
        /// Measured width and height directions of the airfoil zones, as nominal vector IJK.
        /// </summary>
        [JsonProperty(PropertyName = "Meas Zone Width IJK")]
        public IJK MeasZoneWidthIJK { get; set; }

        /// <summary>
        /// The Method used to compute the nominal airfoil sections.
        /// </summary>
        [JsonProperty(PropertyName = "Nom Method")]
        public string NomMethod { get; set; }

        /// <summary>
        /// Name of the script that allows to measure the Measurement Object.
        /// </summary>
        [JsonProperty(PropertyName = "Object Meas Script")]
        public string ObjectMeasScript { get; set; }

        /// <summary>
        /// Geometrical shape of the trailing edge.
        /// </summary>
        [JsonProperty(PropertyName = "TE Shape")]
        public string TEShape { get; set; }

        /// <summary>
        /// Type of the measurement.
        /// </summary>
        [JsonProperty(PropertyName = "Type")]
        public string Type { get; set; }
    }
}
