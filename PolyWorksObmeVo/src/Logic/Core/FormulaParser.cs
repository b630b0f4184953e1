using System.Collections.Generic;
using System.Text;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Splits a worksheet function call such as =PW_PieceProperty("a","b",3) into its name and its
    /// argument texts. Arguments keep their quotes; commas inside quoted text or nested
    /// parentheses do not split.
    /// </summary>
    public class FormulaParser
    {
        public ParsedFormulaData Parse(string formula)
        {
            var data = new ParsedFormulaData();
            var text = (formula ?? string.Empty).Trim().TrimStart('=');
            var open = text.IndexOf('(');
            if (open < 0)
            {
                data.Name = text.Trim();
                return data;
            }

            data.Name = text.Substring(0, open).Trim();
            var current = new StringBuilder();
            var depth = 0;
            var quoted = false;
            for (int i = open + 1; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '(')
                {
                    depth++;
                }
                else if (!quoted && c == ')')
                {
                    if (depth == 0)
                    {
                        break;
                    }
                    depth--;
                }
                else if (!quoted && depth == 0 && c == ',')
                {
                    data.Parameters.Add(current.ToString().Trim());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }

            if (current.Length > 0 || data.Parameters.Count > 0)
            {
                data.Parameters.Add(current.ToString().Trim());
            }
            return data;
        }
    }

    /// <summary>
    /// The function name and the argument texts of one parsed call.
    /// </summary>
    public class ParsedFormulaData
    {
        public string Name { get; set; }

        public List<string> Parameters { get; set; } = new List<string>();
    }
}
