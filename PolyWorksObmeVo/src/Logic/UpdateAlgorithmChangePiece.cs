/*
 * Updates report topics of the current project and switches the active piece between groups of
 * topics. Topics outside the current project are dropped. The rest are sorted into project-level
 * topics, topics of the already active piece, and one group per other piece. Each list goes to a
 * wrapped UpdateAlgorithm, whose progress events are re-raised through one shared ProgressUpdate
 * with a counter that runs across all groups. WorkbookContext starts null and must be set before
 * Update, because filtering and grouping read it.
 */
using LanroVel.Inspector;
using PWInspector.Common.Models;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Util;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic
{
    public class UpdateAlgorithmChangePiece : IUpdateAlgorithm
    {
        public event System.EventHandler<ProgressUpdate> OnProgress;

        public IPieceController PieceController{ get; set; }
        private IIFErrorMacro IfErrorMacro { get; set; }

        /// <summary>
        /// One instance is reused and mutated for every event, so a subscriber that keeps the
        /// object sees its values change later.
        /// </summary>
        private ProgressUpdate Progress { get; set; }
        public WorkbookContext WorkbookContext { get; set; }

        private UpdateAlgorithm NormalUpdate { get; set; }

        public UpdateAlgorithmChangePiece(IPieceController pieceController, IIFErrorMacro errorMacro, IExcelTask exceltask = null)
        {
            PieceController = pieceController;
            IfErrorMacro = errorMacro;
            NormalUpdate = new UpdateAlgorithm(errorMacro, exceltask);
            NormalUpdate.OnProgress += NormalUpdate_OnProgress;
            Progress = new ProgressUpdate();
            WorkbookContext = null;
        }

        /// <summary>
        /// Counts its own index instead of copying e.IndexProgress, because the wrapped algorithm
        /// restarts at 1 for each list. For example, lists of 2 and 3 topics give 1 to 5 here.
        /// </summary>
        private void NormalUpdate_OnProgress(object sender, ProgressUpdate e)
        {
            Progress.IndexProgress++;
            Progress.Current = e.Current;
            NotifyUpdate(Progress);
        }

        public async Task Update(List<IReportObject> topics, CancellationToken token = new CancellationToken())
        {
            // The total is the count before filtering, so dropped topics are never reached. For
            // example, 10 topics with 4 from another project end at 6 of 10.
            Progress.TotalProgress = topics.Count;
            Progress.IndexProgress = 0;

            var topicsFiltered = FilterTopicsByCurrentProject(topics);

            if (!token.IsCancellationRequested)
            {
                await UpdateProcessChangingPieces(topicsFiltered, token);
            }
        }

        private async Task UpdateProcessChangingPieces(List<IReportObject> topics, CancellationToken token = new CancellationToken())
        {
            if (topics.Count < 1)
            {
                return;
            }
            var currentProjectTopics = new List<IReportObject>();
            var activePieceGroup = new List<IReportObject>();
            var groups = new Dictionary<string, List<IReportObject>>();

            if (token.IsCancellationRequested)
            {
                return;
            }

            foreach (var topic in topics)
            {
                var ctx = topic.Context;
                // A topic with no piece is updated in the current project without any piece
                // switch.
                if (string.IsNullOrEmpty(ctx.PieceIdOrName))
                {
                    currentProjectTopics.Add(topic);
                }
                else if (WorkbookContext.Ctx.IsPieceContext(ctx.WorkspaceIdOrName, ctx.ProjectIdOrName, ctx.PieceIdOrName))
                {
                    activePieceGroup.Add(topic);
                }
                else
                {
                    //BAD: We have to iterate each piece to update for each topic.
                    var pieces = WorkbookContext.Pieces;
                    // Finds the workbook piece that matches the topic by building a context for
                    // each piece from the active workspace and project; the first match wins.
                    PieceBase isPieceToBeUpdated = null;
                    foreach (var p in pieces)
                    {
                        var dataCtx = new Context()
                        {
                            Workspace = WorkbookContext.ActiveWorkspace.Id,
                            WorkspaceName = WorkbookContext.ActiveWorkspace.Name,
                            Project = WorkbookContext.ActiveProject.Id,
                            ProjectName = WorkbookContext.ActiveProject.Name,
                            Piece = p.Id,
                            PieceName = p.BaseName
                        };
                        if (dataCtx.IsPieceContext(topic.Context.WorkspaceIdOrName, topic.Context.ProjectIdOrName, topic.Context.PieceIdOrName))
                        {
                            isPieceToBeUpdated = p;
                            break;
                        }
                    }

                    if (isPieceToBeUpdated != null)
                    {
                        var key = isPieceToBeUpdated.Id;
                        if (!groups.ContainsKey(isPieceToBeUpdated.Id))
                        {
                            groups.Add(key, new List<IReportObject>());
                        }
                        groups[key].Add(topic);
                    }
                    else
                    {
                        // A topic whose piece matches no workbook piece falls back to the
                        // project-level list instead of being dropped.
                        currentProjectTopics.Add(topic);
                    }
                }
            }

            //First update the project topics and the active piece topics
            await UpdateTopics(currentProjectTopics, token);
            // Both lists run before any piece switch, so they see the piece that was active when
            // Update started. Each call stops early once the token is cancelled.
            await UpdateTopics(activePieceGroup, token);

            //For each piece
            foreach (var pair in groups)
            {
                var key = pair.Key;
                var topicList = pair.Value;

                //Set active piece
                if (IsPieceTemplate(key))
                {
                    // The last argument tells ChangePieceCOM whether the piece has the
                    // PieceTemplate schema type. The switch happens even after cancellation,
                    // because the token is checked only afterwards.
                    PieceController.ChangePieceCOM(WorkbookContext.ActiveWorkspace.FullPath, WorkbookContext.ActiveProject.Name, GetPieceName(key), true);
                }
                else
                {
                    PieceController.ChangePieceCOM(WorkbookContext.ActiveWorkspace.FullPath, WorkbookContext.ActiveProject.Name, GetPieceName(key), false);
                }
                

                //Update all items in a piece
                if (!token.IsCancellationRequested)
                {
                    await UpdateTopics(topicList, token);
                }
            }
        }

        /// <summary>
        /// Returns an empty string when no piece has the id, and that empty string is then passed
        /// on as the piece name.
        /// </summary>
        private string GetPieceName(string pieceId)
        {
            foreach (var p in WorkbookContext.Pieces)
            {
                if (p.Id == pieceId)
                {
                    return p.BaseName;
                }
            }
            return "";
        }

        /// <summary>
        /// Matches by id and by the exact, case-sensitive schema type string.
        /// </summary>
        private bool IsPieceTemplate(string pieceId)
        {
            foreach (var p in WorkbookContext.Pieces)
            {
                if (p.Id == pieceId && p.SchemaType == "PieceTemplate")
                {
                    return true;
                }
            }
            return false;
        }

        private async Task UpdateTopics(List<IReportObject> topics, CancellationToken token = new CancellationToken())
        {
            await NormalUpdate.Update(topics, token);
        }

        private void NotifyUpdate(ProgressUpdate e)
        {
            OnProgress?.Invoke(this, e);
        }

        /// <summary>
        /// Keeps topics whose workspace and project match the workbook's current context, at
        /// project level regardless of piece.
        /// </summary>
        private List<IReportObject> FilterTopicsByCurrentProject(List<IReportObject> topics)
        {
            var currentCtx = WorkbookContext.Ctx;
            return topics.Where((e) =>
            {
                return currentCtx.IsProjectContext(e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName);
            }).ToList();
        }
    }
}
