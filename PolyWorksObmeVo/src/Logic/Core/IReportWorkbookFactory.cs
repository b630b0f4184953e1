/*
 * Wraps an Excel Workbook and its Application in an IReportWorkbook.
 */
using Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface IReportWorkbookFactory
    {
        IReportWorkbook Create(Workbook book, Microsoft.Office.Interop.Excel.Application app);
    }
}
