/*
 * Orders strings that parse as integers before the ones that do not; two non-integers compare
 * equal.
 */
namespace PolyWorksObmeVo.Util
{
    using System.Collections.Generic;

    internal class IntegerInStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            int iX;
            int iY;
            bool tryParseX = int.TryParse(x, out iX);
            bool tryParseY = int.TryParse(y, out iY);
            if (tryParseX && tryParseY)
            {
                // Numeric pairs return their difference, so "3" against "10" gives -7.
                return iX - iY;
            }
            else if (tryParseX && !tryParseY)
            {
                return int.MinValue + 1;
            }
            else if (!tryParseX && tryParseY)
            {
                return int.MaxValue;
            }

            return 0;
        }
    }
}
