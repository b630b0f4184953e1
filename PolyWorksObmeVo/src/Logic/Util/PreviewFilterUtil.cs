using System.Linq;
using System.Text;

namespace PolyWorksObmeVo.Logic.Util
{
    /// <summary>
    /// Prepares user text for preview filter expressions by escaping wildcard and quote characters,
    /// and detects characters that the filter cannot take.
    /// </summary>
    public class PreviewFilterUtil
    {
        /// <summary>
        /// Some characters (ie. %*'[] are interpreted as a filter in the query)
        /// NOTICE: When using the LIKE operator, these characters are interpreted as wildcards. To use these characters literally, enclose them in brackets ([] ).
        /// For more info: https://msdn.microsoft.com/en-us/library/vstudio/ms172153.aspx
        /// </summary>
        /// <param name="value"></param>
        public static string EscapeValues(string value)
        {
            // A null value throws here. The capacity is only the starting size; escaping can make
            // the result longer.
            var stringBuilder = new StringBuilder(value.Length);

            for (var i = 0; i < value.Length; i++)
            {
                var c = value[i];
                switch (c)
                {
                    case '%':
                    case '*':
                    case '[':
                    case ']':
                        // Wildcard and bracket characters are wrapped in brackets so they match
                        // literally, e.g. "50%" becomes "50[%]".
                        stringBuilder.Append("[").Append(c).Append("]");
                        break;
                    case '\'':
                        // A single quote is doubled so it does not end the quoted literal, e.g.
                        // "O'Neil" becomes "O''Neil".
                        stringBuilder.Append("''");
                        break;
                    default:
                        stringBuilder.Append(c);
                        break;
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Checks if the value has restricted values (Characters that could throw exception)
        /// </summary>
        /// <param name="value"></param>
        public static bool HasRestrictedValues(string value)
        {
            // A null value throws here; an empty string has no restricted characters.
            for (var i = 0; i < value.Length; i++)
            {
                if (IsRestrictedChar(value[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the character is restricted chracter (ie. ?;")
        /// </summary>
        /// <param name="c"></param>
        public static bool IsRestrictedChar(char c)
        {
            switch (c)
            {
                // '*' is both restricted here and escaped by EscapeValues, so a value with '*' is
                // reported as restricted even though it could be escaped.
                case '*':
                case '\\':
                case '<':
                case '>':
                case '|':
                case '?':
                case '/':
                case ':':
                case '"':

                    return true;
                default:
                    return false;
            }
        }
    }
}
