/*
 * Version constants 1.0; because they are const, their values are compiled into every caller that
 * reads them.
 */
namespace PolyWorksObmeVo.Util
{
    public static class UdfVersion
    {
        public const int Major = 1;
        public const int Minor = 0;
    }
}
