/*
 * Declares a data source over the same hierarchy as the path-style API, but with short method
 * names. Entities are addressed by plain string ids in the order workspace, project, piece, then
 * the child id. Beyond reads, it covers saving a project, opening a piece through COM, testing the
 * connection, and reporting save status, name and version. It can also start and stop listening,
 * and it raises four message events.
 */
using LanroVel.Inspector;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Polyworks
{
    public interface IPolyworksDataSource
    {
        /// <summary>
        /// All four events use the plain EventHandler signature, so handlers receive only a sender
        /// and EventArgs, with no typed payload.
        /// </summary>
        event EventHandler OnMessage;
        event EventHandler OnMessageSave;
        event EventHandler OnMessageChange;
        event EventHandler OnMessageLoad;
        /// <summary>
        /// Synchronous, unlike most lookups here, which return tasks.
        /// </summary>
        string GetWorkspacePath();
        Task<Workspace> GetWorkspace(string idws);
        Task<List<Workspace>> GetWorkspaces(string filter = null, string fields = null);
        Task<Project> GetProject(string workspace, string idproject);
        Task<List<Project>> GetProjects(string workspace, string filter = null, string fields = null);
        Task<List<Project>> GetActiveProjects(string workspace, string filter = null, string fields = null);
        /// <summary>
        /// Takes a workspace path rather than a workspace id, and returns nothing, so it gives no
        /// success signal.
        /// </summary>
        void SaveProject(string workspacePath, string projectName);
        Task<PieceBase> GetActivePiece(string workspace, string project);
        /// <summary>
        /// Three typed lookups for one piece id follow: as a template, as a piece, and as the base
        /// type returned by the active-piece call.
        /// </summary>
        Task<PieceTemplate> GetPieceTemplate(string workspace, string project, string piece);
        Task<Piece> GetPiece(string workspace, string project, string piece);
        Task<PieceBase> GetPieceBase(string workspace, string project, string piece);
        Task<List<Piece>> GetPieces(string workspace, string project, string filter = null, string fields = null);
        Task<List<PieceBase>> GetPiecesBase(string workspace, string project, string filter = null, string fields = null);
        Task<List<PieceTemplate>> GetPieceTemplates(string workspace, string project);
        /// <summary>
        /// Returns success as bool; isPieceTemplate defaults to false, so a template must be
        /// flagged explicitly.
        /// </summary>
        bool OpenPieceCOM(string workspace, string project, string piece, bool isPieceTemplate = false);
        Task<ControlView> GetControlView(string workspace, string project, string piece, string controlview);
        Task<Dimension> GetControlViewDimension(string workspace, string project, string piece, string controlview, string dimension);
        /// <summary>
        /// Returns a System.Drawing.Image, where the path-style API returns a raw Stream for
        /// snapshot images.
        /// </summary>
        Task<Image> GetControlViewSnapshotImage(string workspace, string project, string piece, string controlView, string snapshot);
        Task<List<ControlView>> GetControlViews(string workspace, string project, string piece, string filter = null, string fields = null);
        Task<List<Dimension>> GetControlViewDimensions(string workspace, string project, string piece, string controlview, string filter = null, string fields = null);
        /// <summary>
        /// Unlike the other list methods, snapshot listings take no filter or fields.
        /// </summary>
        Task<List<ReportItemSnapshot>> GetControlViewSnapshots(string workspace, string project, string piece, string controlView);
        Task<Dimension> GetFeatureDimension(string workspace, string project, string piece, string feature, string dimension);
        Task<MeasurementObject> GetMeasurementObject(string workspace, string project, string piece, string measurement);
        Task<Dimension> GetMeasurementObjectDimension(string workspace, string project, string piece, string measurement, string dimension);
        Task<List<Dimension>> GetFeatureDimensions(string workspace, string project, string piece, string feature, string filter = null, string fields = null);
        Task<List<MeasurementObject>> GetMeasurementObjects(string workspace, string project, string piece, string filter = null, string fields = null);
        Task<List<Dimension>> GetMeasurementObjectDimensions(string workspace, string project, string piece, string measurement, string filter = null, string fields = null);
        Task<Report> GetReport(string workspace, string project, string piece, string report);
        Task<ReportItemTable> GetReportItemTable(string workspace, string project, string piece, string table);
        Task<Image> GetReportItemSnapshotImage(string workspace, string project, string piece, string snapshot);
        Task<List<Report>> GetReports(string workspace, string project, string piece, string filter = null, string fields = null);
        /// <summary>
        /// The name is singular, but the method returns a list of snapshots for the whole piece.
        /// </summary>
        Task<List<ReportItemSnapshot>> GetReportItemSnapshot(string workspace, string project, string piece);
        Task<List<ReportItemTable>> GetReportItemTables(string workspace, string project, string piece, string filter = null, string fields = null);
        Task<List<ReportItem>> GetReportItems(string workspace, string project, string piece);
        Task<ConnectionState> TestConnection();
        /// <summary>
        /// Follows the try pattern: it returns whether the REST exception counts as an unstable
        /// state and hands back a message through the out parameter.
        /// </summary>
        bool IsUnstableStateException(IMOpenAPI.RestException ex, out string msg);
        string GetDataSourceName();
        SaveStatus GetSaveStatus();
        string GetVersion();
        /// <summary>
        /// Listening is started and stopped asynchronously, so callers should await each call
        /// before relying on the new state.
        /// </summary>
        Task StartListening();
        Task StopListening();
    }
    /// <summary>
    /// Undefined is 0, so a SaveStatus field that was never assigned reads as Undefined; Saved is 1
    /// and Unsaved is 2 by implicit numbering.
    /// </summary>
    public enum SaveStatus
    {
        Undefined = 0,
        Saved,
        Unsaved
    }
}
