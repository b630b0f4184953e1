/*
 * Points the REST data source, fixed at version 1.0, at a local test address under a mock display
 * name.
 */
using System;

namespace PolyWorksObmeVo.Polyworks
{
    public class DataSourceMock : DataSourceRestApi
    {
        public DataSourceMock() : base("1.0")
        {
            URIBase = new Uri("http://localhost/TestRestinspector/api/v1/");
            DataSourceName = "PolyWorks | Inspector Mock";
        }
    }
}
