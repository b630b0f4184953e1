using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Context = PWInspector.Common.Models.Context;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    /// <summary>
    /// Updates the report project by project, each through its running instance: the workbook is
    /// connected to it when it is another one, the objects of that project are updated (switching
    /// pieces where they need another piece), then the active piece is restored when the update
    /// switched it and, with ShouldDoAutomaticSave, the project is saved. The instance's
    /// notifications are not listened to meanwhile, so none of these is taken for the user's. The
    /// workbook's own connection comes back at the end.
    /// </summary>
    public class UpdateFormLogic : LogicBase, IUpdateFormLogic
    {
        public UpdateType UpdateType { get; set; }

        public bool ShouldDoAutomaticSave { get; set; }

        public event EventHandler<UpdateData> OnError;
        public event EventHandler OnFinish;
        public event EventHandler<UpdateData> OnUpdate;

        private IRoutingTable RoutingTable { get; set; }

        public UpdateFormLogic(IReportWorkbook workbook) : base(workbook)
        {
            RoutingTable = new RoutingTable();
        }

        /// <summary>
        /// A failing project raises OnError and the others still run; OnFinish always comes last.
        /// </summary>
        public async Task Start(List<UpdateData> toUpdate, CancellationToken token = default(CancellationToken))
        {
            var wb = ReportWorkbook;
            var ownSource = wb.DataSource;
            try
            {
                foreach (var data in toUpdate)
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                    try
                    {
                        await UpdateProject(wb, data, token);
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(e);
                        OnError?.Invoke(this, data);
                    }
                }
            }
            finally
            {
                if (ownSource != null && wb.DataSource != ownSource)
                {
                    await wb.Connect(ownSource);
                }
                OnFinish?.Invoke(this, null);
            }
        }

        private async Task UpdateProject(IReportWorkbook wb, UpdateData data, CancellationToken token)
        {
            var connected = wb.IsConnected && wb.Context.ActiveWorkspace.Id == data.WorkspaceId && wb.Context.ActiveProject.Id == data.ProjectId;
            var server = await RoutingTable.StartInstanceServer(data.WorkspaceFullPath, data.ProjectName);
            if (!connected)
            {
                await wb.Connect(server.DataSource);
            }
            var ds = wb.DataSource;
            PieceBase activePiece = wb.Context.ActivePiece;

            EventHandler<ProgressUpdate> progress = (s, e) => NotifyUpdate(data, e);
            wb.Update.OnProgress += progress;
            wb.DisableNotifications = true;
            await ds.StopListening();
            try
            {
                var filter = new UpdateFilter(new List<Context> { server.Context });
                switch (UpdateType)
                {
                    case UpdateType.Sheet:
                        await wb.UpdateCurrentSheetAsync(filter, token);
                        break;
                    case UpdateType.SelectedCells:
                        await wb.UpdateSelectedCellsAsync(filter, token);
                        break;
                    case UpdateType.SelectedSnapshots:
                        await wb.UpdateSelectedSnapshotsAsync(filter, token);
                        break;
                    default:
                        await wb.UpdateWorkbookAsync(filter, token);
                        break;
                }
            }
            finally
            {
                wb.Update.OnProgress -= progress;
                if ((await ds.GetActivePiece(wb.Context.ActiveWorkspace.Id, wb.Context.ActiveProject.Id)).Id != activePiece.Id)
                {
                    ds.OpenPieceCOM(data.WorkspaceFullPath, data.ProjectName, activePiece.BaseName, activePiece is PieceTemplate);
                }
                if (ShouldDoAutomaticSave)
                {
                    ds.SaveProject(data.WorkspaceFullPath, data.ProjectName);
                }
                await ds.StartListening();
                wb.DisableNotifications = false;
            }
        }

        /// <summary>
        /// The piece of the object just updated counts as updated.
        /// </summary>
        private void NotifyUpdate(UpdateData data, ProgressUpdate e)
        {
            data.Progress = e;
            var ctx = e.Current?.Context;
            var piece = ctx == null ? null : data.PiecesToUpdate.FirstOrDefault(p => p.Id == ctx.PieceIdOrName || p.Name == ctx.PieceIdOrName || p.Name == ctx.PieceName);
            if (piece != null && !data.PiecesUpdated.Exists(p => p.Id == piece.Id))
            {
                data.PiecesUpdated.Add(piece);
            }
            OnUpdate?.Invoke(this, data);
        }
    }
}
