/*
 * Hosts a task-pane user control with a toolbar and a tab control that switches between three
 * pages: a connect prompt, a tree view and a loading spinner. The tab headers are hidden, so the
 * page changes only from code. Public Render, Reset and tooltip methods are called from outside,
 * and most of them run their UI work through Invoke so they can be called from other threads.
 * Toolbar and link clicks do no work themselves; they raise OnClickConnect, OnClickDisconnect or
 * OnClickRefreshTreeView for a subscriber. Model.IsConnected is set by RenderDisconnected,
 * RenderConnected and Reset, and it decides how the font buttons behave. ChangeToolbar keeps the
 * toolbar in step with that state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.UI.Forms;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.UI.Util;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Makes the control visible to COM, so a COM host can create and hold it.
    /// </summary>
    [ComVisible(true)]
    public class PolyworksTaskPanel : UserControl, IPolyworksTaskPanel
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These are raised by the click handlers below; the panel never connects, disconnects or
        /// refreshes on its own.
        /// </summary>
        public event EventHandler OnClickConnect;
        public event EventHandler OnClickDisconnect;
        public event EventHandler OnClickRefreshTreeView;

        /// <summary>
        /// The model representing the state of the task panel
        /// </summary>
        public PolyworksTaskPanelModel Model { get;set; }

        /// <summary>
        /// Created in the constructor and passed to the tree view, where it replaces the instance
        /// the designer assigned.
        /// </summary>
        TaskManager TaskManager { get; set; }

        /// <summary>
        /// The helper class for accessing font
        /// </summary>
        FontUtil FontUtility { get; set; }

        /// <summary>
        /// Interface for Tooltip
        /// </summary>
        IPolyToolTip ToolTip { get;set; }

        /// <summary>
        /// Tooltip form Windows
        /// </summary>
        System.Windows.Forms.ToolTip Tooltip1 { get; set; }

        IReportWorkbook CurrentReport { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public PolyworksTaskPanel()
        {
            InitializeComponent();

            // Flat buttons with a fixed 0x1 item size leave no visible tab headers, so pages
            // change only through SelectTab with a page name.
            tabControlMain.Appearance = TabAppearance.FlatButtons;
            tabControlMain.ItemSize = new Size(0,1);
            tabControlMain.SizeMode = TabSizeMode.Fixed;
            tabControlMain.SelectTab("tabConnect");

            mainLoading.Active = false;


            TaskManager = new TaskManager();
            // Model has no initializer, so it is always null here and a fresh model is created,
            // starting disconnected.
            Model = Model ?? new PolyworksTaskPanelModel();
            Model.IsConnected = false;


            // These delays govern hover display; PolyToolTip.Show passes an explicit duration,
            // 3000 ms by default, which controls messages shown from code.
            Tooltip1 = new System.Windows.Forms.ToolTip();
            Tooltip1.ShowAlways = true;
            Tooltip1.Active = true;
            Tooltip1.UseFading = true;
            Tooltip1.AutoPopDelay = 5000;
            Tooltip1.InitialDelay = 1000;
            Tooltip1.ReshowDelay = 500;

            FontUtility = new FontUtil();
            // Tooltips shown through ToolTip appear next to the connect link.
            ToolTip = new PolyToolTip(Tooltip1, lnkConnect);

            // Update tree view with references
            TreeViewControl.ToolTip = ToolTip;
            // This must run after InitializeComponent, because the designer sets
            // TreeViewControl.TaskManager to its own instance and this line overrides it.
            TreeViewControl.TaskManager = TaskManager;
        }

        /// <summary>
        /// Disconnect from Polyworks, ask the user to connect  
        /// </summary>
        public void StartLoading()
        {
            // This only switches to the disconnected page; it starts no loading work.
            RenderDisconnected();
        }


        /// <summary>
        /// Ask the user to connect to Polyworks
        /// </summary>
        public void RenderDisconnected()
        {
            // Invoke runs the body on the control's UI thread and blocks until it finishes, which
            // requires the control's handle to exist.
            this.Invoke(new Action(() => 
            {
                Model.IsConnected = false;
                ChangeToolbar(false);
                tabControlMain.SelectTab("tabConnect");
            }));
        }

        /// <summary>
        /// Once connected, load the tree view from the source
        /// </summary>
        /// <param name="selectedSrc"></param>
        /// <returns></returns>
        public async Task RenderConnected(string selectedSrc)
        {
            // The tree is loaded before any UI switch, so the tree page is selected only after
            // StartLoading completes.
            await TreeViewControl.StartLoading(selectedSrc);

            this.Invoke(new Action(() =>
            {                
                // With the designer's styles [Auto, Percent 100, Auto, ...], two RemoveAt(1) calls
                // drop indices 1 and 2, and the inserts put Auto at 1 and Percent 100 at 2. The
                // stretching column moves from lnkConnect (column 1) to lnkDisconnect (column 2),
                // and the count stays at 8. Reset reverses this, so each call assumes the other
                // layout is in place.
                tableLayoutPanel4.ColumnStyles.RemoveAt(1);
                tableLayoutPanel4.ColumnStyles.RemoveAt(1);
                tableLayoutPanel4.ColumnStyles.Insert(1, new ColumnStyle());
                tableLayoutPanel4.ColumnStyles.Insert(2, new ColumnStyle(SizeType.Percent, 100));

                TreeViewControl.ActiveSource = selectedSrc;
                tabControlMain.SelectTab("tabTreeView");
                // The spinner is stopped here because RenderShowLoading may have left it running
                // on the loading page.
                HideMainLoading();
                Model.IsConnected = true;
                ChangeToolbar(true);
                // ChangeToolbar(true) enables lnkDisconnect but does not touch its visibility, so
                // it is made visible here.
                lnkDisconnect.Visible = true;
                // This reapplies the size held by FontUtility to all controls, including those
                // just shown.
                ApplyFontSizes(FontUtility.FontSize);
                return;
            }));
            // Runs after Invoke has returned, so the tree page is already selected when the
            // expansion is restored.
            await TreeViewControl.RestoreExpand();

        }

        /// <summary>
        /// Show the loading screen (ie, a loading wheel)
        /// </summary>
        public void RenderShowLoading()
        {            
            // The spinner runs until RenderConnected or Reset sets Active to false.
            this.Invoke(new Action(()=>
            {
                mainLoading.Active = true;
                tabControlMain.SelectTab("tabMainLoading");
            }));
        }

        /// <summary>
        /// Hide the loading screen
        /// </summary>
        public void RenderHideLoading()
        {
            // Only the spinner stops; the loading page stays selected until another Render call or
            // Reset selects a page.
            HideMainLoading();
        }

        /// <summary>
        /// Show a tooltip
        /// </summary>
        /// <param name="msg"></param>
        public void ShowTooltip(string msg)
        {
            this.Invoke(new Action(() =>
            {
                // ToolTip is set in the constructor, so it is non-null after construction. The
                // message uses PolyToolTip's default 3000 ms duration.
                if(ToolTip != null) ToolTip.Show(msg);                
                return;
            }));
        }

        /// <summary>
        /// Refresh the tree view
        /// </summary>
        /// <returns></returns>
        public async Task RefreshTreeView() 
        {
            // The tree is cleared and then reloaded from its ActiveSource as it stands after
            // Reset.
            TreeViewControl.Reset();
            await TreeViewControl.StartAndExpand(TreeViewControl.ActiveSource);
        }

        /// <summary>
        /// Display a warning image on the CMM selectior
        /// </summary>
        public void DrawWarning()
        {
            TreeViewControl.DrawWarning();
        }

        /// <summary>
        /// Hide the warning image
        /// </summary>
        public void HideWarning()
        {
            TreeViewControl.HideWarning();
        }

        /// <summary>
        /// Show a message box
        /// </summary>
        /// <param name="msg"></param>
        public void ShowMessageBox(string msg, string caption)
        {
            // A new message box instance is created for each call.
            PolyMessageBox pmsg = new PolyMessageBox();
            pmsg.Show(msg, caption);
        }

        /// <summary>
        /// Reset the whole TaskPane
        /// </summary>
        public void Reset() 
        {
            this.Invoke(new Action(() =>
            {                
                // Mirror of RenderConnected's column swap: Percent 100 goes back to column 1
                // (lnkConnect) and column 2 (lnkDisconnect) becomes Auto.
                tableLayoutPanel4.ColumnStyles.RemoveAt(1);
                tableLayoutPanel4.ColumnStyles.RemoveAt(1);
                tableLayoutPanel4.ColumnStyles.Insert(1, new ColumnStyle(SizeType.Percent, 100));
                tableLayoutPanel4.ColumnStyles.Insert(2, new ColumnStyle());

                Model.IsConnected = false;
                mainLoading.Active = false;
                ChangeToolbar(false);
                tabControlMain.SelectTab("tabConnect");
                TreeViewControl.Reset();
            }));
        }

        /// <summary>
        /// Apply a given font size to the connect labels
        /// </summary>
        public void ApplyFontSize(int fontSize)
        {
            // Only the two connect-page labels are resized. FontUtility.FontSize then records the
            // size so later calls reuse it.
            FontUtility.ApplyFontSizeLabel(lnkConnect, fontSize);
            FontUtility.ApplyFontSizeLabel(lblConnect, fontSize);
            FontUtility.FontSize = fontSize;
        }

        /// <summary>
        /// Apply a given font size
        /// </summary>
        public void ApplyFontSizes(int fontSize) 
        {
            // The tree receives FontUtility.FontSize as it stands after ApplyFontSize, not the
            // fontSize argument itself.
            FontUtility.ApplyFontSize(this.Controls, fontSize);
            TreeViewControl.ApplyFontActivePieceNode(FontUtility.FontSize);
        }

        /// <summary>
        /// Format the language model to the Polyworks Task Pane
        /// </summary>
        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            lnkConnect.Text = langModel.ConnectLink;
            lnkDisconnect.Text = langModel.DisconnectLink;
            lblConnect.Text = langModel.ConnectToPolyworksMessage;
            TreeViewControl.SetLangModel(langModel);
        }

        /// <summary>
        /// Stops the spinner without changing the selected page.
        /// </summary>
        private void HideMainLoading()
        {
            mainLoading.Active = false;            
        }

        private void IncreaseFont()
        {
            // When connected, FontUtility resizes every control and the tree's active-piece node
            // follows its new FontSize.
            if (Model.IsConnected)
            {
                FontUtility.IncreaseFontSize(this.Controls);
                TreeViewControl.ApplyFontActivePieceNode(FontUtility.FontSize);
            }
            else
            {
                // When disconnected, only the labels change, in steps of 2 while the size is below
                // 13: 9 becomes 11, then 13, and at 13 nothing changes.
                int fontSize = FontUtility.FontSize;
                if (fontSize < 13)
                {
                    fontSize += 2;
                    ApplyLabelPreferences(fontSize);
                }
            }
        }

        private void DecreaseFont()
        {            
            if (Model.IsConnected)
            {
                FontUtility.DecreaseFontSize(this.Controls);
                TreeViewControl.ApplyFontActivePieceNode(FontUtility.FontSize);
            }
            else 
            {
                // The reverse step: 13 becomes 11, then 9, and at 9 nothing changes.
                int fontSize = FontUtility.FontSize;
                if (fontSize > 9)
                {
                    fontSize -= 2;
                    ApplyLabelPreferences(fontSize);
                }
            }
        }

        /// <summary>
        /// Assign a font to labels like title of section
        /// </summary>
        /// <param name="f"></param>
        private void ApplyLabelPreferences(int f) 
        {
            // The size is also stored in SessionManager.Preferences.FontSize, so the
            // disconnected-state choice is kept in the session preferences.
            FontUtility.FontSize = f;
            ApplyFontSize(f);
            SessionManager.Preferences.FontSize = f;
        }







        #region Event handlers
        /// <summary>
        /// pictureBox2 starts with one Click subscription from the designer. Each -= removes one
        /// and each += adds one; the false branch removes before adding, so repeated calls keep
        /// at most one subscription.
        /// </summary>
        private void ChangeToolbar(bool connected) 
        {
            if (connected)
            {
                pictureBox3.Enabled = true; // enable the refresh button
                // In the connected state the logo stops raising OnClickConnect. Removing a handler
                // that is not subscribed has no effect.
                pictureBox2.Click -= PictureBox2_Click;
                pictureBox2.Cursor = Cursors.Default;

                lnkConnect.Enabled = false;
                lnkConnect.Visible = false;

                // Visibility is left as is here; RenderConnected shows the link after this call.
                lnkDisconnect.Enabled = true;                                
            }
            else 
            {
                pictureBox3.Enabled = false; // disable refresh
                pictureBox2.Click -= PictureBox2_Click;
                pictureBox2.Click += PictureBox2_Click;

                lnkConnect.Enabled = true;
                lnkConnect.Visible = true;
                lnkDisconnect.Enabled = false;
                lnkDisconnect.Visible = false;
            }


        }

        private void PbIncreaseFont_Click(object sender, EventArgs e)
        {
            IncreaseFont();
        }

        private void PbDecreaseFont_Click(object sender, EventArgs e)
        {
            DecreaseFont();
        }

        private void PictureBox2_Click(object sender, EventArgs e)
        {
            // Raises OnClickConnect with the picture box as sender, the same event the connect
            // link raises.
            OnClickConnect(sender, e);            
        }

        private void LnkConnect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnClickConnect(sender, e);            
        }

        private void PictureBox3_Click(object sender, EventArgs e)
        {
            // Nothing happens when no handler is subscribed.
            OnClickRefreshTreeView?.Invoke(sender, e);            
        }

        private void LnkDisconnect_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {            
            // Raises OnClickDisconnect with the link as sender.
            OnClickDisconnect(sender, e);
        }
        #endregion



        #region Code generated by Visual Studio
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PolyWorksObmeVo.Util.TaskManager taskManager1 = new PolyWorksObmeVo.Util.TaskManager();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.pbDecreaseFont = new System.Windows.Forms.PictureBox();
            this.pbIncreaseFont = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lnkConnect = new System.Windows.Forms.LinkLabel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lnkDisconnect = new System.Windows.Forms.LinkLabel();
            this.lblToolbarSeparator = new System.Windows.Forms.Label();
            this.tabMainLoading = new System.Windows.Forms.TabPage();
            this.mainLoading = new PolyWorksObmeVo.UI.Controls.LoadingCircle();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabConnect = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblConnect = new System.Windows.Forms.Label();
            this.tabTreeView = new System.Windows.Forms.TabPage();
            this.TreeViewControl = new TreeViewPanelMain();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDecreaseFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIncreaseFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabMainLoading.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabConnect.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabTreeView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(0, 0);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(200, 100);
            this.tabPage5.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel4.ColumnCount = 8;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.pbDecreaseFont, 5, 0);
            this.tableLayoutPanel4.Controls.Add(this.pbIncreaseFont, 4, 0);
            this.tableLayoutPanel4.Controls.Add(this.pictureBox2, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lnkConnect, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.pictureBox3, 7, 0);
            this.tableLayoutPanel4.Controls.Add(this.lnkDisconnect, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblToolbarSeparator, 6, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel4.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(175, 41);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // pbDecreaseFont
            // 
            this.pbDecreaseFont.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbDecreaseFont.BackColor = System.Drawing.Color.Transparent;
            this.pbDecreaseFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbDecreaseFont.Image = global::PolyWorksObmeVo.Properties.Resources.decreasefont32;
            this.pbDecreaseFont.Location = new System.Drawing.Point(106, 8);
            this.pbDecreaseFont.Margin = new System.Windows.Forms.Padding(0);
            this.pbDecreaseFont.Name = "pbDecreaseFont";
            this.pbDecreaseFont.Size = new System.Drawing.Size(24, 24);
            this.pbDecreaseFont.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbDecreaseFont.TabIndex = 5;
            this.pbDecreaseFont.TabStop = false;
            this.pbDecreaseFont.Click += new System.EventHandler(this.PbDecreaseFont_Click);
            // 
            // pbIncreaseFont
            // 
            this.pbIncreaseFont.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbIncreaseFont.BackColor = System.Drawing.Color.Transparent;
            this.pbIncreaseFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbIncreaseFont.Image = global::PolyWorksObmeVo.Properties.Resources.increasefont_C_32x32;
            this.pbIncreaseFont.Location = new System.Drawing.Point(82, 8);
            this.pbIncreaseFont.Margin = new System.Windows.Forms.Padding(0);
            this.pbIncreaseFont.Name = "pbIncreaseFont";
            this.pbIncreaseFont.Size = new System.Drawing.Size(24, 24);
            this.pbIncreaseFont.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbIncreaseFont.TabIndex = 4;
            this.pbIncreaseFont.TabStop = false;
            this.pbIncreaseFont.Click += new System.EventHandler(this.PbIncreaseFont_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox2.Image = global::PolyWorksObmeVo.Properties.Resources.poly;
            this.pictureBox2.Location = new System.Drawing.Point(4, 8);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.PictureBox2_Click);
            // 
            // lnkConnect
            // 
            this.lnkConnect.AutoEllipsis = true;
            this.lnkConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkConnect.Location = new System.Drawing.Point(28, 1);
            this.lnkConnect.Margin = new System.Windows.Forms.Padding(0);
            this.lnkConnect.Name = "lnkConnect";
            this.lnkConnect.Size = new System.Drawing.Size(1, 39);
            this.lnkConnect.TabIndex = 1;
            this.lnkConnect.TabStop = true;
            this.lnkConnect.Text = "Connect to PolyWorks";
            this.lnkConnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkConnect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkConnect_LinkClicked);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Enabled = false;
            this.pictureBox3.Image = global::PolyWorksObmeVo.Properties.Resources.refresh_icon;
            this.pictureBox3.Location = new System.Drawing.Point(140, 4);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Padding = new System.Windows.Forms.Padding(5);
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.PictureBox3_Click);
            // 
            // lnkDisconnect
            // 
            this.lnkDisconnect.AutoEllipsis = true;
            this.lnkDisconnect.BackColor = System.Drawing.Color.Transparent;
            this.lnkDisconnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lnkDisconnect.Enabled = false;
            this.lnkDisconnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lnkDisconnect.Location = new System.Drawing.Point(-74, 1);
            this.lnkDisconnect.Margin = new System.Windows.Forms.Padding(0);
            this.lnkDisconnect.Name = "lnkDisconnect";
            this.lnkDisconnect.Size = new System.Drawing.Size(156, 39);
            this.lnkDisconnect.TabIndex = 3;
            this.lnkDisconnect.TabStop = true;
            this.lnkDisconnect.Text = "Disconnect from PolyWorks";
            this.lnkDisconnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkDisconnect.Visible = false;
            this.lnkDisconnect.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkDisconnect_LinkClicked);
            // 
            // lblToolbarSeparator
            // 
            this.lblToolbarSeparator.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblToolbarSeparator.AutoSize = true;
            this.lblToolbarSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblToolbarSeparator.Location = new System.Drawing.Point(134, 12);
            this.lblToolbarSeparator.Margin = new System.Windows.Forms.Padding(4, 1, 4, 1);
            this.lblToolbarSeparator.Name = "lblToolbarSeparator";
            this.lblToolbarSeparator.Size = new System.Drawing.Size(2, 17);
            this.lblToolbarSeparator.TabIndex = 6;
            // 
            // tabMainLoading
            // 
            this.tabMainLoading.BackColor = System.Drawing.Color.White;
            this.tabMainLoading.Controls.Add(this.mainLoading);
            this.tabMainLoading.Location = new System.Drawing.Point(4, 24);
            this.tabMainLoading.Margin = new System.Windows.Forms.Padding(0);
            this.tabMainLoading.Name = "tabMainLoading";
            this.tabMainLoading.Size = new System.Drawing.Size(167, 299);
            this.tabMainLoading.TabIndex = 2;
            this.tabMainLoading.Text = "tabMainLoading";
            // 
            // mainLoading
            // 
            this.mainLoading.Active = false;
            this.mainLoading.Color = System.Drawing.Color.DarkGray;
            this.mainLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainLoading.InnerCircleRadius = 5;
            this.mainLoading.Location = new System.Drawing.Point(0, 0);
            this.mainLoading.Margin = new System.Windows.Forms.Padding(2);
            this.mainLoading.Name = "mainLoading";
            this.mainLoading.NumberSpoke = 12;
            this.mainLoading.OuterCircleRadius = 11;
            this.mainLoading.RotationSpeed = 100;
            this.mainLoading.Size = new System.Drawing.Size(167, 299);
            this.mainLoading.SpokeThickness = 2;
            this.mainLoading.StylePreset = PolyWorksObmeVo.UI.Controls.LoadingCircle.StylePresets.MacOSX;
            this.mainLoading.TabIndex = 0;
            this.mainLoading.Text = "mainLoading";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMain.Controls.Add(this.tabConnect);
            this.tabControlMain.Controls.Add(this.tabTreeView);
            this.tabControlMain.Controls.Add(this.tabMainLoading);
            this.tabControlMain.Location = new System.Drawing.Point(0, 43);
            this.tabControlMain.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.Padding = new System.Drawing.Point(0, 0);
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(175, 327);
            this.tabControlMain.TabIndex = 1;
            // 
            // tabConnect
            // 
            this.tabConnect.BackColor = System.Drawing.Color.White;
            this.tabConnect.Controls.Add(this.tableLayoutPanel2);
            this.tabConnect.Location = new System.Drawing.Point(4, 24);
            this.tabConnect.Margin = new System.Windows.Forms.Padding(0);
            this.tabConnect.Name = "tabConnect";
            this.tabConnect.Size = new System.Drawing.Size(167, 299);
            this.tabConnect.TabIndex = 0;
            this.tabConnect.Text = "tabConnect";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.tableLayoutPanel2.Controls.Add(this.lblConnect, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 338F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(167, 299);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // lblConnect
            // 
            this.lblConnect.AutoEllipsis = true;
            this.lblConnect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnect.Location = new System.Drawing.Point(18, 18);
            this.lblConnect.Margin = new System.Windows.Forms.Padding(18);
            this.lblConnect.Name = "lblConnect";
            this.lblConnect.Size = new System.Drawing.Size(131, 302);
            this.lblConnect.TabIndex = 0;
            this.lblConnect.Text = "You must be connected to PolyWorks|Inspector or PolyWorks|Reviewer in order to us" +
    "e the PolyWorks reporting tools.";
            // 
            // tabTreeView
            // 
            this.tabTreeView.BackColor = System.Drawing.Color.White;
            this.tabTreeView.Controls.Add(this.TreeViewControl);
            this.tabTreeView.Location = new System.Drawing.Point(4, 24);
            this.tabTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.tabTreeView.Name = "tabTreeView";
            this.tabTreeView.Size = new System.Drawing.Size(167, 299);
            this.tabTreeView.TabIndex = 1;
            this.tabTreeView.Text = "tabTreeView";
            // 
            // TreeViewControl
            // 
            this.TreeViewControl.ActiveSource = null;
            this.TreeViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewControl.Location = new System.Drawing.Point(0, 0);
            this.TreeViewControl.Margin = new System.Windows.Forms.Padding(1);
            this.TreeViewControl.Name = "TreeViewControl";
            this.TreeViewControl.Size = new System.Drawing.Size(167, 299);
            this.TreeViewControl.TabIndex = 0;
            this.TreeViewControl.TaskManager = taskManager1;
            // 
            // PolyworksTaskPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.tabControlMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PolyworksTaskPanel";
            this.Size = new System.Drawing.Size(175, 370);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDecreaseFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIncreaseFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabMainLoading.ResumeLayout(false);
            this.tabControlMain.ResumeLayout(false);
            this.tabConnect.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tabTreeView.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.PictureBox pbDecreaseFont;
        private System.Windows.Forms.PictureBox pbIncreaseFont;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.LinkLabel lnkConnect;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.LinkLabel lnkDisconnect;
        private System.Windows.Forms.Label lblToolbarSeparator;
        private System.Windows.Forms.TabPage tabMainLoading;
        /// <summary>
        /// Spinner on the loading page; its Active flag is the only thing the panel toggles.
        /// </summary>
        private PolyWorksObmeVo.UI.Controls.LoadingCircle mainLoading;
        /// <summary>
        /// Pages are selected by their Name values "tabConnect", "tabTreeView" and
        /// "tabMainLoading", so renaming a page breaks the SelectTab calls.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabConnect;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblConnect;
        private System.Windows.Forms.TabPage tabTreeView;
        /// <summary>
        /// Tree view on the tree page. The constructor gives it the shared tooltip and TaskManager,
        /// and the Render methods drive its loading.
        /// </summary>
        private TreeViewPanelMain TreeViewControl;

        #endregion
    }
}
