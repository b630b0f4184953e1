/*
 * Models a tree whose nodes can produce their children asynchronously. A TreeNodeObj may carry a
 * TreeNodeGenerator whose GetChildren delegate builds child nodes from a node id and a Context,
 * and NextGenerators lists the generators for the levels beneath. TreeNodeType names the node
 * kinds, with extra alias names mapped onto the same values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PWInspector.Common.Models {
    public class TreeNodeGenerator {
        public delegate Task<List<TreeNodeObj>> GetChildrenDelegate(string id, Context ctx);
        public GetChildrenDelegate GetChildren { get; set; }
        public List<TreeNodeGenerator> NextGenerators { get; set; }
        public TreeNodeGenerator() {
            this.NextGenerators = new List<TreeNodeGenerator>();
        }
    }
    public class TreeNodeObj {
        public string Id { get; set; }
        public string Name { get; set; }
        public TreeNodeType Type { get; set; }
        public object Value { get; set; }
        public List<TreeNodeObj> Children { get; set; }
        public TreeNodeGenerator Generator { get; set; }

        public TreeNodeObj() {
            this.Children = new List<TreeNodeObj>();
        }
        /// <summary>
        /// Builds an error node whose Name is the message; Children stays null here, unlike the
        /// parameterless constructor, which C# still picks for new TreeNodeObj() with no arguments.
        /// </summary>
        public TreeNodeObj(string customMessage = null) {
            Name = customMessage;
            Type = TreeNodeType.Error;
        }

        /// <summary>
        /// This delegate is a separate type from TreeNodeGenerator.GetChildrenDelegate despite the
        /// identical signature, so one cannot be assigned to the other directly.
        /// </summary>
        public delegate Task<List<TreeNodeObj>> GetChildrenDelegate(string id, Context ctx);

        public enum TreeNodeType {
            // explorer nodes
            Workspace = 0,
            Project = 1,
            Piece = 2,
            PieceTemplateFolder = 3,
            PieceTemplateItem = 4,
            ControlView = 5,
            AllControls = 6,
            ControlViewFolder = 7,
            ControlViewSnapshot = 8,
            Report = 9,
            ReportItemSnapshot = 10,
            ReportItemTable = 11,
            ReportItemsFolder = 12,
            Snapshot_RP = 13,
            ReportFolder = 14,
            ReportItem = 15,
            ObjectFolder = 16,
            Object = 17,

            //Feature nodes
            Datasource = 18,

            //helper
            Loading = 19,
            Error = 20,
            ErrorAPI = 21,

            // The names the tree logic and the task pane panels give the same nodes.
            RootNode = Datasource,
            WorkspaceNode = Workspace,
            ProjectNode = Project,
            PieceNode = Piece,
            InspectorWorkPiece = Piece,
            PieceFolder = PieceTemplateItem,
            PieceTemplates = PieceTemplateItem,
            ControlViewNode = ControlView,
            AllControlsFolder = AllControls,
            ObjectTypeNode = ObjectFolder,
            ObjectDetailNode = Object,
            /// <summary>
            /// Aliases share values, so Object, PieceOrHole, Feature and Dimensions are all 17:
            /// ToString may print any of those names, and a switch cannot list two of them as
            /// separate cases.
            /// </summary>
            PieceOrHole = Object,
            Feature = Object,
            Dimensions = Object,
            SnapshotNode = ReportItemSnapshot,
            TableNode = ReportItemTable,
            LoadingNode = Loading,
            GenericErrorNode = Error,
            RestApiErrorNode = ErrorAPI,
        }
    }
}
