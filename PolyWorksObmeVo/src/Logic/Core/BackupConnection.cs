/*
 * Saves the workbook's current connection target (workspace path, project, workspace and piece ids
 * and names, and schema type) and later brings the workbook back to it. Backup must run first,
 * because it records whether the workbook was connected, and Restore does nothing when it wasn't.
 * Restore asks NeedsReconnection whether the live workspace or project ids differ from the saved
 * ones, and reconnects through the routing table if so. It then reopens the saved piece when the
 * active piece's base name no longer matches, and reports which of these steps happened.
 */
using PolyWorksObmeVo.Polyworks;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    public class BackupConnection : LogicBase, IBackupConnection
    {
        public string WorkspacePath { get; private set; }
        public string ProjectId { get; private set; }
        public string ProjectName { get; private set; }
        public string WorkspaceId { get; private set; }
        public string WorkspaceName { get; private set; }
        public string PieceId { get; private set; }
        public string PieceName { get; private set; }
        public string SchemaType { get; private set; }

        /// <summary>
        /// Set only by Backup and false until then, so calling Restore before any Backup returns a
        /// status with both flags false.
        /// </summary>
        private bool WasConnected { get; set; }
        private IRoutingTable RoutingTable { get; set; }

        /// <summary>
        /// Uses a new RoutingTable; the second constructor accepts a table instead.
        /// </summary>
        public BackupConnection(IReportWorkbook wb) : base(wb)
        {
            Init(new RoutingTable());
        }
        public BackupConnection(IReportWorkbook wb, IRoutingTable table) : base(wb)
        {
            Init(table);
        }

        private void Init(IRoutingTable table)
        {
            WasConnected = false;
            RoutingTable = table;
        }

        public void Backup()
        {
            WasConnected = ReportWorkbook.IsConnected;
            if (!WasConnected) return;
            // Values are read only while connected, so after a disconnected Backup the earlier
            // saved values stay but Restore ignores them.
            WorkspacePath = DataSource.GetWorkspacePath();
            ProjectId = ReportWorkbook.Context.ActiveProject.Id;
            ProjectName = ReportWorkbook.Context.ActiveProject.Name;
            WorkspaceId = ReportWorkbook.Context.ActiveWorkspace.Id;
            WorkspaceName = ReportWorkbook.Context.ActiveWorkspace.Name;
            PieceId = ReportWorkbook.Context.ActivePiece.Id;
            PieceName = ReportWorkbook.Context.ActivePiece.BaseName;
            SchemaType = ReportWorkbook.Context.ActivePiece.SchemaType;
        }

        public async Task<RestoreStatus> Restore()
        {
            RestoreStatus status = new RestoreStatus();
            status.PieceWasChanged = false;
            status.WasReconnected = false;

            if (!WasConnected) return status;

            if (await NeedsReconnection(WorkspaceId, ProjectId))
            {
                // Starts a server for the saved workspace path and project name, then connects the
                // workbook to the data source it returns.
                var dataSourceData = await RoutingTable.StartInstanceServer(WorkspacePath, ProjectName);
                await ReportWorkbook.Connect(dataSourceData.DataSource);
                status.WasReconnected = true;
            }

            // Runs only if the workbook is connected at this point, and compares pieces by base
            // name, not by id.
            if (ReportWorkbook.IsConnected && ReportWorkbook.Context.ActivePiece.BaseName != PieceName)
            {
                // A saved schema type of PieceTemplate passes true as the last OpenPieceCOM
                // argument; any other value, null included, passes false.
                if (SchemaType == "PieceTemplate")
                {
                    ReportWorkbook.DataSource.OpenPieceCOM(WorkspacePath, ProjectName, PieceName, true);
                }
                else
                {
                    ReportWorkbook.DataSource.OpenPieceCOM(WorkspacePath, ProjectName, PieceName, false);
                }

                status.PieceWasChanged = true;
            }

            return status;
        }

        /// <summary>
        /// Returns true at once when disconnected; otherwise it refreshes the context first so the
        /// ids are compared against the live workspace and project, not stale ones.
        /// </summary>
        private async Task<bool> NeedsReconnection(string wsId, string projectId)
        {
            if (!ReportWorkbook.IsConnected) return true;
                await ReportWorkbook.UpdateContext();

                var context = ReportWorkbook.Context;
                if (context.ActiveWorkspace.Id != wsId || context.ActiveProject.Id != projectId)
                {
                    return true;
                }
            return false;
        }
    }
}
