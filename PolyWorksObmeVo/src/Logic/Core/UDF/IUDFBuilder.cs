using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
	/// <summary>
	/// Builds the formula text for each worksheet function from its parameters.
	/// </summary>
	public interface IUDFBuilder
	{
		/// <summary>
		/// When onerrorvalue is given, the formula shows that value instead of an error.
		/// </summary>
		string ControlProperty(string workspace, string project, string piece, string object_, string control, string property, object onerrorvalue = null);

		/// <summary>
		/// Creates a formula.
		/// there is a sorting for parameters because of csv format
		/// </summary>
		string MeasurementCVProperty(List<string> parameters, object onerrorvalue = null);
		/// <summary>
		/// The parameters are positional, so their order must match the function signature of the
		/// formula being built.
		/// </summary>
		string ObjectProperty(List<string> parameters, object onerrorvalue = null);
		string PieceProperty(List<string> parameters, object onerrorvalue = null);

		/// <summary>
		/// Return and udf with all parameters values accordlying to new parameter requisites
		/// </summary>
		/// <param name="parameters">old parameters</param>
		/// <param name="onerrorValue">optional error value</param>
		/// <returns>udf formated and ready to insert in a cell</returns>
		string ProjectProperty(List<string> parameters, object onerrorValue = null);

		string ReportItemElement(List<string> parameters, object onerrorValue = null);
	}
}
