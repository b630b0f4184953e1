/*
 * Builds the localhost base address of the userdata REST API for a given port, in version 1.0 or
 * 1.1 form.
 */
namespace PolyWorksObmeVo.Polyworks
{
    internal class ConfigDataSource
    {
        // fetch the base url based on port

        public static string BaseUrlV1_0(int port)
        {
            return $"http://localhost:{port}/api/userdata/v1.0/";
        }

        public static string BaseUrlV1_1(int port)
        {
            return $"http://localhost:{port}/api/userdata/v1.1/";
        }
    }
}
