using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanroVel.Inspector;


namespace PolyWorksObmeVo.Logic.UI.Forms
{
	/// <summary>
	/// Replaces pieces or projects in report formulas, within a range, into new sheets or into new
	/// workbooks.
	/// </summary>
	public interface IMultiPiecesReportLogic
	{
		IReportWorkbook ReportWorkbook { get; }

		IExcelTask ExcelTask { get; set; }
		IObmeVo ExcelApp { get; set; }

		event EventHandler OnFinish;
		event EventHandler<string[]> OnUpdate;
		event EventHandler OnRestoreCursor;
		event EventHandler<ProgressReport> OnProgress;
		event EventHandler<Exception> OnError;

		/// <summary>
		/// Counts the projects in the sheet that differ from the current one.
		/// </summary>
		int GetDifferentProjectCount(IReportSheet sourceSheet);

		/// <summary>
		/// Gets data only from different projects without registering pending formulas
		/// </summary>
		List<IFormula> GetDifferentProjectData();

		/// <summary>
		/// Wrapper to call ReplaceInput with a list of replacements to check for new sheet
		/// </summary>
		Task ReplaceInputInNewSheet(IReportSheet sourceSheet, List<NewSheetInfo> replacements, CancellationToken token = default(CancellationToken));

		/// <summary>
		/// Wrapper to call ReplaceInput with a list of replacements and a range selection
		/// </summary>
		Task ReplaceInput(string rangeInput, List<ReplaceInfo> replacements, CancellationToken token = default(CancellationToken));
		/// <summary>
		/// This overload does the work; the overloads above wrap it.
		/// </summary>
		Task ReplaceInput(IReportSheet sheet, RangeSelection inputRange, List<ReplaceInfo> replacements, IFormulaFilter formulaFilter, CancellationToken token = default(CancellationToken));

		Task<List<PiecesPerSheet>> DetermineSheetPieces();

		Task<List<PiecesPerSheet>> DetermineWorkbookPieces();

		/// <summary>
		/// Evaluates if there are projects left before doing operations with new workbooks
		/// </summary>
		Task ReplaceInputInNewWorbook(List<NewWorkbookInfo> replacements, CancellationToken token = default(CancellationToken));

		/// <summary>
		/// Get only selected formulas in rangeInput and filters replacements
		/// </summary>
		List<IFormula> GetSelectedFormulasAsync(string rangeInput);

		/// <summary>
		/// Gets full collection of formulas in source workbook
		/// </summary>
		List<IFormula> GetAllFormulas();


		string GetPieceName(string pieceId);

		/// <summary>
		/// Accepts either an ID or a name and looks it up in the given pieces.
		/// </summary>
		string GetPieceName(List<PieceBase> pieces, string pieceIdOrName);

		WorkbookContext GetWorkbookContext();

		/// <summary>
		/// Widens the range to take in the given formulas.
		/// </summary>
		RangeSelection CalculateCellRange(RangeSelection rannge, List<IFormula> formulas);
    }
}
