using System.Collections.Generic;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using System.Threading;
using System.Threading.Tasks;
using System;
using Models = PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece
{

	/// <summary>
	/// Replaces one piece with another across every sheet of a workbook.
	/// </summary>
	public interface IReplacePieceLogic
	{
		event EventHandler<ReplaceProgress> OnProgress;
		event EventHandler OnReplaceStart;

		/// <summary>
		/// Checks if there is a PolyWorks piece from other project using open workbook
		/// </summary>
		/// <param name="workBook">The workbook on which to check piece belonging</param>
		/// <returns>True if piece should be replaced,false if there isnt external projects</returns>
		bool AreTherePiecesFromOtherProject(IReportWorkbook workBook);

		/// <summary>
		/// Get the pieces being used in a workbook from PolyWorks UDF forumlas
		/// The pieces must exist in the same project that the UDF forumlas report
		/// </summary>
		/// <param name="workBook">The workbook on which to extract pieces</param>
		/// <returns>List of Pieces</returns>
		List<ReplacePiecePiece> GetPiecesFromUDFsInWorkbook(IReportWorkbook workBook);

		/// <summary>
		/// Get the pieces from the selected workspace project
		/// </summary>
		/// <param name="workBook">The workbook to get the active workspace and project</param>
		/// <returns>List of Pieces / PIeceTemplates</returns>
		Task<List<ReplacePiecePiece>> GetPiecesFromActiveProject(IReportWorkbook workBook);

		/// <summary>
		/// Remove piece or piece templates from a list of pieces based on type
		/// </summary>
		/// <param name="pieces">The pieces to remove</param>
		/// <param name="pieceType">The type of pieces to remove in the list of pieces</param>
		/// <returns>List of all pieces in new project</returns>
		List<ReplacePiecePiece> RemovePiecesByType(List<ReplacePiecePiece> pieces, ReplacePiecePiece.EType pieceType);

		/// <summary>
		/// Construct a list of names in a list of pieces
		/// </summary>
		/// <returns>A customized representation optimized only to show name in combobox</returns>
		List<string> GetPieceNames(List<ReplacePiecePiece> pieces);

		/// <summary>
		/// Replace a piece with other for all workbook
		/// </summary>
		Task<int> ReplaceWorkbook(Models.Context pieceCtx, PieceBase replacementPiece, CancellationToken token = default(CancellationToken));
	}


}
