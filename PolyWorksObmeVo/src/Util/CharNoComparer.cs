/*
 * Sorts strings in natural order by splitting them into runs of digits and non-digits and
 * comparing the runs pair by pair. Numeric runs compare by value and other runs compare as text. A
 * constructor flag reverses the whole order.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public class CharNoComparer : IComparer<string>
    {
        private bool Ascendent { get; set; }

        public CharNoComparer()
        {
            this.Ascendent = true;
        }

        public CharNoComparer(bool e)
        {
            this.Ascendent = e;
        }

        /// <summary>
        /// In descending mode every result is negated, so empty strings move from last to first.
        /// </summary>
        public int Compare(string x, string y)
        {
            if (this.Ascendent)
            {
                return CompareStrings(x, y);
            }
            else
            {
                return CompareStrings(x, y) * -1;
            }
        }

        private int CompareStrings(string x, string y)
        {
            // The first flag is true when x is null or empty and the second when y is. A non-empty
            // x against an empty y returns -1, which places empty strings after all others in
            // ascending order.
            bool bothAreEmpty = string.IsNullOrEmpty(x);
            bool xIsEmptyAndYisNot = string.IsNullOrEmpty(y);
            if (bothAreEmpty && xIsEmptyAndYisNot)
            {
                return 0;
            }
            else if (!bothAreEmpty && xIsEmptyAndYisNot)
            {
                return -1;
            }
            else if (bothAreEmpty && !xIsEmptyAndYisNot)
            {
                return 1;
            }

            string a = x.Trim();
            string b = y.Trim();
            // Each match is one maximal run, so "ABC12" yields "ABC" and then "12".
            Match m = Regex.Match(a, @"\d+|\D+");
            Match n = Regex.Match(b, @"\d+|\D+");

            for (; m.Success && n.Success; m = m.NextMatch(), n = n.NextMatch())
            {
                int result = StringOrNumberComparator(m.Value, n.Value);
                if (result != 0)
                {
                    return result;
                }
            }

            // When all shared runs are equal, the string with more runs sorts later, so "ABC1"
            // comes before "ABC1B".
            if (m.Success)
            {
                return 1;
            }
            else if (n.Success)
            {
                return -1;
            }

            return 0;
        }

        private int StringOrNumberComparator(string x, string y)
        {
            /*
             * ABC1 < ABC1B < ABC2 < ABC12 < ABC100
             */
            double a;
            double b;

            // Both runs must parse as numbers, so "12" against "2" compares 12 with 2 rather than
            // comparing characters.
            if (double.TryParse(x, out a) && double.TryParse(y, out b))
            {
                return a.CompareTo(b);
            }

            return x.CompareTo(y);
        }
    }
}
