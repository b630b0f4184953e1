/*
 * Entries are UDFData built asynchronously from a sheet, a formula and its column and row indexes,
 * optionally through a given IInspectorClient. They are added per workbook or saved per report
 * sheet id, and WaitForCache returns a Task for one workbook or a list of them.
 */
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Polyworks;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core {
	/// <summary>
	/// Clase utilitaria para administrar el cache de las formulas
	/// </summary>
	public interface ICacheUtil {

		void AddCache(IReportWorkbook workbook, UDFData cacheData);
		Task<UDFData> CreateCacheData(IReportSheet report, IFormula f, int indexCol, int indexRow);
		Task<UDFData> CreateCacheData(IReportSheet report, IFormula f, int indexCol, int indexRow, IInspectorClient client);
		void SaveCache(IReportWorkbook wb, List<IFormula> formulas, string reportSheetId);
		Task WaitForCache(IReportWorkbook book);
		Task WaitForCache(List<IReportWorkbook> newWorkbooks);
	}
}
