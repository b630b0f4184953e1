/*
 * Holds the result of a connection check: a two-value status where Unstable is the default zero,
 * plus an id and message.
 */
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Polyworks
{
    [ExcludeFromCodeCoverage]
    public class ConnectionState
    {
        public enum State
        {
            Unstable = 0,
            OK = 1
        }

        public State Status { get; set; }

        public string Id { get; set; }

        public string Msg { get; set; }
    }
}
