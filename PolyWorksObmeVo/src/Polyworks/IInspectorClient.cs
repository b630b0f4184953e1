/*
 * Declares a client that resolves inspection entities level by level: a workspace by id, then a
 * project inside it, then a piece inside that project, and inside a piece its measurement objects,
 * control views, their dimensions and report tables. Every lookup below the workspace takes the
 * already-resolved parent objects rather than their ids. Callers must therefore fetch the parents
 * first and pass them down the chain.
 */
using LanroVel.Inspector;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Polyworks
{
    public interface IInspectorClient
    {
        /// <summary>
        /// Settable after construction, like the Async flag below, so the data source a client
        /// reads from can be swapped on an existing instance.
        /// </summary>
        IPolyworksDataSource Api { get; set; }
        bool Async { get; set; }

        /// <summary>
        /// Invalidate all caches.
        /// </summary>
        void ClearCache();


        Task<Workspace> GetWorkspaceAsync(string workspaceId);
        Task<PieceBase> GetPieceBaseAsync(Workspace ws, Project p, string pieceid);
        Task<Project> GetProjectAsync(Workspace ws, string projectid);


        /// <summary>
        /// A measurement object is resolved under its piece, and its dimensions come from the next
        /// method, which takes the resolved object.
        /// </summary>
        Task<MeasurementObject> GetMeasurementObjectAsync(Workspace ws, Project proj, PieceBase piece, string objectid);
        Task<Dimension> GetMeasurementObjectDimensionAsync(Workspace ws, Project proj, PieceBase piece, MeasurementObject measurementObject, string dimension);

        Task<ControlView> GetControlViewAsync(Workspace ws, Project proj, PieceBase piece, string controlViewid);
        /// <summary>
        /// The dimension here is reached through a control view, whereas the method above reaches
        /// one through a measurement object.
        /// </summary>
        Task<Dimension> GetControlViewDimensionAsync(Workspace ws, Project proj, PieceBase piece, ControlView cv, string dimensionid);

        Task<ReportItemTable> GetReportTableAsync(Workspace ws, Project proj, PieceBase piece, string tableid);
    }
}
