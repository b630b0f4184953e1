/*
 * Declares a factory that creates an IInsertCache bound to one workbook and sheet.
 */
namespace PolyWorksObmeVo.Logic.Core {
	public interface IInsertCacheFactory {
		IInsertCache Create(IReportWorkbook workbook, IReportSheet sheet);
	}
}
