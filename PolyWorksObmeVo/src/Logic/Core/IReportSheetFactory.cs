/*
 * Builds an IReportSheet over an Excel Worksheet, bound to a data source and the Excel
 * Application.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Polyworks;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface IReportSheetFactory
    {
        IReportSheet Create(Worksheet sheet, IPolyworksDataSource ds, Microsoft.Office.Interop.Excel.Application app);
    }
}
