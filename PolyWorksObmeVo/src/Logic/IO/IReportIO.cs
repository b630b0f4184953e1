/*
 * Reads and writes a report's stored data as one ReportXmlData object.
 */
namespace PolyWorksObmeVo.Logic.IO
{
	public interface IReportIO
	{
	   ReportXmlData Read();
		void Write(ReportXmlData report);
	}
}
