using System;
using System.Linq;
using System.Reflection;
using System.Threading;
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
        private readonly AddinSession session = new AddinSession();
        private TreeViewPanelMain panel;
        private TreeView tree;
        private System.Windows.Forms.Form window;

        private async Task StartTree()
        {
            session.Excel.Workbooks.Add();
            await session.Connect();
            panel = OnHost(() =>
            {
                window = new System.Windows.Forms.Form { Width = 400, Height = 700 };
                var treePanel = new TreeViewPanelMain { Dock = DockStyle.Fill };
                window.Controls.Add(treePanel);
                treePanel.SetLangModel(new PolyworksTaskPanelLangModel());
                window.Show();
                return treePanel;
            });
            tree = (TreeView)panel.Controls.Find("treeView", true).Single();
            Assert.True(OnHost(() => panel.StartAndExpand("Inspector")).Wait(20000), "the tree did not load");
        }

        private T OnHost<T>(Func<T> function)
        {
            return session.Excel.Host.Invoke(function);
        }

        private static void WaitUntil(Func<bool> condition)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// The first node of the type (and name) under the parent, whose children are loaded once
        /// it is expanded.
        /// </summary>
        private TreeNode Expand(TreeNode parent, NodeType type, string name = null)
        {
            TreeNode node = null;
            WaitUntil(() => (node = OnHost(() => parent.Nodes.Cast<TreeNode>().FirstOrDefault(n =>
                ((TreeNodeObj)n.Tag).Type == type && (name == null || n.Text == name)))) != null);
            OnHost(() => { node.Expand(); return true; });
            WaitUntil(() => OnHost(() => node.Nodes.Count == 0 || ((TreeNodeObj)node.Nodes[0].Tag).Type != NodeType.Loading));
            return node;
        }

        private T Select<T>(TreeNode node) where T : Control
        {
            OnHost(() => tree.SelectedNode = node);
            var tabs = (TabControl)panel.Controls.Find("tabPanels", true).Single();
            var insert = (Button)panel.Controls.Find("btnInsert", true).Single();
            T shown = null;
            WaitUntil(() => OnHost(() => insert.Enabled && (shown = tabs.SelectedTab.Controls.OfType<T>().FirstOrDefault()) != null));
            return shown;
        }

        [Fact]
        public async Task SelectingANodeShowsItsPanel()
        {
            await StartTree();
            TreeNode project = Expand(Expand(tree.Nodes[0], NodeType.Workspace), NodeType.Project, "Bracket A");
            TreeNode piece = Expand(project, NodeType.Piece, "Piece 002");
            TreeNode controlView = Expand(Expand(piece, NodeType.ControlViewFolder), NodeType.ControlView);
            TreeNode feature = Expand(Expand(Expand(piece, NodeType.ObjectFolder), NodeType.ObjectFolder), NodeType.Object);

            Select<ProjectProperties>(project);
            Select<PieceProperties>(piece);
            Select<ObjectProperties>(feature);
            var view = Select<ControlViewDisplay>(controlView);

            var grid = (DataGridView)view.Controls.Find("dgDimensions", true).Single();
            Assert.True(OnHost(() => grid.Rows.Count) > 0);
        }

        [Fact]
        public async Task DoubleClickInAPropertyPanelInsertsItsFormula()
        {
            await StartTree();
            TreeNode project = Expand(Expand(tree.Nodes[0], NodeType.Workspace), NodeType.Project, "Bracket A");
            var properties = Select<ProjectProperties>(project);
            Worksheet sheet = session.Excel.ActiveSheet;
            sheet.Range["C3"].Select();

            // As the user's double-click on the first property row.
            var grid = (DataGridView)properties.Controls.Find("dgProjectProperties", true).Single();
            OnHost(() => typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) }));

            WaitUntil(() => session.Excel.WaitForMacros() && ((string)sheet.Range["C3"].Formula).Contains("PW_ProjectProperty"));
        }

        public void Dispose()
        {
            if (window != null)
            {
                OnHost(() => { window.Dispose(); return true; });
            }
            session.Dispose();
        }
    }
}
