/*
 * Exposes the four dot-separated parts of the assembly version that contains ExcelSaveUtil as
 * integer fields.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    public static class AddInVersion
    {
        public static readonly int Year = int.Parse(typeof(ExcelSaveUtil).Assembly.GetName().Version.ToString().Split(new char[] { '.' })[0]);
        public static readonly int Major = int.Parse(typeof(ExcelSaveUtil).Assembly.GetName().Version.ToString().Split(new char[] { '.' })[1]);
        public static readonly int Minor = int.Parse(typeof(ExcelSaveUtil).Assembly.GetName().Version.ToString().Split(new char[] { '.' })[2]);
        public static readonly int Build = int.Parse(typeof(ExcelSaveUtil).Assembly.GetName().Version.ToString().Split(new char[] { '.' })[3]);
    }
}
