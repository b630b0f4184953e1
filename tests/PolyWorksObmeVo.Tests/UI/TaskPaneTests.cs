/*
 * The task pane's tree is built in a plain window on Excel's host thread after the session
 * connects to the sample project, and the tests walk it from the test thread. Every read or change
 * of a control goes through OnHost, which runs it on session.Excel.Host and blocks until it
 * returns. Expand polls until a matching child exists, expands it and waits until its Loading
 * placeholder is replaced. Select sets the tree's selection and waits until Insert is enabled and
 * the selected tab holds a panel of the wanted type. The insert tests then select a cell, click
 * Insert and poll until Excel's macros have finished and the cell formula or shape appears.
 * Dispose releases the window on the host thread before the session.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Tests.Logic;
using PolyWorksObmeVo.UI.TaskPane;
using PWInspector.Common.Models;
using Xunit;
using NodeType = PWInspector.Common.Models.TreeNodeObj.TreeNodeType;

namespace PolyWorksObmeVo.Tests.UI
{
    /// <summary>
    /// The task pane's tree on a report connected to the sample project, on Excel's thread as the
    /// task pane runs: selecting a node shows the panel for it, and the panel inserts into the
    /// active cell.
    /// </summary>
    public class TaskPaneTests : IDisposable
    {
        /// <summary>
        /// A new session for each test instance; Dispose releases it.
        /// </summary>
        private readonly AddinSession session = new AddinSession();
        /// <summary>
        /// These three are set by StartTree and stay null if it is never called or fails before
        /// creating them.
        /// </summary>
        private TreeViewPanelMain panel;
        private TreeView tree;
        private System.Windows.Forms.Form window;

        private async Task StartTree()
        {
            // Adding a workbook first gives the insert tests an active sheet.
            session.Excel.Workbooks.Add();
            await session.Connect();
            // The window and panel are created on the host thread, as WinForms controls belong to
            // the thread that creates them.
            panel = OnHost(() =>
            {
                window = new System.Windows.Forms.Form { Width = 400, Height = 700 };
                var treePanel = new TreeViewPanelMain { Dock = DockStyle.Fill };
                window.Controls.Add(treePanel);
                treePanel.SetLangModel(new PolyworksTaskPanelLangModel());
                window.Show();
                return treePanel;
            });
            tree = FormDriver.Find<TreeView>(panel, "treeView");
            // StartAndExpand is started on the host, and its task is waited on here for up to
            // twenty seconds; a timeout fails with the message.
            Assert.True(OnHost(() => panel.StartAndExpand("Inspector")).Wait(20000), "the tree did not load");
        }

        private T OnHost<T>(Func<T> function)
        {
            // Runs the function on Excel's host thread and returns its result to the waiting test
            // thread.
            return session.Excel.Host.Invoke(function);
        }

        /// <summary>
        /// The first node of the type (and name) under the parent, whose children are loaded once
        /// it is expanded.
        /// </summary>
        private TreeNode Expand(TreeNode parent, NodeType type, string name = null)
        {
            // The node is kept by assigning it inside the polled condition; a match needs the
            // Tag's type and, if a name is given, the node's text.
            TreeNode node = null;
            FormDriver.WaitUntil(() => (node = OnHost(() => parent.Nodes.Cast<TreeNode>().FirstOrDefault(n =>
                ((TreeNodeObj)n.Tag).Type == type && (name == null || n.Text == name)))) != null);
            // Returns true only because OnHost needs a result.
            OnHost(() => { node.Expand(); return true; });
            // Loaded means no children or a first child that is not a Loading node; a folder whose
            // only child is Loading keeps the poll going.
            FormDriver.WaitUntil(() => OnHost(() => node.Nodes.Count == 0 || ((TreeNodeObj)node.Nodes[0].Tag).Type != NodeType.Loading));
            return node;
        }

        private T Select<T>(TreeNode node) where T : Control
        {
            // Setting SelectedNode on the host is what makes the panel switch its tab.
            OnHost(() => tree.SelectedNode = node);
            var tabs = FormDriver.Find<TabControl>(panel, "tabPanels");
            var insert = FormDriver.Find<Button>(panel, "btnInsert");
            T shown = null;
            // The panel counts as shown only once Insert is enabled and the selected tab holds a
            // T, which is captured for the caller.
            FormDriver.WaitUntil(() => OnHost(() => insert.Enabled && (shown = tabs.SelectedTab.Controls.OfType<T>().FirstOrDefault()) != null));
            return shown;
        }

        [Fact]
        public async Task SelectingANodeShowsItsPanel()
        {
            await StartTree();
            TreeNode piece = ActivePiece();
            TreeNode project = piece.Parent;
            TreeNode template = Expand(Expand(project, NodeType.PieceTemplateFolder), NodeType.PieceTemplateItem);
            TreeNode controlViews = Expand(piece, NodeType.ControlViewFolder);
            // Features sit two object folders deep under the piece.
            TreeNode feature = Expand(Expand(Expand(piece, NodeType.ObjectFolder), NodeType.ObjectFolder), NodeType.Object);

            // Each Select waits for its own panel type, so a panel showing the wrong type for a
            // node times out that step.
            Select<ProjectProperties>(project);
            Select<PieceProperties>(piece);
            Select<PieceTemplateProperties>(template);
            Select<ObjectProperties>(feature);
            Select<AllControlsDisplay>(Expand(controlViews, NodeType.AllControls));
            var view = Select<ControlViewDisplay>(Expand(controlViews, NodeType.ControlView));

            var grid = FormDriver.Find<DataGridView>(view, "dgDimensions");
            // Row count is read on the host, where the grid lives.
            Assert.True(OnHost(() => grid.Rows.Count) > 0);
        }

        [Fact]
        public async Task DoubleClickInAPropertyPanelInsertsItsFormula()
        {
            await StartTree();
            TreeNode project = Expand(Expand(tree.Nodes[0], NodeType.Workspace), NodeType.Project, "Bracket A");
            var properties = Select<ProjectProperties>(project);
            Worksheet sheet = session.Excel.ActiveSheet;
            // C3 is selected so the formula is inserted there and not in A1.
            sheet.Range["C3"].Select();

            // As the user's double-click on the first property row.
            var grid = FormDriver.Find<DataGridView>(properties, "dgProjectProperties");
            // OnCellDoubleClick is protected, so reflection calls it on the host with column 0,
            // row 0, raising the grid's double-click as a user would.
            OnHost(() => typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) }));

            // Inserting can run through macros, so the formula is checked only once WaitForMacros
            // reports them finished.
            FormDriver.WaitUntil(() => session.Excel.WaitForMacros() && ((string)sheet.Range["C3"].Formula).Contains("PW_ProjectProperty"));
        }

        private TreeNode ActivePiece()
        {
            // Expands the first workspace under the root, then the project "Bracket A", then its
            // piece "Piece 002".
            return Expand(Expand(Expand(tree.Nodes[0], NodeType.Workspace), NodeType.Project, "Bracket A"), NodeType.Piece, "Piece 002");
        }

        /// <summary>
        /// Clicks the task pane's insert button with the active sheet's A1 selected.
        /// </summary>
        private Worksheet Insert()
        {
            Worksheet sheet = session.Excel.ActiveSheet;
            sheet.Range["A1"].Select();
            // The click runs on the host; the lambda's true only gives OnHost a result.
            OnHost(() => { FormDriver.Find<Button>(panel, "btnInsert").PerformClick(); return true; });
            return sheet;
        }

        [Fact]
        public async Task InsertWritesTheSelectedControlsOfAControlView()
        {
            await StartTree();
            var view = Select<ControlViewDisplay>(Expand(Expand(ActivePiece(), NodeType.ControlViewFolder), NodeType.ControlView));
            var grid = FormDriver.Find<DataGridView>(view, "dgDimensions");
            // Hidden columns are skipped so the selected cell is one the user could click.
            OnHost(() => grid.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible).Selected = true);

            Worksheet sheet = Insert();

            FormDriver.WaitUntil(() => session.Excel.WaitForMacros() && ((string)sheet.Range["A1"].Formula).Contains("PW_ControlPropertyFromObject"));
        }

        [Fact]
        public async Task InsertAddsAReportItemSnapshotAsAPicture()
        {
            await StartTree();
            Select<ReportItemSnapshotDisplay>(Expand(Expand(ActivePiece(), NodeType.ReportItemsFolder), NodeType.ReportItemSnapshot));

            Worksheet sheet = Insert();

            // The workbook is new, so the snapshot must be the sheet's only shape.
            FormDriver.WaitUntil(() => session.Excel.WaitForMacros() && sheet.Shapes.Count == 1);
        }

        [Fact]
        public async Task InsertWritesTheSelectedCellsOfAReportTable()
        {
            await StartTree();
            var table = Select<ReportItemTableDisplay>(Expand(Expand(ActivePiece(), NodeType.ReportItemsFolder), NodeType.ReportItemTable));
            var grid = FormDriver.Find<DataGridView>(table, "dgTable");
            // Selects the first cell of the table's second row.
            OnHost(() => grid.Rows[1].Cells[0].Selected = true);

            Worksheet sheet = Insert();

            FormDriver.WaitUntil(() => session.Excel.WaitForMacros() && ((string)sheet.Range["A1"].Formula).Contains("PW_ReportTableValue"));
        }

        public void Dispose()
        {
            // The window is null when StartTree never created it.
            if (window != null)
            {
                // Disposed on the host thread that created it.
                OnHost(() => { window.Dispose(); return true; });
            }
            // The session goes last, after the window that runs on its host.
            session.Dispose();
        }
    }
}
