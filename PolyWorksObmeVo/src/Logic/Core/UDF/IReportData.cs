/*
 * Resolves report sheet ids, either from a formula's calling cell or from a sheet name within a
 * workbook.
 */
namespace PolyWorksObmeVo.Logic.Core.UDF
{
	public interface IReportData
	{
		string FindSheetId(CallerData caller);
		string FindMissingSheetId(string sheetNameMissing, IReportWorkbook workbook);
	}
}
