using ExcelDna.Integration;
using PolyWorksObmeVo.Polyworks;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
	/// <summary>
	/// Entry points behind the worksheet functions, with their caching, integrity and registration
	/// filters.
	/// </summary>
	public interface IInspectorUDF
	{
		IPolyworksDataSource Api { get; set; }
		bool Async { get; set; }
		CustomValueFilter FilterCacheValue { get; set; }
		/// <summary>
		/// The filter chain picks the execution strategy, and a filter passes its input function
		/// through unchanged when it has nothing to do.
		/// </summary>
		IFormulaExecutionFilter FilterIntegrity { get; set; }

		/// <summary>
		/// RTD strategy to override previous method of registration
		/// Intended to use just in runtime
		/// </summary>		
		IFormulaExecutionFilter FilterRegistration { get; set; }
		IInspectorClient InspectorCached { get; set; }
		/// <summary>
		/// Count of values still waiting in the cache.
		/// </summary>
		int PendingCache { get; }
		IReportData ReportData { get; set; }
		event EventHandler<IFormula> OnRegistration;
		event EventHandler<IFormula> OnUnRegistration;
		void AddUDFCacheValue(UDFData data);
		void ClearDataSourceCache();
		List<IFormula> GetFormulas();
		/// <summary>
		/// With a null creator, pending formulas are registered in the default way.
		/// </summary>
		Task RegisterPendingUDF(List<PendingFormula> pendingFormulas, IPendingFormulaCreator creator = null);
		object UDF_PW_ControlPropertyFromControlView(string workspace, string project, string piece, string controlview, string control, string property, CallerData cell);
		
		/// <summary>
		/// Obtain the string value of a cell based on the underlying value from PolyWorks V2019SP1 or higher casted as string
		/// <para>Requires PolyWorks V2019 SP1 or later</para>
		/// </summary>
		/// <param name="cell">excel cell where function will be written. Read-only parameter.</param>
		/// <param name="workspaceID">ID of the workspace. If set to \"_\", the function uses the active workspace.</param>
		/// <param name="projectID">ID of the project to use. If set to \"_\", the function uses the active project from the selected active workspace.</param>
		/// <param name="pieceID">ID of the piece to use. If set to \"_\", the function uses the active piece from the selected active project.</param>
		/// <param name="object_">Object to use. Can be any UI class or dimensions available in piece object\"s \"GetTreeObjects\" method.</param>
		/// <param name="propertyName">Name of property to use. Can be any UI class property or dimension available in piece object\"s \"GetTreeObjects\" method.</param>
		object UDF_PW_ObjectProperty(string workspaceID, string projectID, string pieceID, string object_, string propertyName, CallerData cell);
		/// <summary>
		/// In every UDF_PW method, cell is the calling cell and is read-only.
		/// </summary>
		object UDF_PW_ControlPropertyFromObject(string workspaceID, string projectID, string pieceID, string object_, string controlID, string property, CallerData cell);
		object UDF_PW_PieceProperty(string workspaceID, string projectID, string pieceID, string propertyID, CallerData cell);

		object UDF_PW_ProjectProperty(string workspace, string project, string property, CallerData cell);
		/// <summary>
		/// colIndex and rowIndex address a cell of the report table tableid.
		/// </summary>
		object UDF_PW_ReportTableValue(string workspace, string project, string piece, string tableid, int colIndex, int rowIndex, CallerData cell);
	}
}
