/*
 * Declares an empty internal class with no members.
 */
namespace PolyWorksObmeVo.Util
{
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Policy;

    internal class Comparers
    {
    }
}
