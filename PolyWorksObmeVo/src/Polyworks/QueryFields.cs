/*
 * Joins a list of field names into one comma-separated string, so ["Name","Id"] gives "Name,Id".
 */
using System.Collections.Generic;

namespace PolyWorksObmeVo.Polyworks
{
    public class QueryFields
    {
        /// <summary>
        /// An empty list gives an empty string, a single item is returned as is, and a null list
        /// throws on fields.Count.
        /// </summary>
        public string SelectedFields(List<string> fields)
        {
            string stringFields = "";
            int count = 0;
            if (fields.Count == 1)
            {
                return fields[0];
            }
            if (fields.Count > 1)
            {
                foreach (var field in fields)
                {
                    stringFields += field;
                    if (count < fields.Count - 1)
                    {
                        stringFields += ",";
                    }
                    count++;
                }
            }
            return stringFields;
        }

    }
}
