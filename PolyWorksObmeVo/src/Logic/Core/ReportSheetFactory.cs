/*
 * Creates report sheets for worksheets, giving each one its data source, the Excel application and
 * its own new SheetCopy.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Polyworks;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Logic.Core
{
    public class ReportSheetFactory : IReportSheetFactory
    {
        [ExcludeFromCodeCoverage]
        public IReportSheet Create(Worksheet sheet, IPolyworksDataSource ds, Application app)
        {
            return new ReportSheet(sheet, ds, app, new SheetCopy());
        }
    }
}
