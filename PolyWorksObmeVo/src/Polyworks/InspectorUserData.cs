/*
 * Exposes the Inspector userdata REST endpoints through an interface by forwarding every call,
 * with its arguments unchanged and in the same order, to a Userdata client built around the given
 * Client. Resources nest as workspace, project, piece, then control view or measurement object,
 * then dimension, report item, report or snapshot, so each deeper call needs the ids returned by
 * the listing calls above it. List methods take optional filter and fields strings, single-item
 * methods take fields only, and image methods return a raw stream. No method adds checks, caching
 * or error handling of its own.
 */
using System.Collections.Generic;

using System.Threading;
using System.Threading.Tasks;

using IMOpenAPI;
using LanroVel.Inspector;

using Workspace = LanroVel.Inspector.Workspace;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Polyworks
{
    // https://127.0.0.1:58219/api/userdata/v1.0/Swagger/index.html
    [ExcludeFromCodeCoverage]
    public class InspectorUserData : IInspectorUserData
    {
        /// <summary>
        /// Set only by the constructor; every method below calls through it, and the class holds no
        /// other state.
        /// </summary>
        private LanroVel.Inspector.Userdata Api { get; set; }
        /// <summary>
        /// The client is passed straight to the Userdata constructor, and this class keeps no other
        /// reference to it.
        /// </summary>
        public InspectorUserData(Client client) => Api = new LanroVel.Inspector.Userdata(client);

        /// <summary>
        /// Top of the hierarchy: the workspace ids this returns are the first argument of every
        /// other call; null filter and fields are passed on as null.
        /// </summary>
        public async Task<List<Workspace>> WorkspacesGet(string filter = null,
            string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesGet(filter, fields, cancel);

        /// <summary>
        /// Lists the projects of one workspace; their ids become the projectId argument of every
        /// piece-level call.
        /// </summary>
        public async Task<List<Project>> WorkspacesProjectsGet(
            string workspaceId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsGet(workspaceId, filter, fields, cancel);

        /// <summary>
        /// Fetches one control view; its four ids are the prefix shared by the snapshot and
        /// dimension calls under that view.
        /// </summary>
        public async Task<ControlView> WorkspacesProjectsPiecesControlViewsControlViewIdGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesControlViewsControlViewIdGet(workspaceId, projectId, pieceBaseId, controlViewId, fields, cancel);

        /// <summary>
        /// Lists the snapshots of a control view; an id from this list is the last argument of the
        /// snapshot image call.
        /// </summary>
        public async Task<List<ReportItemSnapshot>> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesControlViewsControlViewSnapshotsGet(workspaceId, projectId, pieceBaseId, controlViewId, filter, fields, cancel);

        /// <summary>
        /// The stream is returned as received and not disposed here, so the caller must dispose it;
        /// there is no fields argument.
        /// </summary>
        public async Task<System.IO.Stream> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsImageGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string reportItemSnapshotId, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesControlViewsControlViewSnapshotsImageGet(workspaceId, projectId, pieceBaseId, controlViewId, reportItemSnapshotId, cancel);

        /// <summary>
        /// Reaches a dimension through a control view; the matching call under a measurement object
        /// takes a measurementObjectId in place of the controlViewId.
        /// </summary>
        public async Task<Dimension> WorkspacesProjectsPiecesControlViewsDimensionsDimensionIdGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string dimensionId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesControlViewsDimensionsDimensionIdGet(workspaceId, projectId, pieceBaseId, controlViewId, dimensionId, fields, cancel);

        public async Task<List<Dimension>> WorkspacesProjectsPiecesControlViewsDimensionsGet(string workspaceId, string projectId, string pieceBaseId, string controlViewId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesControlViewsDimensionsGet(workspaceId, projectId, pieceBaseId, controlViewId, filter, fields, cancel);

        /// <summary>
        /// Lists the control views of one piece; pieceBaseId is an id returned by
        /// WorkspacesProjectsPiecesGet.
        /// </summary>
        public async Task<List<ControlView>> WorkspacesProjectsPiecesControlViewsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesControlViewsGet(workspaceId, projectId, pieceBaseId, filter, fields, cancel);

        /// <summary>
        /// Lists the pieces of a project; the ids returned are the pieceBaseId for all deeper
        /// calls.
        /// </summary>
        public async Task<List<PieceBase>> WorkspacesProjectsPiecesGet(string workspaceId, string projectId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesGet(workspaceId, projectId, filter, fields, cancel);

        /// <summary>
        /// Dimension lookup under a measurement object rather than a control view; the ids must
        /// come from the measurement-object listing calls.
        /// </summary>
        public async Task<Dimension> WorkspacesProjectsPiecesMeasurementObjectsDimensionsDimensionIdGet(string workspaceId, string projectId, string pieceBaseId, string measurementObjectId, string dimensionId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesMeasurementObjectsDimensionsDimensionIdGet(workspaceId, projectId, pieceBaseId, measurementObjectId, dimensionId, fields, cancel);

        public async Task<List<Dimension>> WorkspacesProjectsPiecesMeasurementObjectsDimensionsGet(string workspaceId, string projectId, string pieceBaseId, string measurementObjectId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesMeasurementObjectsDimensionsGet(workspaceId, projectId, pieceBaseId, measurementObjectId, filter, fields, cancel);

        /// <summary>
        /// Lists the measurement objects of a piece; their ids feed the measurement-object
        /// dimension calls above.
        /// </summary>
        public async Task<List<MeasurementObject>> WorkspacesProjectsPiecesMeasurementObjectsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesMeasurementObjectsGet(workspaceId, projectId, pieceBaseId, filter, fields, cancel);

        public async Task<MeasurementObject> WorkspacesProjectsPiecesMeasurementObjectsMeasurementObjectIdGet(string workspaceId, string projectId, string pieceBaseId, string measurementObjectId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesMeasurementObjectsMeasurementObjectIdGet(workspaceId, projectId, pieceBaseId, measurementObjectId, fields, cancel);

        public async Task<PieceBase> WorkspacesProjectsPiecesPieceBaseIdGet(string workspaceId, string projectId, string pieceBaseId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesPieceBaseIdGet(workspaceId, projectId, pieceBaseId, fields, cancel);

        /// <summary>
        /// Lists report items of a piece; a returned id is the reportItemId for the image and
        /// single-item calls below.
        /// </summary>
        public async Task<List<ReportItem>> WorkspacesProjectsPiecesReportItemsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesReportItemsGet(workspaceId, projectId, pieceBaseId, filter, fields, cancel);

        /// <summary>
        /// Like the snapshot image call, the stream is passed back undisposed and the caller owns
        /// it.
        /// </summary>
        public async Task<System.IO.Stream> WorkspacesProjectsPiecesReportItemsImageGet(string workspaceId, string projectId, string pieceBaseId, string reportItemId, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesReportItemsImageGet(workspaceId, projectId, pieceBaseId, reportItemId, cancel);

        public async Task<ReportItem> WorkspacesProjectsPiecesReportItemsReportItemIdGet(string workspaceId, string projectId, string pieceBaseId, string reportItemId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesReportItemsReportItemIdGet(workspaceId, projectId, pieceBaseId, reportItemId, fields, cancel);

        /// <summary>
        /// Lists reports of a piece; each id can be passed as reportId to the single-report call.
        /// </summary>
        public async Task<List<Report>> WorkspacesProjectsPiecesReportsGet(string workspaceId, string projectId, string pieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesReportsGet(workspaceId, projectId, pieceBaseId, filter, fields, cancel);

        public async Task<Report> WorkspacesProjectsPiecesReportsReportIdGet(string workspaceId, string projectId, string pieceBaseId, string reportId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsPiecesReportsReportIdGet(workspaceId, projectId, pieceBaseId, reportId, fields, cancel);

        /// <summary>
        /// Fetches one project by its workspace and project ids, with only the optional fields
        /// selection.
        /// </summary>
        public async Task<Project> WorkspacesProjectsProjectIdGet(string workspaceId, string projectId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesProjectsProjectIdGet(workspaceId, projectId, fields, cancel);

        public async Task<Workspace> WorkspacesWorkspaceIdGet(string workspaceId, string fields = null, CancellationToken cancel = default)
            => await Api.WorkspacesWorkspaceIdGet(workspaceId, fields, cancel);
    }
}
