/*
 * Holds every localized text shown by the task pane, plus nested models for the connect and
 * disconnect windows. The constructor copies each value from the language resources into plain
 * properties. Because they are copied, a model built earlier keeps the texts it had at that time.
 * Several properties share one resource entry, so they always show the same text. One text is
 * formatted with a fixed argument instead of being copied as is.
 */
using PolyWorksObmeVo.Resources.Language;
using System;


namespace PolyWorksObmeVo.Controller.TaskPane
{
    /// <summary>
    /// Has no behaviour beyond its constructor; the setters let callers replace any text after
    /// construction.
    /// </summary>
    public class PolyworksTaskPanelLangModel
    {

        /// <summary>
        /// Takes RL0017, the same entry as ConnectWindowLangModel.WindowTitleText, so the link and
        /// the connect window title match.
        /// </summary>
        public string ConnectLink { get; set; }
        public string DisconnectLink { get; set; }
        public string InsertButton { get; set; }

        //Warning window
        public string WarningTitleWindow { get; set; }

        //Message window
        public string MessageTitleWindow { get; set; }

        //SearchBox
        public string SearchBox { get; set; }

        //ControlView Tab
        public string ControlViewTab_Controls { get; set; }
        /// <summary>
        /// Label for the snapshot tab of a control view; ControlViewHasNoSnapshotMessage is the
        /// text for the case where no snapshot exists.
        /// </summary>
        public string ControlViewTab_Snapshot { get; set; }
        public string ControlViewHasNoSnapshotMessage { get; set; }

        //Object Tab
        public string ObjectTab_Controls { get; set; }
        /// <summary>
        /// ObjectTab_Controls shares RL0028 with ControlViewTab_Controls, so both tabs use one
        /// label.
        /// </summary>
        public string ObjectTab_Properties { get; set; }

        public string ObjectProperties { get; set; }
        /// <summary>
        /// ObjectCustomProperties, PieceCustomProperties and ProjectCustomProperties all take
        /// RL0024.
        /// </summary>
        public string ObjectCustomProperties { get; set; }

        public string PieceProperties { get; set; }
        public string PieceCustomProperties { get; set; }
        /// <summary>
        /// Unlike the two piece texts above, this one has its own entry, RL0152.
        /// </summary>
        public string PieceTemplateProperties { get; set; }

        //Report Tab
        public string ProjectProperties { get; set; }
        public string ProjectCustomProperties { get; set; }

        public string TransposeCheckBox { get; set; }

        /// <summary>
        /// SortOption labels the choice; the next three label its options: ascending, descending
        /// and no sorting.
        /// </summary>
        public string SortOption { get; set; }
        public string AscendingOption { get; set; }
        public string DescendingOption { get; set; }
        public string NoSortingOption { get; set; }

        /// <summary>
        /// Labels for the top-level tree nodes, each from its own entry, RL0158 to RL0162.
        /// </summary>
        public string TreeViewNode_ControlViews { get; set; }
        public string TreeViewNode_AllControls { get; set; }
        public string TreeViewNode_Objects { get; set; }
        public string TreeViewNode_ReportItems { get; set; }
        public string TreeViewNode_PieceTemplate { get; set; }

        //CV Nodes
        public string TreeViewNode_Features { get; set; }
        /// <summary>
        /// Labels for the node kinds under a control view, taken in order from RL0163 to RL0170.
        /// </summary>
        public string TreeViewNode_CrossSections { get; set; }
        public string TreeViewNode_ComparisonPoints { get; set; }
        public string TreeViewNode_Calipers { get; set; }
        public string TreeViewNode_Airfoils { get; set; }
        public string TreeViewNode_FlushGap { get; set; }
        public string TreeViewNode_Profile { get; set; }
        public string TreeViewNode_CustomMeasurements { get; set; }

        //MessageBoxes
        public string ConnectToPolyworksMessage { get; set; }
        public string ToProceedOpenPolyworksMessage { get; set; }
        /// <summary>
        /// One empty-tree message for each tree kind: piece, control view and objects.
        /// </summary>
        public string NoControlsTreeView_Piece { get; set; }
        public string NoControlsTreeView_CV { get; set; }
        public string NoControlsTreeView_Objs { get; set; }
        public string SelectItemTreeViewMessage { get; set; }
        public string LoadingTreeViewMessage { get; set; }
        public string ErrorTreeViewMessage { get; set; }
        public string InspectorEditModeMessage { get; set; }
        public string PermissionExceptionMessage { get; set; }
        public string ExcelFileFormatMessage { get; set; }
        public string NoSupportChartSheetsMessage { get; set; }

        //Snapshot
        public string WarningOutOfRange { get; set; }

        /// <summary>
        /// Created in the constructor, so each instance gets its own nested model.
        /// </summary>
        public DisconnectWindowLangModel DisconnectWindowLangModel { get; set; }
        public ConnectWindowLangModel ConnectWindowLangModel { get; set; }

        /// <summary>
        /// Takes no arguments; every property, including both nested models, is set here.
        /// </summary>
        public PolyworksTaskPanelLangModel()
        {
            ConnectLink = language.RL0017;
            DisconnectLink = language.RL0022;

            ConnectToPolyworksMessage = language.RL0020;
            InsertButton = language.RL0030;
            // Inserts "2022" at the {0} placeholder of RL0136; if the resource has no placeholder,
            // the argument is simply left out of the result.
            ToProceedOpenPolyworksMessage = String.Format(language.RL0136, "2022");
            NoControlsTreeView_Piece = language.RL0031;
            NoControlsTreeView_CV = language.RL0102;
            NoControlsTreeView_Objs = language.RL0130;
            SelectItemTreeViewMessage = language.RL0021;
            LoadingTreeViewMessage = language.RL0156;
            ErrorTreeViewMessage = language.RL0032;
            InspectorEditModeMessage = language.RL0089;
            WarningTitleWindow = language.RL0037;
            // Same entry, RL0153, as the dialog title used in MigrationErrorHandler.
            MessageTitleWindow = language.RL0153;
            PermissionExceptionMessage = language.RL0090;
            ExcelFileFormatMessage = language.RL0042;
            NoSupportChartSheetsMessage = language.RL0154;

            //CV
            ControlViewTab_Controls = language.RL0028;
            ControlViewTab_Snapshot = language.RL0029;
            ControlViewHasNoSnapshotMessage = language.RL0036;

            //Object
            ObjectTab_Controls = language.RL0028;
            ObjectTab_Properties = language.RL0023;

            ObjectProperties = language.RL0027;
            ObjectCustomProperties = language.RL0024;

            //Report
            SearchBox = language.RL0045;

            //Piece
            PieceProperties = language.RL0026;
            PieceCustomProperties = language.RL0024;
            PieceTemplateProperties = language.RL0152;

            //Project
            ProjectCustomProperties = language.RL0024;
            ProjectProperties = language.RL0025;

            TransposeCheckBox = language.RL0103;

            SortOption = language.RL0047;
            AscendingOption = language.RL0048;
            DescendingOption = language.RL0049;
            NoSortingOption = language.RL0050;

            TreeViewNode_ControlViews = language.RL0158;
            TreeViewNode_AllControls = language.RL0159;
            TreeViewNode_Objects = language.RL0160;
            TreeViewNode_ReportItems = language.RL0161;
            TreeViewNode_PieceTemplate = language.RL0162;
            TreeViewNode_Features = language.RL0163;
            TreeViewNode_CrossSections = language.RL0164;
            TreeViewNode_ComparisonPoints = language.RL0165;
            TreeViewNode_Calipers = language.RL0166;
            TreeViewNode_Airfoils = language.RL0167;
            TreeViewNode_FlushGap = language.RL0168;
            TreeViewNode_Profile = language.RL0169;
            TreeViewNode_CustomMeasurements = language.RL0170;

            // Texts for the disconnect confirmation window with Yes and No buttons, RL0038 to
            // RL0041 in order.
            this.DisconnectWindowLangModel = new DisconnectWindowLangModel
            {
                WindowTitleText = language.RL0038,
                WindowBodyText = language.RL0039,
                ButtonYes = language.RL0040,
                ButtonNo = language.RL0041
            };

            // Reuses RL0017 for the title; the cancel and connect buttons come from RL0011 and
            // RL0117.
            this.ConnectWindowLangModel = new ConnectWindowLangModel
            {
                WindowTitleText = language.RL0017,
                SelectProjectToConnect = language.RL0019,
                ButtonCancel = language.RL0011,
                ButtonConnect = language.RL0117
            };

            // Assigned last, but it does not depend on the values set earlier.
            WarningOutOfRange = language.RL0228;
        }
    }

    /// <summary>
    /// Plain property bag filled only by the PolyworksTaskPanelLangModel constructor in the shown
    /// code.
    /// </summary>
    public class DisconnectWindowLangModel
    {
        public string WindowTitleText { get; set; }
        public string WindowBodyText { get; set; }
        public string ButtonYes { get; set; }
        public string ButtonNo { get; set; }
    }

    /// <summary>
    /// Title, prompt and the two button texts for the connect window.
    /// </summary>
    public class ConnectWindowLangModel
    {
        public string WindowTitleText { get; set; }
        public string SelectProjectToConnect { get; set; }
        public string ButtonCancel { get; set; }
        public string ButtonConnect { get; set; }
    }




}
