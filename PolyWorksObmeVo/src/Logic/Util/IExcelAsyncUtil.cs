using ExcelDna.Integration;

namespace PolyWorksObmeVo.Logic.Util
{
	/// <summary>
	/// This interface represent an excel async object to be used in UDFs
	/// </summary>	
	public interface IExcelAsyncUtil
	{
		/// <summary>
		/// Wraps the Excel-DNA observe call so UDFs can be tested without Excel.
		/// </summary>
		object Observe(string callerFunctionName, object callerParameters, ExcelDna.Integration.ExcelObservableSource observableSource);

		/// <summary>
		/// Queues the action to run later on the Excel macro context.
		/// </summary>
		void QueueAsMacro(ExcelAction action);
	}
}
