/*
 * Groups measurement objects under one type string; the constructor starts the group with its
 * first object, and more can be added through ListObjects.
 */
using LanroVel.Inspector;
using System;
using System.Collections.Generic;


namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class FeaturesPerSchemaTypeHierarchy
    {
        public String Type { get; set; }

        public List<MeasurementObject> ListObjects { get; set; }

        public FeaturesPerSchemaTypeHierarchy(String type, MeasurementObject object_)
        {
            ListObjects = new List<MeasurementObject>();
            Type = type;
            ListObjects.Add(object_);
        }
    }


}
