/*
 * Contract for reading and switching the active piece of a workspace project, listing
 * AvailablePieces and saving through workspace path and project.
 */
using LanroVel.Inspector;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
	public interface IPieceController
	{
		List<PieceBase> AvailablePieces { get; set; }

		Task<PieceBase> GetActivePiece(string workspace, string project);

		void ChangePieceCOM(string workspace, string project, string pieceid, bool isPieceTemplate = false);

		void SavePiece(string workspacePath, string project);

	}
}
