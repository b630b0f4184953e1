/*
 * Holds the ids and display names that locate one spot in a workspace, project, piece and report
 * hierarchy, plus the selected control view, control, report item and feature. The three IdOrName
 * properties resolve to the id, else the name, else a value set on them directly. IsProjectContext
 * and IsPieceContext test a location by accepting either the id or the name at each level.
 * CreateCopy and Copy transfer all twenty-four properties field by field.
 */
namespace PWInspector.Common.Models {
    public class Context {
        public string Workspace { get; set; }
        public string Project { get; set; }
        public string Piece { get; set; }
        public string Report { get; set; }

        public string WorkspaceName { get; set; }
        public string ProjectName { get; set; }
        public string PieceName { get; set; }
        public string ReportName { get; set; }

        public string ControlView { get; set; }
        public string ControlViewName { get; set; }
        public string ControlViewSnapshot { get; set; }
        public string Control { get; set; }
        public string ControlName { get; set; }

        public string ReportItems { get; set; }
        public string ReportItemSnapshot { get; set; }
        public string ReportItemSnapshotName { get; set; }
        public string ReportItemTable { get; set; }
        public string ReportItemTableName { get; set; }

        public string Feature { get; set; }
        public string FeatureName { get; set; }

        public string WorkspaceFullPath { get; set; }

        string _workspaceIdOrName;
        /// <summary>
        /// Id wins over name, and the setter only fills the last fallback: with Workspace null and
        /// WorkspaceName "Main", the getter returns "Main" whatever was set; an empty string counts
        /// as unset here.
        /// </summary>
        public string WorkspaceIdOrName {
            get {
                return !string.IsNullOrEmpty(Workspace) ? Workspace : ( !string.IsNullOrEmpty(WorkspaceName) ? WorkspaceName : _workspaceIdOrName);
            }
            set { _workspaceIdOrName = value; }
        }
        string _projectIdOrName;
        public string ProjectIdOrName {
            get {
                return !string.IsNullOrEmpty(Project) ? Project : (!string.IsNullOrEmpty(ProjectName) ? ProjectName : _projectIdOrName);
            }
            set { _projectIdOrName = value; }
        }
        string _pieceIdOrName;
        public string PieceIdOrName {
            get {
                return !string.IsNullOrEmpty(Piece) ? Piece : (!string.IsNullOrEmpty(PieceName) ? PieceName : _pieceIdOrName);
            }
            set { _pieceIdOrName = value; }
        }

        /// <summary>
        /// Matching uses ordinal string equality, so a name differing only in case does not match,
        /// and both the workspace and the project must match.
        /// </summary>
        public bool IsProjectContext(string workspaceNameOrId, string projectNameOrId) {
            return (Project == projectNameOrId || ProjectName == projectNameOrId) &&
                   (Workspace == workspaceNameOrId || WorkspaceName == workspaceNameOrId);
        }
        /// <summary>
        /// Adds the piece level on top of the project test, so a context matching the project but
        /// not the piece returns false.
        /// </summary>
        public bool IsPieceContext(string workspaceNameOrId, string projectNameOrId, string pieceNameOrId) {
            return IsProjectContext(workspaceNameOrId, projectNameOrId)
                && (Piece == pieceNameOrId || PieceName == pieceNameOrId);
        }

        public Context CreateCopy() {
            Context ctx = new Context();
            Copy(this, ctx);
            return ctx;
        }
        public void Copy(Context from) {
            Copy(from, this);
        }
        /// <summary>
        /// Both public copy paths end here; the copy is shallow, which is enough since every
        /// property is a string.
        /// </summary>
        private void Copy(Context from, Context to) {
            to.Control = from.Control;
            to.ControlName = from.ControlName;
            to.ControlView = from.ControlView;
            to.ControlViewName = from.ControlViewName;
            to.ControlViewSnapshot = from.ControlViewSnapshot;
            to.Feature = from.Feature;
            to.FeatureName = from.FeatureName;
            to.Piece = from.Piece;
            to.PieceIdOrName = from.PieceIdOrName;
            to.PieceName = from.PieceName;
            to.Project = from.Project;
            to.ProjectIdOrName = from.ProjectIdOrName;
            to.ProjectName = from.ProjectName;
            to.Report = from.Report;
            to.ReportItems = from.ReportItems;
            to.ReportItemSnapshot = from.ReportItemSnapshot;
            to.ReportItemSnapshotName = from.ReportItemSnapshotName;
            to.ReportItemTable = from.ReportItemTable;
            to.ReportItemTableName = from.ReportItemTableName;
            to.ReportName = from.ReportName;
            to.Workspace = from.Workspace;
            to.WorkspaceFullPath = from.WorkspaceFullPath;
            // The IdOrName values are read through their getters, so the target's fallback field
            // receives the resolved id or name rather than the source's raw fallback.
            to.WorkspaceIdOrName = from.WorkspaceIdOrName;
            to.WorkspaceName = from.WorkspaceName;
        }
    }
}
