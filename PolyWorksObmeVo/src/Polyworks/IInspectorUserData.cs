/*
 * Exposes a path-shaped API over the inspection hierarchy. Each method name spells its route
 * through nested collections: workspaces, projects, pieces, then measurement objects, control
 * views, reports or report items. A name ending in a bare Get returns a list, and one ending in an
 * Id before Get returns a single item. Every ancestor id must be passed in order, outermost first.
 * Most methods take optional filter and fields strings that default to null, and every method
 * takes a cancellation token that defaults to none.
 */
using LanroVel.Inspector;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Polyworks
{
    public interface IInspectorUserData
    {
        /// <summary>
        /// Top-level listing, the only one needing no parent id; filter and fields go through as
        /// plain strings and stay null unless given.
        /// </summary>
        Task<List<Workspace>> WorkspacesGet(string filter = null, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// Single-item lookups take fields but no filter, since they name one item by id.
        /// </summary>
        Task<Workspace> WorkspacesWorkspaceIdGet(string workspaceId, string fields = null, CancellationToken cancel = default);
        Task<List<Project>> WorkspacesProjectsGet(string workspaceId, string filter = null, string fields = null, CancellationToken cancel = default);
        Task<Project> WorkspacesProjectsProjectIdGet(string workspaceId, string projectId, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// Pieces are returned as PieceBase, and their ids feed the pieceBaseId parameter of every
        /// deeper method.
        /// </summary>
        Task<List<PieceBase>> WorkspacesProjectsPiecesGet(string workspaceId, string projectId, string filter = null, string fields = null, CancellationToken cancel = default);
        Task<PieceBase> WorkspacesProjectsPiecesPieceBaseIdGet(string workspaceId, string projectId, string pieceBaseId, string fields = null, CancellationToken cancel = default);
        Task<List<MeasurementObject>> WorkspacesProjectsPiecesMeasurementObjectsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default);
        Task<MeasurementObject> WorkspacesProjectsPiecesMeasurementObjectsMeasurementObjectIdGet(string workspaceId, string projectId, string pieceBaseId, string measurementObjectId, string fields = null, CancellationToken cancel = default);
        Task<List<Dimension>> WorkspacesProjectsPiecesMeasurementObjectsDimensionsGet(string workspaceId, string projectId, string pieceBaseId, string measurementObjectId, string filter = null, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// The same Dimension type is reached here through a measurement object and, further down,
        /// through a control view; the two routes take different parent ids.
        /// </summary>
        Task<Dimension> WorkspacesProjectsPiecesMeasurementObjectsDimensionsDimensionIdGet(string workspaceId, string projectId, string pieceBaseId, string measurementObjectId, string dimensionId, string fields = null, CancellationToken cancel = default);
        Task<List<ControlView>> WorkspacesProjectsPiecesControlViewsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default);
        Task<ControlView> WorkspacesProjectsPiecesControlViewsControlViewIdGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// Declared before the matching list method, unlike the other pairs; the parameter order
        /// still runs outermost id first.
        /// </summary>
        Task<Dimension> WorkspacesProjectsPiecesControlViewsDimensionsDimensionIdGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string dimensionId, string fields = null, CancellationToken cancel = default);
        Task<List<Dimension>> WorkspacesProjectsPiecesControlViewsDimensionsGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string filter = null, string fields = null, CancellationToken cancel = default);
        Task<List<Report>> WorkspacesProjectsPiecesReportsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default);
        Task<Report> WorkspacesProjectsPiecesReportsReportIdGet(string workspaceId, string projectId, string pieceBaseId, string reportId, string fields = null, CancellationToken cancel = default);
        Task<List<ReportItem>> WorkspacesProjectsPiecesReportItemsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// Snapshots of a control view come back as ReportItemSnapshot items, whose ids are the
        /// reportItemSnapshotId passed to the image method below.
        /// </summary>
        Task<List<ReportItemSnapshot>> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string filter = null, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// Returns the raw image as a Stream, so this method has neither a fields nor a filter
        /// parameter.
        /// </summary>
        Task<Stream> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsImageGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string reportItemSnapshotId, CancellationToken cancel = default);
        Task<ReportItem> WorkspacesProjectsPiecesReportItemsReportItemIdGet(string workspaceId, string projectId, string pieceBaseId, string reportItemId, string fields = null, CancellationToken cancel = default);
        /// <summary>
        /// Image counterpart of the report item lookup above, keyed by the same reportItemId.
        /// </summary>
        Task<Stream> WorkspacesProjectsPiecesReportItemsImageGet(string workspaceId, string projectId, string pieceBaseId, string reportItemId, CancellationToken cancel = default);
    }
}
