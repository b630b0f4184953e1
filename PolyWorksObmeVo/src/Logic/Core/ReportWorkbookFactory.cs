/*
 * Wraps an Excel workbook and application in a new ReportWorkbook each time Create is called.
 */
using Microsoft.Office.Interop.Excel;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.Core
{
    [ExcludeFromCodeCoverage]
    public class ReportWorkbookFactory : IReportWorkbookFactory
    {
        public IReportWorkbook Create(Workbook book, Application app)
        {
            return new ReportWorkbook(book, app);
        }
    }
}
