/*
 * Builds a WorkbookContext from a data source by reading the first workspace, its first active
 * project, that project's pieces and its active piece, in that order; a null source gives null.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
	public class WorkbookContextUpdater : IWorkbookContextUpdater
	{
		public async Task<WorkbookContext> Update(IPolyworksDataSource ds)
		{
			if (ds == null)
			{
				return null;
			}

			WorkbookContext ctx = new WorkbookContext();

			// Every later call needs the workspace id read here. First throws
			// InvalidOperationException when no workspace is returned, and likewise for projects
			// below.
			var workspaces = await ds.GetWorkspaces(null, null);

			// only supports active workspaces
			ctx.ActiveWorkspace = workspaces.First();
			ctx.ActiveWorkspace.FullPath = ds.GetWorkspacePath();

			// only supports active projects
			var projects = await ds.GetActiveProjects(ctx.ActiveWorkspace.Id, null, null);

			// only supports active project
			ctx.ActiveProject = projects.First();

			// update pieces
			ctx.Pieces = await ds.GetPiecesBase(ctx.ActiveWorkspace.Id, ctx.ActiveProject.Id, null, null);

			// only supports active piece
			ctx.ActivePiece = await ds.GetActivePiece(ctx.ActiveWorkspace.Id, ctx.ActiveProject.Id);

			return ctx;
		}
	}
}
