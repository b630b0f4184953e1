using System.Collections.Generic;
using System.Linq;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Groups report objects (formulas and snapshots) by the project or the piece they read from,
    /// as each is written in the object's context (id or name).
    /// </summary>
    public static class ReportUtil
    {
        public static List<ObjectsGroupedByProject> GroupByProject<T>(List<T> objs) where T : IReportObject
        {
            return objs.GroupBy(e => new { e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName })
                .Select(g => new ObjectsGroupedByProject
                {
                    WorkspaceIdOrName = g.Key.WorkspaceIdOrName,
                    ProjectIdOrName = g.Key.ProjectIdOrName,
                    ReportObjects = g.Cast<IReportObject>().ToList()
                }).ToList();
        }

        public static ObjectsGroupedByPiece GroupByPiece(List<IReportObject> objs)
        {
            return GroupByPiece(null, objs);
        }

        /// <summary>
        /// Objects of the workbook's active piece (by id or base name), and those that read no
        /// piece, go to ActivePieceGroup; the others to one group per piece.
        /// </summary>
        public static ObjectsGroupedByPiece GroupByPiece(IReportWorkbook workbook, List<IReportObject> objs)
        {
            var active = workbook?.Context?.ActivePiece;
            var groups = new ObjectsGroupedByPiece();
            foreach (var obj in objs)
            {
                var piece = obj.Context.PieceIdOrName;
                if (piece == null || (active != null && (piece == active.Id || piece == active.BaseName)))
                {
                    groups.ActivePieceGroup.Add(obj);
                    continue;
                }
                if (!groups.PieceGroups.ContainsKey(piece))
                {
                    groups.PieceGroups.Add(piece, new List<IReportObject>());
                }
                groups.PieceGroups[piece].Add(obj);
            }
            return groups;
        }
    }

    public class ObjectsGroupedByProject
    {
        public string WorkspaceIdOrName { get; set; }

        public string ProjectIdOrName { get; set; }

        public List<IReportObject> ReportObjects { get; set; }
    }

    public class ObjectsGroupedByPiece
    {
        public List<IReportObject> ActivePieceGroup { get; set; } = new List<IReportObject>();

        public Dictionary<string, List<IReportObject>> PieceGroups { get; set; } = new Dictionary<string, List<IReportObject>>();
    }
}
