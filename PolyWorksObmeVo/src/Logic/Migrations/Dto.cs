/*
 * Plain data holders used by the migration code, with no behavior of their own.
 * GroupToMigrateOldId bundles a piece id group with its workspace, project, pieces, first matching
 * formula, and the cells, snaps and sheets it touches. FirstMatchMigration keeps four strings
 * describing one formula match, and SnapToMigrate pairs a snap with the id of its sheet.
 */
using System.Collections.Generic;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Logic.Migrations
{
    public class GroupToMigrateOldId
    {
        public string PieceIdGroup { get; set; }

        public Workspace Workspace { get; set; }

        public Project Project { get; set; }

        public List<PieceBase> ProjectPieces { get; set; }

        public FirstMatchMigration FirstMatch { get; set; }

        public List<ReportCell> CellsToMigrate { get; set; }

        public List<SnapToMigrate> SnapsToMigrate { get; set; }

        public List<IReportSheet> AffectedSheets { get; set; }

        /// <summary>
        /// Only the four list properties start as empty lists, so callers can add items at once;
        /// the string, Workspace, Project and FirstMatch properties stay null until set.
        /// </summary>
        public GroupToMigrateOldId()
        {
            ProjectPieces = new List<PieceBase>();
            CellsToMigrate = new List<ReportCell>();
            SnapsToMigrate = new List<SnapToMigrate>();
            AffectedSheets = new List<IReportSheet>();
        }
    }

    public class FirstMatchMigration
    {
        public string Formula { get; set; }
        public string Cell { get; set; }
        public string Value { get; set; }
        public string Sheet { get; set; }
    }

    public class SnapToMigrate
    {
        public PWSnap Snap { get; set; }
        public string SheetId { get; set; }
    }
}
