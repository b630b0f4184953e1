/*
 * Holds the active workspace, project and piece of a workbook, along with its pieces, and builds a
 * Context from them.
 */
using System.Collections.Generic;
using LanroVel.Inspector;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.Core
{
	public class WorkbookContext
	{
		public string SourceVersion { get; set; }
		public string WorkspacePath { get; set; }
		public Workspace ActiveWorkspace { get; set; }
		public Project ActiveProject { get; set; }
		public PieceBase ActivePiece { get; set; }
		public List<PieceBase> Pieces { get; set; }

		public WorkbookContext()
		{
			ActiveWorkspace = null;
			ActiveProject = null;
			ActivePiece = null;
		}

		/// <summary>
		/// Builds a new Context on every read; all three active items must be set first, since they
		/// start null.
		/// </summary>
		public Context Ctx { get => CreateCtx(); }

		private Context CreateCtx()
		{
			return new Context
			{
				Workspace = ActiveWorkspace.Id,
				WorkspaceName = ActiveWorkspace.Name,
				Project = ActiveProject.Id,
				ProjectName = ActiveProject.Name,
				Piece = ActivePiece.Id,
				PieceName = ActivePiece.BaseName,
				WorkspaceFullPath = ActiveWorkspace.FullPath
			};
		}
	}
}
