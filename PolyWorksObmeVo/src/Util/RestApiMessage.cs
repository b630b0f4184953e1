/*
 * Pulls a tooltip text out of a REST exception's JSON body when the body carries one specific
 * error id.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.IO;
    using IMOpenAPI;
    using Newtonsoft.Json;
    using LanroVel.Inspector;

    internal class RestApiMessage
    {
        /// <summary>
        /// Returns true only for that id. The text is the message, followed by the first
        /// sub-result's message if there is one, so "A" with sub-result "B" gives "A - B.". Parse
        /// failures or a null body return false with an empty string.
        /// </summary>
        public static bool GetRestAPIMsg(RestException ex, out string tooltipMsg)
        {
            tooltipMsg = string.Empty;

            try
            {
                ExceptionContent obj = null;

                using (var jsonReader = new JsonTextReader(new StringReader(ex.Content)))
                {
                    obj = new JsonSerializer().Deserialize<ExceptionContent>(jsonReader);
                }

                if (obj != null)
                {
                    if (obj.id == "29e6bfdb-a317-4b07-93e4-d36877a88b56")
                    {
                        tooltipMsg += obj.message;
                        if (obj.subResults != null && obj.subResults.Count > 0)
                        {
                            tooltipMsg += " - " + obj.subResults[0].message + ".";
                        }

                        return true;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
