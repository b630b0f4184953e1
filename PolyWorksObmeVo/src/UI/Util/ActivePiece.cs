/*
 * Wraps a workspace, project and piece selection in one PWInspector context built at construction;
 * the read-only properties read straight from that context.
 */
namespace PolyWorksObmeVo.UI.Util
{
    public class ActivePiece
    {
        public PWInspector.Common.Models.Context Context { get; private set; }

        /// <summary>
        /// The setters do nothing, so these values can only change through the Context object.
        /// </summary>
        public string Id { get => Context.Piece; private set {} }

        public string Name { get => Context.PieceName; private set {} }
        public string ActiveProject { get => Context.Project; private set { } }
        public string ActiveWorkspace { get => Context.Workspace; private set { } }

        /// <summary>
        /// Each id and name goes into the matching context field.
        /// </summary>
        public ActivePiece(string workspaceId, string workspaceName, string projecId, string projectName, string pieceId, string pieceName)
        {
            Context = new PWInspector.Common.Models.Context
            {
                Workspace = workspaceId,
                WorkspaceName = workspaceName,
                Project = projecId,
                ProjectName = projectName,
                Piece = pieceId,
                PieceName = pieceName
            };
        }
    }
}
