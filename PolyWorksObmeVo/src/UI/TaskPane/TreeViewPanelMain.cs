/*
 * Shows a task-pane tree built from Logic's TreeNodeObj model, with a panel below it for the
 * selected node and an Insert button. StartLoading builds the tree for a data source. It marks the
 * active part in bold and drops the children of the other parts, so those load when their nodes
 * are expanded. RestoreExpand then opens nodes down to the active part. Selecting a node
 * highlights it and raises OnTreeNodeSelected, and this control's own handler loads the matching
 * panel with a Context gathered from the node's ancestors. Updates that may run off the UI thread
 * go through UseInvoke, which marshals them synchronously.
 */
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.UI.Util;
using PolyWorksObmeVo.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Side-panel tree of workspaces, projects, parts, reports and features, built from the
    /// TreeNodeObj model that Logic returns. Children are loaded on expand, and the path to the
    /// active part is opened and shown in bold. Below the tree, the panel that shows the selected
    /// node, and the button that inserts what is selected in it.
    /// </summary>
    public class TreeViewPanelMain : UserControl
    {
        #region Attribut

        private IContainer components;

        private TreeViewLogic Logic;

        /// <summary>
        /// Raised from AfterSelect with the selected node's Tag; the constructor subscribes this
        /// control's own handler, which shows the node's panel.
        /// </summary>
        public event EventHandler<PWInspector.Common.Models.TreeNodeObj> OnTreeNodeSelected;
        /// <summary>
        /// Colours written back onto the previously selected node when another is picked; null
        /// until StartLoading captures them from a fresh root node.
        /// </summary>
        private Color? BackColorUnselection;
        private Color? ForeColorUnselection;
        /// <summary>
        /// Node currently painted with the selection colours, so SwitchColor can restore it;
        /// cleared by Init.
        /// </summary>
        private TreeNode PreviousSelectedNode;
        private TreeView treeView;
        /// <summary>
        /// Fetched in StartLoading before the tree is filled, because FillTree_ and ExpandNodes
        /// compare part ids against it.
        /// </summary>
        private ActivePiece ActivePiece;

        /// <summary>
        /// Data source that a workbook refresh reloads through StartAndExpand; Reset leaves it
        /// unchanged.
        /// </summary>
        public string ActiveSource { get; set; }
        private PolyworksTaskPanelLangModel LangModel { get; set; }
        /// <summary>
        /// Tree node of the active part, set while filling the tree; ApplyFontActivePieceNode
        /// resizes its font and Reset clears it.
        /// </summary>
        private TreeNode ActivePieceNode;

        /// <summary>
        /// Runs the loading of the panel of the selected node; the task pane hands in its own.
        /// </summary>
        public TaskManager TaskManager { get; set; }
        public IPolyToolTip ToolTip { get; set; }

        private TreeViewPanelManager PanelManager;
        /// <summary>
        /// Panel of the latest selection; a load that finishes for any other panel must not replace
        /// the message, and Insert is forwarded to it.
        /// </summary>
        private IViewTreeDisplay CurrentDisplay;
        private SplitContainer splitContainer;
        private TabControl tabPanels;
        private TabPage tabMessage;
        private Label lblMessage;
        private Button btnInsert;
        private ImageLabel lblWarning;
        #endregion

        #region Constructor


        public TreeViewPanelMain()
        {
            InitializeComponent();
            Logic = new TreeViewLogic();
            TaskManager = new TaskManager();
            Init();
            // Each panel sits on its own tab; the manager picks the one that shows a node.
            AddPanel(new ProjectProperties());
            AddPanel(new PieceProperties());
            AddPanel(new PieceTemplateProperties());
            AddPanel(new ObjectProperties());
            AddPanel(new ControlViewDisplay());
            AddPanel(new AllControlsDisplay());
            AddPanel(new ReportItemSnapshotDisplay());
            AddPanel(new ReportItemTableDisplay());
            PanelManager = new TreeViewPanelManager();
            PanelManager.AddPanels(tabPanels.TabPages);
            OnTreeNodeSelected += TreeViewPanelMain_OnTreeNodeSelected;
        }

        #endregion

        #region Public

        /// <summary>
        /// Must be called after construction; until then LangModel is null, so every message shown
        /// through the ?. lookups is null. The texts are forwarded to Logic and to each display
        /// panel.
        /// </summary>
        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            LangModel = langModel;
            Logic.SetLangModel(langModel);
            btnInsert.Text = langModel.InsertButton;
            lblMessage.Text = langModel.SelectItemTreeViewMessage;
            lblWarning.Text = langModel.WarningOutOfRange;
            foreach (IViewTreeDisplay display in PanelManager.DisplayPanels)
            {
                display.SetLangModel(langModel);
            }
        }

        /// <summary>
        /// Empties the tree and the panel; ActiveSource is kept for the next load.
        /// </summary>
        public void Reset()
        {
            UseInvoke(() =>
            {
                // Cancels any panel still loading so a late result cannot draw over the emptied
                // pane.
                CurrentDisplay?.CancelLoading();
                CurrentDisplay = null;
                Init();
                ActivePieceNode = null;
                treeView.Nodes.Clear();
                ShowMessage(LangModel?.SelectItemTreeViewMessage);
            });
        }

        /// <summary>
        /// Shows the warning that some pieces of the report are out of range.
        /// </summary>
        public void DrawWarning()
        {
            UseInvoke(() => lblWarning.Visible = true);
        }

        public void HideWarning()
        {
            UseInvoke(() => lblWarning.Visible = false);
        }

        /// <summary>
        /// The active part is awaited first because the fill compares part ids against it. The tree
        /// is built on a detached root and swapped in at the end, so the control never shows a
        /// half-filled tree.
        /// </summary>
        public async Task StartLoading(string dataSource)
        {
            Init();
            // Removing the handler before adding it keeps a single subscription however many times
            // loading restarts.
            Logic.ReportWorkbook.OnRefreshTreeview -= RefreshTreeView;
            Logic.ReportWorkbook.OnRefreshTreeview += RefreshTreeView;
            ActivePiece = await ActivePieceUtil.GetActivePiece(Logic.ReportWorkbook.DataSource);
            TreeNode windowsRoot = new TreeNode();
            var tree = CreateTree(dataSource);
            FillTree(windowsRoot, tree);
            // The fresh root has not been coloured yet, so its colours serve as the unselected
            // look that SwitchColor restores.
            BackColorUnselection = windowsRoot.BackColor;
            ForeColorUnselection = windowsRoot.ForeColor;
            UpdateTreeView(windowsRoot);
        }

        public async Task RestoreExpand()
        {
            await Task.Delay(0);
            // Starts from the single root node and walks down until the active part is reached.
            await ExpandNodes(this.treeView.Nodes);
            return;
        }

        public PWInspector.Common.Models.Context GetSelectedContext()
        {
            // Returns null when nothing is selected, rather than the empty Context that GetContext
            // would give.
            if (this.treeView.SelectedNode == null) return null;
            return GetContext(this.treeView.SelectedNode);
        }

        public void ApplyFontActivePieceNode(int fontSize)
        {
            ApplyFontActivePieceNode_(fontSize);
        }

        /// <summary>
        /// Does nothing when the workspace is not stable. Selecting the first node afterwards
        /// raises AfterSelect, which highlights the root and loads its panel.
        /// </summary>
        public async Task StartAndExpand(string activeSource)
        {
            try
            {
                if (await IsInStableState())
                {
                    await StartLoading(activeSource);
                    await RestoreExpand();
                    Invoke(new Action(() =>
                    {
                        treeView.SelectedNode = treeView.Nodes[0];
                        // Rows rebuilt while the tree is shown are not all redrawn (Mono).
                        treeView.Invalidate();
                    }));
                }
            }
            catch (IMOpenAPI.RestException exc)
            {
                // The REST error body is read as JSON. Only the error id that matches the
                // inspector edit-mode id shows a tooltip; any other RestException ends here with
                // no further action.
                LanroVel.Inspector.ExceptionContent exceptionContent = null;
                using (Newtonsoft.Json.JsonTextReader reader = new Newtonsoft.Json.JsonTextReader(new System.IO.StringReader(exc.Content)))
                {
                    Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();
                    exceptionContent = serializer.Deserialize<LanroVel.Inspector.ExceptionContent>(reader);
                }
                if (exceptionContent != null)
                {
                    var errorCodePrefix = exceptionContent.id.Substring(0, 2);
                    var errorCodeIdInpectorEditMode = "29e6bfdb-a317-4b07-93e4-d36877a88b56";
                    if (exceptionContent.id == errorCodeIdInpectorEditMode)
                    {
                        Logic.ReportWorkbook.NotifyShowTooltipError(this.LangModel.InspectorEditModeMessage);
                    }
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// The panel must be the direct child of its tab: DisplayNode finds the tab to select
        /// through the panel's Parent.
        /// </summary>
        private void AddPanel(UserControl panel)
        {
            TabPage tab = new TabPage(panel.Name);
            panel.Dock = DockStyle.Fill;
            tab.Controls.Add(panel);
            tabPanels.TabPages.Add(tab);
        }

        /// <summary>
        /// Being async void, any exception would escape to the UI loop, so failures are logged here
        /// instead. The context is taken from the tree's current selection.
        /// </summary>
        private async void TreeViewPanelMain_OnTreeNodeSelected(object sender, PWInspector.Common.Models.TreeNodeObj node)
        {
            try
            {
                await DisplayNode(node, GetContext(treeView.SelectedNode));
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        /// <summary>
        /// Shows the panel that displays the node and loads it. A node that no panel shows, or a
        /// panel that fails to load, leaves a message instead. Only the last selection shows its
        /// panel: the loading of an earlier one is cancelled.
        /// </summary>
        private async Task DisplayNode(PWInspector.Common.Models.TreeNodeObj node, PWInspector.Common.Models.Context ctx)
        {
            // Both the previous panel and the shared TaskManager are cancelled before a new panel
            // is chosen, so only the latest selection keeps loading.
            CurrentDisplay?.CancelLoading();
            TaskManager.Cancel();
            IViewTreeDisplay display = PanelManager.FindPanelToDisplay(node);
            CurrentDisplay = display;
            if (display == null)
            {
                ShowMessage(LangModel?.SelectItemTreeViewMessage);
                return;
            }
            // The panel's tab is selected before loading, so its controls exist when the loaded
            // data is drawn on them.
            tabPanels.SelectedTab = (TabPage)display.GetUserControl().Parent;
            // Insert stays disabled until the callback passed to TaskManager.Run re-enables it on
            // the UI thread.
            btnInsert.Enabled = false;
            try
            {
                await TaskManager.Run(async () => await display.LoadDisplayAsync(node, ctx), () => UseInvoke(() => btnInsert.Enabled = true));
            }
            catch (LanroVel.Inspector.CustomException)
            {
                ShowMessageIfCurrent(display, NoDataMessage(node));
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
                ShowMessageIfCurrent(display, LangModel?.ErrorTreeViewMessage);
            }
        }

        /// <summary>
        /// ControlView and Object nodes get their own texts; every other type, parts included,
        /// falls back to the part message. A null LangModel yields null.
        /// </summary>
        private string NoDataMessage(PWInspector.Common.Models.TreeNodeObj node)
        {
            switch (node.Type)
            {
                case PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ControlView:
                    return LangModel?.NoControlsTreeView_CV;
                case PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Object:
                    return LangModel?.NoControlsTreeView_Objs;
                default:
                    return LangModel?.NoControlsTreeView_Piece;
            }
        }

        /// <summary>
        /// Drops the message when a newer selection has replaced the panel that failed, so a stale
        /// error never hides the current panel.
        /// </summary>
        private void ShowMessageIfCurrent(IViewTreeDisplay display, string msg)
        {
            if (CurrentDisplay == display)
            {
                ShowMessage(msg);
            }
        }

        /// <summary>
        /// Switching to the message tab and disabling Insert ensures nothing from a previous panel
        /// can be inserted.
        /// </summary>
        private void ShowMessage(string msg)
        {
            UseInvoke(() =>
            {
                lblMessage.Text = msg;
                tabPanels.SelectedTab = tabMessage;
                btnInsert.Enabled = false;
            });
        }

        private void BtnInsert_Click(object sender, EventArgs e)
        {
            CurrentDisplay?.InsertEvent(sender, e);
        }

        /// <summary>
        /// Clears the saved colours and the previous selection, so the next SwitchColor recolours
        /// only the new node.
        /// </summary>
        private void Init()
        {
            BackColorUnselection = null;
            ForeColorUnselection = null;
            PreviousSelectedNode = null;
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Acts only when the event's node is still the selected one, so a stale event
                // neither recolours nor reloads the panel.
                if (treeView.SelectedNode == e.Node)
                {
                    SwitchColor(e.Node);
                    var tmpNode = treeView.SelectedNode;
                    OnTreeNodeSelected?.Invoke(sender, (PWInspector.Common.Models.TreeNodeObj)tmpNode.Tag);
                }
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        /// <summary>
        /// Walks from the node up to the root, copying the id and name of each ancestor type it
        /// knows; nodes with a null Tag are skipped. Because the walk goes upward, a farther
        /// ancestor overwrites a nearer one of the same field. For example, Feature → Piece A →
        /// PieceFolder F leaves Context.Piece set to F, since Piece and PieceFolder both write
        /// Piece. A null start yields an empty Context.
        /// </summary>
        private PWInspector.Common.Models.Context GetContext(TreeNode nodeStart)
        {
            TreeNode nodeNext = nodeStart;
            PWInspector.Common.Models.Context context = new PWInspector.Common.Models.Context();
            while (nodeNext != null)
            {
                var nodeObj = (PWInspector.Common.Models.TreeNodeObj)nodeNext.Tag;
                if (nodeObj != null)
                {
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Workspace)
                    {
                        context.Workspace = nodeObj.Id;
                        context.WorkspaceName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Project)
                    {
                        context.Project = nodeObj.Id;
                        context.ProjectName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Piece)
                    {
                        context.Piece = nodeObj.Id;
                        context.PieceName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceFolder)
                    {
                        context.Piece = nodeObj.Id;
                        context.PieceName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Report)
                    {
                        context.Report = nodeObj.Id;
                        context.ReportName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ReportItemTable)
                    {
                        context.ReportItemTable = nodeObj.Id;
                        context.ReportItemTableName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ControlView)
                    {
                        context.ControlView = nodeObj.Id;
                        context.ControlViewName = nodeObj.Name;
                    }
                    if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Feature)
                    {
                        context.Feature = nodeObj.Id;
                        context.FeatureName = nodeObj.Name;
                    }
                }
                nodeNext = nodeNext.Parent;
            }
            return context;
        }

        /// <summary>
        /// Used by ExpandNodes. Unlike the AfterExpand handler, it rebuilds without suspending
        /// layout and sends no refresh notice.
        /// </summary>
        private async Task Expand(PWInspector.Common.Models.TreeNodeObj node, TreeNode guiNode)
        {
            var context = GetContext(guiNode);
            await Logic.ExpandNode(node, context);
            UpdateFromTreeNode(guiNode, node);
        }

        /// <summary>
        /// Handles user expansion: asks Logic for the node's children within its ancestor context,
        /// rebuilds the node's subtree from the model, then notifies the workbook. Exceptions are
        /// logged, since an async void handler cannot pass them on.
        /// </summary>
        private async void TreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                var node = (PWInspector.Common.Models.TreeNodeObj)e.Node.Tag;
                var nodeUI = e.Node;
                var context = GetContext(nodeUI);
                await Logic.ExpandNode(node, context);
                UpdateFromTreeNodeSuspendLayout(nodeUI, node);
                Logic.ReportWorkbook.NotifyAfterRefresh();
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        private PWInspector.Common.Models.TreeNodeObj CreateTree(string dataSource)
        {
            return Logic.CreateTree(dataSource);
        }

        /// <summary>
        /// Bound to the workbook's refresh event in StartLoading; reloads and re-expands the tree
        /// from ActiveSource.
        /// </summary>
        private async void RefreshTreeView(object sender, EventArgs e)
        {
            try
            {
                await StartAndExpand(this.ActiveSource);
            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }

        /// <summary>
        /// A RestException is rethrown so StartAndExpand can read its error body. Any other failure
        /// reports the workspace as unstable.
        /// </summary>
        private async Task<bool> IsInStableState()
        {
            var returnValue = true;
            try
            {
                await Logic.GetStableWorkspace();
            }
            catch (IMOpenAPI.RestException exc)
            {
                throw exc;
            }
            catch (Exception)
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The recursive flag reaches only the first level; deeper calls use the default of true.
        /// </summary>
        private void FillTree(TreeNode treeView, PWInspector.Common.Models.TreeNodeObj tree, bool recursive = true)
        {
            UseInvoke(() => FillTree_(treeView, tree, recursive));
        }

        private void UpdateTreeView(TreeNode windowsRoot)
        {
            UseInvoke(() => UpdateTreeView_(windowsRoot));
        }

        /// <summary>
        /// Copies name, id and model onto the UI node, then adds one child per model child. A part
        /// or part folder whose id equals a non-empty active id is drawn in bold and remembered.
        /// Any other part has its model children cleared, so it shows no subtree until expanded.
        /// That clear changes the model itself, not just the view.
        /// </summary>
        private void FillTree_(TreeNode treeView, PWInspector.Common.Models.TreeNodeObj tree, bool recursive = true)
        {
            treeView.Text = tree.Name;
            treeView.Name = tree.Id;
            treeView.Tag = tree;

            foreach (var node in tree.Children)
            {
                var nextOp = new TreeNode();
                if (node.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Piece ||
                      node.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceFolder)
                {
                    if (!string.IsNullOrEmpty(ActivePiece.Id) && node.Id == ActivePiece.Id)
                    {
                        nextOp.NodeFont = new Font(this.treeView.Font, FontStyle.Bold);
                        ActivePieceNode = nextOp;
                    }
                }
                treeView.Nodes.Add(nextOp);

                if (node.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Piece ||
                   node.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceFolder)
                {
                    if (node.Id != ActivePiece.Id)
                    {
                        node.Children.Clear();
                    }
                }
                if (recursive)
                {
                    FillTree_(nextOp, node);
                }
            }
        }

        /// <summary>
        /// Replaces the whole tree with the single root, then Update repaints the invalidated area
        /// immediately.
        /// </summary>
        private void UpdateTreeView_(TreeNode windowsRoot)
        {
            this.treeView.Nodes.Clear();
            this.treeView.Nodes.Add(windowsRoot);
            this.treeView.Update();
        }

        /// <summary>
        /// Clears the old subtree first, since FillTree only adds nodes. The nested UseInvoke
        /// inside FillTree runs directly here, because this code is already on the UI thread.
        /// </summary>
        private void UpdateFromTreeNode(TreeNode guiNode, PWInspector.Common.Models.TreeNodeObj node)
        {
            UseInvoke(() =>
            {
                guiNode.Nodes.Clear();
                FillTree(guiNode, node, true);
                treeView.Update();
            });
        }

        private void UpdateFromTreeNodeSuspendLayout(TreeNode nodeUI, PWInspector.Common.Models.TreeNodeObj node)
        {
            UseInvoke(() =>
            {
                nodeUI.Nodes.Clear();
                // Layout is held while the subtree is re-added and resumed once the whole subtree
                // is in place.
                this.SuspendLayout();
                FillTree(nodeUI, node, true);
                this.ResumeLayout();
                treeView.Update();
            });
        }

        /// <summary>
        /// Depth-first walk that skips every part except the active one. A node is filled from
        /// Logic, opened on screen, and then its own children are walked. Reaching the active part
        /// returns from this level only, and the caller's loop moves on. For example, in root → W →
        /// P1 (parts A active, B) and P2, the walk opens A, skips B, then goes on to expand P2.
        /// </summary>
        private async Task ExpandNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                var nodeObj = (PWInspector.Common.Models.TreeNodeObj)node.Tag;
                if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Piece
                       || nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceFolder)
                {
                    if (nodeObj.Id != ActivePiece.Id)
                    {
                        continue;
                    }
                }

                await Expand((PWInspector.Common.Models.TreeNodeObj)node.Tag, node);
                UseInvoke(() =>
                {
                    node.Expand();
                });

                if (nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.Piece ||
                        nodeObj.Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceFolder)
                {
                    if (nodeObj.Id == ActivePiece.Id)
                    {
                        return;
                    }
                }
                await ExpandNodes(node.Nodes);
            }
        }

        /// <summary>
        /// Restores the previous node to the saved colours, where known, and then paints the new
        /// node white on DodgerBlue.
        /// </summary>
        private void SwitchColor(TreeNode selectedNode)
        {
            UseInvoke(() =>
            {
                if (PreviousSelectedNode != null)
                {
                    if (ForeColorUnselection.HasValue)
                    {
                        PreviousSelectedNode.ForeColor = ForeColorUnselection.Value;
                    }
                    if (BackColorUnselection.HasValue)
                    {
                        PreviousSelectedNode.BackColor = BackColorUnselection.Value;
                    }
                }
                selectedNode.ForeColor = Color.White;
                selectedNode.BackColor = Color.DodgerBlue;
                PreviousSelectedNode = selectedNode;
            });
        }

        /// <summary>
        /// A bold font of the tree's family at the given size replaces the active part's font;
        /// nothing happens while no active part node is known.
        /// </summary>
        public void ApplyFontActivePieceNode_(int fontSize)
        {
            UseInvoke(() =>
            {
                if (this.ActivePieceNode != null)
                {
                    ActivePieceNode.NodeFont = new Font(treeView.Font.FontFamily, fontSize, FontStyle.Bold);
                    ActivePieceNode.Text = ActivePieceNode.Text;
                }
            });
        }

        /// <summary>
        /// Invoke blocks until the action has run on the UI thread, so callers can rely on its
        /// effects right after the call.
        /// </summary>
        private void UseInvoke(Action f)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(f);
                return;
            }
            f();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab strip is shrunk to one-pixel, fixed-size flat buttons, so its pages act as
        /// stacked views switched from code. The warning label is docked above the split between
        /// the tree and the panel area.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView = new System.Windows.Forms.TreeView();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabPanels = new System.Windows.Forms.TabControl();
            this.tabMessage = new System.Windows.Forms.TabPage();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnInsert = new System.Windows.Forms.Button();
            this.lblWarning = new PolyWorksObmeVo.UI.Controls.ImageLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabPanels.SuspendLayout();
            this.tabMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Margin = new System.Windows.Forms.Padding(2);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(250, 200);
            this.treeView.TabIndex = 0;
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            this.splitContainer.Panel2.Controls.Add(this.tabPanels);
            this.splitContainer.Panel2.Controls.Add(this.btnInsert);
            this.splitContainer.Size = new System.Drawing.Size(250, 404);
            this.splitContainer.SplitterDistance = 200;
            this.splitContainer.TabIndex = 0;
            // 
            // tabPanels
            // 
            this.tabPanels.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabPanels.Controls.Add(this.tabMessage);
            this.tabPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanels.ItemSize = new System.Drawing.Size(0, 1);
            this.tabPanels.Location = new System.Drawing.Point(0, 0);
            this.tabPanels.Margin = new System.Windows.Forms.Padding(0);
            this.tabPanels.Name = "tabPanels";
            this.tabPanels.SelectedIndex = 0;
            this.tabPanels.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabPanels.Size = new System.Drawing.Size(250, 170);
            this.tabPanels.TabIndex = 1;
            // 
            // tabMessage
            // 
            this.tabMessage.BackColor = System.Drawing.Color.White;
            this.tabMessage.Controls.Add(this.lblMessage);
            this.tabMessage.Name = "tabMessage";
            this.tabMessage.TabIndex = 0;
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(10);
            this.lblMessage.TabIndex = 0;
            // 
            // btnInsert
            // 
            this.btnInsert.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnInsert.Enabled = false;
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(250, 30);
            this.btnInsert.TabIndex = 2;
            this.btnInsert.Text = "Insert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.BtnInsert_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Visible = false;
            // 
            // TreeViewPanelMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.lblWarning);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TreeViewPanelMain";
            this.Size = new System.Drawing.Size(250, 404);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tabPanels.ResumeLayout(false);
            this.tabMessage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
