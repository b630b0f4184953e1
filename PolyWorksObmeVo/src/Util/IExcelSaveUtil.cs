/*
 * Excel save hooks that report back through ref flags: one sets cancellation and the other sets a
 * result.
 */
namespace PolyWorksObmeVo.Util
{
    public interface IExcelSaveUtil
    {
        void DefaultSaveExcel(Microsoft.Office.Interop.Excel.Workbook wb, ref bool cancel);
        void ShowUnsavedExcel(Microsoft.Office.Interop.Excel.Workbook wb, ref bool result);
    }
}
