/*
 * Builds text filter expressions for the userdata queries: comparisons on Id, Name or a piece's
 * name property, schema-type checks, and or-combinations of these. Id and name values pass through
 * UrlEncodeName before being placed in single quotes, while schema type names are inserted
 * unencoded.
 */
using System.Text;

using LanroVel.Inspector;
using System.Linq;

namespace PolyWorksObmeVo.Polyworks
{
    public class QueryFilters
    {
        /// <summary>
        /// Characters in this set are written as %XX hex; all others, including spaces, single
        /// quotes and non-ASCII letters, pass through unchanged.
        /// </summary>
        private static readonly string reservedCharacters = "!*();:@&=+$,/?%#[]";

        // Percent-encodes (kind of), escaping special characters (not unicode) in input
        // https://stackoverflow.com/questions/819683/encoding-encodeuricomponent-in-c-sharp
        public static string UrlEncodeName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Example: a&b's becomes a%26b''s, since the quote is doubled here and the & is
            // written as %26 by the loop below.
            value = value.Replace("'", "''"); //escape single quotes for filter syntax. See https://docs.oasis-open.org/odata/odata/v4.01/odata-v4.01-part2-url-conventions.html#_Toc31360946

            StringBuilder result = new StringBuilder();

            foreach (char symbol in value)
            {
                if (reservedCharacters.IndexOf(symbol) == -1)
                {
                    result.Append(symbol);
                }
                else
                {
                    // Writes the character code as two uppercase hex digits, so '#' gives %23.
                    result.AppendFormat("%{0:X2}", (int)symbol);
                }
            }

            return result.ToString();
        }

        public string BySchemaType(string type) => $"contains(SchemaTypeHierarchy,{type}) eq true";
        /// <summary>
        /// Uses the type's short name without namespace, so BySchemaType&lt;PieceBase&gt;() gives
        /// contains(SchemaTypeHierarchy,PieceBase) eq true.
        /// </summary>
        public string BySchemaType<T>() => BySchemaType(typeof(T).Name);

        public static string ByName(string name)
        {
            name = UrlEncodeName(name);
            return $"Name eq '{name}'";
        }

        public static string ById(string id)
        {
            id = UrlEncodeName(id);
            return $"Id eq '{id}'";
        }
        /// <summary>
        /// Matches on either field, so "A1" gives Id eq 'A1' or Name eq 'A1'.
        /// </summary>
        public static string ByIdOrName(string idOrName) => $"{ById(idOrName)} or {ByName(idOrName)}";
        private static string ByDimensionNameInternal(string name)
        {
            name = UrlEncodeName(name);
            return $"'Control Internal' eq '{name}'";
        }

        private static string ByDimensionName(string name)
        {
            name = UrlEncodeName(name);
            return $"'Control' eq '{name}'";
        }
        /// <summary>
        /// Property names that contain a space are written in single quotes here, as ByPieceName
        /// does for FilterForName.
        /// </summary>
        public static string ByDimensionIdOrName(string idOrName) => $"{ById(idOrName)} or {ByDimensionNameInternal(idOrName)} or {ByDimensionName(idOrName)}";

        public static string ByPieceName(PieceBase piece, string value)
        {
            string filterBy = piece.FilterForName;
            value = UrlEncodeName(value);

            // Example: a FilterForName of "Part Name" gives 'Part Name' eq 'value', while "Name"
            // stays unquoted.
            if (filterBy.Split(' ').Length > 1) // if it contains spaces, quote for filter syntax
            {
                filterBy = $"'{filterBy}'";
            }

            return $"{filterBy} eq '{value}'";
        }

        public static string ByPieceIdOrName(string idOrName, PieceBase piece) => $"{ById(idOrName)} or {ByPieceName(piece, idOrName)} or {ByName(idOrName)}";

        /// <summary>
        /// Gives the same test as BySchemaType("Piece"), except for the space after the comma.
        /// </summary>
        public string FilterPieces() => $"contains(SchemaTypeHierarchy, Piece) eq true";

        public string FilterPieceTemplates() => $"contains(SchemaTypeHierarchy, PieceTemplate) eq true";
    }
}
