// Stand-in for the inspection application's REST API (see RestServer.cs): the `filter` query
// parameter, in the forms the add-in writes: `Id eq 'x' or Name eq 'x'`, `'Control Internal' eq 'x'`,
// `contains(SchemaTypeHierarchy,Piece) eq true`, joined by `and` / `or` (and binding tighter), with
// parentheses. The left side of `eq` is a field (bare or quoted), the right side a value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace InspectorStandIn
{
    internal class Filter
    {
        private readonly List<string> tokens;
        private int position;

        private Filter(string text)
        {
            tokens = Tokenize(text);
        }

        /// <summary>
        /// The test a resource must pass; throws ArgumentException on a filter it cannot read.
        /// </summary>
        public static Func<JObject, bool> Parse(string text)
        {
            var filter = new Filter(text);
            var test = filter.Or();
            if (filter.position != filter.tokens.Count)
            {
                throw new ArgumentException($"Unexpected '{filter.tokens[filter.position]}' in filter");
            }
            return test;
        }

        private Func<JObject, bool> Or()
        {
            var left = And();
            while (Accept("or"))
            {
                var l = left;
                var r = And();
                left = o => l(o) || r(o);
            }
            return left;
        }

        private Func<JObject, bool> And()
        {
            var left = Comparison();
            while (Accept("and"))
            {
                var l = left;
                var r = Comparison();
                left = o => l(o) && r(o);
            }
            return left;
        }

        private Func<JObject, bool> Comparison()
        {
            if (Accept("("))
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            Func<JObject, JToken> left;
            if (Accept("contains"))
            {
                Expect("(");
                string field = Value(Next());
                Expect(",");
                string value = Value(Next());
                Expect(")");
                left = o => Contains(o[field], value);
            }
            else
            {
                string field = Value(Next());
                left = o => o[field];
            }
            Expect("eq");
            string literal = Next();
            return o => Equal(left(o), literal);
        }

        private static JToken Contains(JToken token, string value)
        {
            if (token is JArray array)
            {
                return array.Any(t => (string)t == value);
            }
            return token != null && token.Type == JTokenType.String && ((string)token).Contains(value);
        }

        private static bool Equal(JToken token, string literal)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return literal == "null";
            }
            if (token.Type == JTokenType.Boolean)
            {
                return literal == ((bool)token ? "true" : "false");
            }
            return token is JValue value && Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture) == Value(literal);
        }

        /// <summary>
        /// The text of a token: a quoted string without its quotes ('' stands for '), or the bare word.
        /// </summary>
        private static string Value(string token)
        {
            return token.StartsWith("'") ? token.Substring(1, token.Length - 2).Replace("''", "'") : token;
        }

        private bool Accept(string token)
        {
            if (position < tokens.Count && tokens[position] == token)
            {
                position++;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
            {
                throw new ArgumentException($"Expected '{token}' in filter");
            }
        }

        private string Next()
        {
            if (position >= tokens.Count || "(),".Contains(tokens[position]))
            {
                throw new ArgumentException("Expected a field or a value in filter");
            }
            return tokens[position++];
        }

        private static List<string> Tokenize(string text)
        {
            var result = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(' || c == ')' || c == ',')
                {
                    result.Add(c.ToString());
                    i++;
                }
                else if (c == '\'')
                {
                    var quoted = new StringBuilder("'");
                    for (i++; ; i++)
                    {
                        if (i >= text.Length)
                        {
                            throw new ArgumentException("Unterminated string in filter");
                        }
                        if (text[i] == '\'' && (i + 1 >= text.Length || text[i + 1] != '\''))
                        {
                            break;
                        }
                        if (text[i] == '\'')
                        {
                            quoted.Append('\'');
                            i++;
                        }
                        quoted.Append(text[i]);
                    }
                    result.Add(quoted.Append('\'').ToString());
                    i++;
                }
                else
                {
                    int start = i;
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && "(),'".IndexOf(text[i]) < 0)
                    {
                        i++;
                    }
                    result.Add(text.Substring(start, i - start));
                }
            }
            return result;
        }
    }
}
