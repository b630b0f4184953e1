/*
 * Holds a version made of year, major, minor and build numbers and orders two versions field by
 * field.
 */
using PolyWorksObmeVo.Resources.Language;

namespace PolyWorksObmeVo.Logic.Core
{
    public class RLVersion
    {
        private int TrunkYear { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Build { get; set; }
        /// <summary>
        /// Keeps only the last two digits of years of 100 or more, so 150 is stored as 50 and full
        /// and short years compare alike.
        /// </summary>
        public int Year { get => TrunkYear; set {
                if (value >= 100)
                {
                    TrunkYear = value % 100;
                }
                else
                {
                    TrunkYear = value;
                }
            } }

        /// <summary>
        /// Returns -1, 0 or 1; the first field that differs, in Year, Major, Minor, Build order,
        /// decides the result.
        /// </summary>
        public int Compare(RLVersion version)
        {
            if (Year < version.Year)
                return -1;
            if (Year > version.Year)
                return 1;
            if (Major < version.Major)
                return -1;
            if (Major > version.Major)
                return 1;
            if (Minor < version.Minor)
                return -1;
            if (Minor > version.Minor)
                return 1;
            if (Build < version.Build)
                return -1;
            if (Build > version.Build)
                return 1;
            return 0;
        }
    }
}
