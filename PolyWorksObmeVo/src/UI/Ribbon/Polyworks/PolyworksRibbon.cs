using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ExcelDna.Integration.CustomUI;
using ExcelDna.Integration;
using PolyWorksObmeVo.Controller.Ribbon;
using PolyWorksObmeVo.UI.TaskPane;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.IO;
using PolyWorksObmeVo.Util;
using Excel = Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Properties;
using PolyWorksObmeVo.Ribbon.Polyworks;
using PolyWorksObmeVo.UI.Forms;
using System.Threading.Tasks;
using PolyWorksObmeVo.Controller.Forms;
using System.Drawing;
using PolyWorksObmeVo.Logic.UI.Ribbon;

namespace PolyWorksObmeVo.UI.Ribbon.Polyworks
{
    // Inside the namespace, so that it is found before the namespace PolyWorksObmeVo.Resources.
    using Resources = PolyWorksObmeVo.Properties.Resources;

    /// <summary>
    /// Ribbon to suport inspector functions.
    /// </summary>
    [ComVisible(true)]
    public partial class PolyworksRibbon : ExcelRibbon, IPolyworksRibbon
    {
        private IRibbonUI _ribbon;
        private static PolyworksRibbon _MyRibbon;
        private PolyworksTaskPanelManager _panel;

        // Controllers
        private RibbonUpdateController UpdateController { get; set; }
        private RibbonUndoController UndoController { get; set; }
        private RibbonHelpController HelpController { get; set; }
        private RibbonMultiPieceController MultiPieceController { get; set; }
        private RibbonTaskPanelController TaskPanelController { get; set; }
        private RibbonOptionsController OptionsController { get; set; }
        private bool DisableOpenForms { get; set; }
        private ExcelSaveUtil ExcelUtil { get; set; }
        private IFileService FileService { get; set; }
        private IPolyMessageBox MessageBox { get; set; }
        private PolyWorksObmeVo.Ribbon.ReplacePiece.ReplacePieceRibbon ReplacePieceRibbon { get; set; }

        /// <summary>
        ///     Gets repository of the current Ribbon in the workbook.
        /// </summary>
        public RibbonWorkbook State
        {
            // When no workbook is active, a fresh RibbonWorkbook is returned each time. Flags set
            // on it, such as the undo or replace flags, are then not kept.
            get 
            {
                // Ribbon button state lives per workbook, so switching workbooks changes what the
                // enabled callbacks return.
                if (ObmeVoApp.App.ActiveWorkbook != null)
                {
                    return ObmeVoApp.App.ActiveWorkbook.RibbonState;
                }
                else
                {
                    return new RibbonWorkbook();
                }
            }
        }

        public PolyworksRibbon()
        {
            ControllersFactory controllerFactory = new ControllersFactory();
            UI.Forms.ViewFactory viewFactory = new UI.Forms.ViewFactory();
            UI.Forms.PolyMessageBox polyWorksMessageBox = new UI.Forms.PolyMessageBox();
            UpdateController = new RibbonUpdateController(controllerFactory, polyWorksMessageBox);
            UndoController = new RibbonUndoController();
            HelpController = new RibbonHelpController();
            MultiPieceController = new RibbonMultiPieceController(controllerFactory, polyWorksMessageBox);
            TaskPanelController = new RibbonTaskPanelController();
            OptionsController = new RibbonOptionsController();
            ReplacePieceRibbon = new PolyWorksObmeVo.Ribbon.ReplacePiece.ReplacePieceRibbon();
            // The static reference is overwritten by each construction, so Instance() returns the
            // most recently created ribbon.
            _MyRibbon = this;
            ExcelUtil = new ExcelSaveUtil(viewFactory);
            FileService = new FileService();
            MessageBox = new PolyMessageBox();
        }

        /// <summary>
        /// Creates the custom user interface for the ribbon
        /// </summary>
        /// <param name="RibbonID"></param>
        /// <returns></returns>
        public override string GetCustomUI(string RibbonID)
        {
            // The ribbon layout XML comes from resources. The callback names in it must match the
            // public methods of this class.
            return Resources.PolyworksRibbon;
        }

        /// <summary>
        /// The ribbon's onLoad callback: keeps the ribbon so that controls can be refreshed, and
        /// refreshes them when a workbook is activated or about to close.
        /// </summary>
        /// <param name="ribbon"></param>
        public void OnLoadRibbon(IRibbonUI ribbon)
        {
            _ribbon = ribbon;
            ObmeVoApp.Imp.OnWorkbookActivate += OnActivateWorkbook;
            ObmeVoApp.Imp.OnWorkbookBeforeClose += OnWorkbookBeforeClose;
        }

        public Bitmap GetImage(IRibbonControl control)
        {
            float dpi;

            // Graphics.FromHwnd(IntPtr.Zero) gives a screen-wide context, so the DPI read here is
            // the system DPI rather than the DPI of the Excel window.
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                float currentDPIx = graphics.DpiX;
                float currentDPIy = graphics.DpiY;
                // The larger of the two axes is used, so a screen with unequal X and Y DPI gets
                // the bigger icon set.
                dpi = currentDPIx >= currentDPIy ? currentDPIx : currentDPIy;
            }

            // The tag attribute in the ribbon XML selects the icon size ("normal" or "large"). Any
            // other tag returns null, and the control is then drawn without an image.
            switch (control.Tag)
            {
                case "normal":
                    return GetSmallIconBitmap(control.Id, dpi);
                case "large":
                    return GetLargeIconBitmap(control.Id, dpi);
                default:
                    return null;
            }

        }

        /// <summary>
        /// Get the corresponding icon for the given buttonId
        /// </summary>
        /// <param name="buttonId"></param>
        /// <returns></returns>
        private Bitmap GetSmallIconBitmap(string buttonId, float dpi)
        {
            // Ids here must match the control ids in the ribbon XML and in the dynamic menu XML.
            // Ids not listed fall to the default and get no image, which includes the Help menu
            // items.
            switch (buttonId)
            {


                // Set the images 16x16 / 20x20 / 24x24 / 32x32
                case "ShowButton":
                    // A new Bitmap is built from the resource on every callback, so each call
                    // hands back a separate object.
                    if (dpi <= 96) return new Bitmap(Resources.showreportitems_1_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.showreportitems_1_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.showreportitems_1_24x24);
                    else return new Bitmap(Resources.showreportitems_1_32x32);
                case "UpdateDynamicMenu":
                    if (dpi <= 96) return new Bitmap(Resources.update_4_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.update_4_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.update_4_24x24);
                    else return new Bitmap(Resources.update_4_32x32);
                case "BtnOptions":
                    if (dpi <= 96) return new Bitmap(Resources.Options16);
                    else if (dpi <= 120) return new Bitmap(Resources.Options20);
                    else if (dpi <= 144) return new Bitmap(Resources.Options24);
                    else return new Bitmap(Resources.Options32);
                case "HelpDynamicMenu":
                    if (dpi <= 96) return new Bitmap(Resources.Help_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.Help_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.Help_24x24);
                    else return new Bitmap(Resources.Help32x32);

                case "MultiPiecesReportDynamicMenu":
                    if (dpi <= 96) return new Bitmap(Resources.NewPiece_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.NewPiece_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.NewPiece_24x24);
                    else return new Bitmap(Resources.NewPiece_32x32);

                case "updateWorkbook":
                    if (dpi <= 96) return new Bitmap(Resources.addworkbook_3_16);
                    else if (dpi <= 120) return new Bitmap(Resources.addworkbook_3_20);
                    else if (dpi <= 144) return new Bitmap(Resources.addworkbook_3_24);
                    else return new Bitmap(Resources.addworkbook_3_32);
                case "updateSheet":
                    if (dpi <= 96) return new Bitmap(Resources.addsheet_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.addsheet_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.addsheet_24x24);
                    else return new Bitmap(Resources.addsheet_32x32);
                case "updateCells":
                    if (dpi <= 96) return new Bitmap(Resources.addcells_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.addcells_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.addcells_24x24);
                    else return new Bitmap(Resources.addcells_32x32);
                case "updateSnapshot":
                    if (dpi <= 96) return new Bitmap(Resources.report_snapshot_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.report_snapshot_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.report_snapshot_24x24);
                    else return new Bitmap(Resources.report_snapshot_32x32);

                


                // The multi-piece menu items reuse the same icons as the matching update items:
                // workbook, sheet and cells.
                case "multiWorkbook":
                    if (dpi <= 96) return new Bitmap(Resources.addworkbook_3_16);
                    else if (dpi <= 120) return new Bitmap(Resources.addworkbook_3_20);
                    else if (dpi <= 144) return new Bitmap(Resources.addworkbook_3_24);
                    else return new Bitmap(Resources.addworkbook_3_32);
                case "multiSheet":
                    if (dpi <= 96) return new Bitmap(Resources.addsheet_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.addsheet_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.addsheet_24x24);
                    else return new Bitmap(Resources.addsheet_32x32);
                case "multiCustom":
                    if (dpi <= 96) return new Bitmap(Resources.addcells_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.addcells_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.addcells_24x24);
                    else return new Bitmap(Resources.addcells_32x32);

                case "UndoBtn":
                    if (dpi <= 96) return new Bitmap(Resources.undo16);
                    else if (dpi <= 120) return new Bitmap(Resources.undo20);
                    else if (dpi <= 144) return new Bitmap(Resources.undo24);
                    else return new Bitmap(Resources.undo32);
                case "ReplacePieceBtn":
                    if (dpi <= 96) return new Bitmap(Resources.ReplacePiece_16x16);
                    else if (dpi <= 120) return new Bitmap(Resources.ReplacePiece_20x20);
                    else if (dpi <= 144) return new Bitmap(Resources.ReplacePiece_24x24);
                    else return new Bitmap(Resources.ReplacePiece_32x32);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Get the corresponding icon for the given buttonId
        /// </summary>
        /// <param name="buttonId"></param>
        /// <returns></returns>
        private Bitmap GetLargeIconBitmap(string buttonId, float dpi)
        {
            switch (buttonId)
            {
                // Set the images 32x32 / 40x40 / 48x48 / 64x64

                case "ShowButton":
                    if (dpi <= 96) return new Bitmap(Resources.showreportitems_1_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.showreportitems_1_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.showreportitems_1_48x48);
                    else return new Bitmap(Resources.showreportitems_1_64x64);
                case "UpdateDynamicMenu":
                    if (dpi <= 96) return new Bitmap(Resources.update_4_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.update_4_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.update_4_48x48);
                    else return new Bitmap(Resources.update_4_64x64);
                case "BtnOptions":
                    if (dpi <= 96) return new Bitmap(Resources.Options32);
                    else if (dpi <= 120) return new Bitmap(Resources.Options40);
                    else if (dpi <= 144) return new Bitmap(Resources.Options48);
                    else return new Bitmap(Resources.Options64);
                case "HelpDynamicMenu":
                    // At 96 DPI the large Help icon is the same 32x32 resource used for the small
                    // icon above 144 DPI.
                    if (dpi <= 96) return new Bitmap(Resources.Help32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.Help_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.Help_48x48);
                    else return new Bitmap(Resources.Help_64x64);

                case "MultiPiecesReportDynamicMenu":
                    if (dpi <= 96) return new Bitmap(Resources.NewPiece_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.NewPiece_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.NewPiece_48x48);
                    else return new Bitmap(Resources.NewPiece_64x64);

                case "updateWorkbook":
                    if (dpi <= 96) return new Bitmap(Resources.addworkbook_3_32);
                    else if (dpi <= 120) return new Bitmap(Resources.addworkbook_3_40);
                    else if (dpi <= 144) return new Bitmap(Resources.addworkbook_3_48);
                    else return new Bitmap(Resources.addworkbook_3_64);
                case "updateSheet":
                    if (dpi <= 96) return new Bitmap(Resources.addsheet_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.addsheet_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.addsheet_48x48);
                    else return new Bitmap(Resources.addsheet_64x64);
                case "updateCells":
                    if (dpi <= 96) return new Bitmap(Resources.addcells_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.addcells_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.addcells_48x48);
                    else return new Bitmap(Resources.addcells_64x64);
                case "updateSnapshot":
                    if (dpi <= 96) return new Bitmap(Resources.report_snapshot_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.report_snapshot_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.report_snapshot_48x48);
                    else return new Bitmap(Resources.report_snapshot_64x64);

                case "multiWorkbook":
                    if (dpi <= 96) return new Bitmap(Resources.addworkbook_3_32);
                    else if (dpi <= 120) return new Bitmap(Resources.addworkbook_3_40);
                    else if (dpi <= 144) return new Bitmap(Resources.addworkbook_3_48);
                    else return new Bitmap(Resources.addworkbook_3_64);
                case "multiSheet":
                    if (dpi <= 96) return new Bitmap(Resources.addsheet_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.addsheet_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.addsheet_48x48);
                    else return new Bitmap(Resources.addsheet_64x64);
                case "multiCustom":
                    if (dpi <= 96) return new Bitmap(Resources.addcells_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.addcells_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.addcells_48x48);
                    else return new Bitmap(Resources.addcells_64x64);

                case "UndoBtn":
                    if (dpi <= 96) return new Bitmap(Resources.undo32);
                    else if (dpi <= 120) return new Bitmap(Resources.undo40);
                    else if (dpi <= 144) return new Bitmap(Resources.undo48);
                    else return new Bitmap(Resources.undo64);
                case "ReplacePieceBtn":
                    if (dpi <= 96) return new Bitmap(Resources.ReplacePiece_32x32);
                    else if (dpi <= 120) return new Bitmap(Resources.ReplacePiece_40x40);
                    else if (dpi <= 144) return new Bitmap(Resources.ReplacePiece_48x48);
                    else return new Bitmap(Resources.ReplacePiece_64x64);
                default:
                    return null;
            }
        }


        /// <summary>
        /// Check if task panel is visible
        /// </summary>
        /// <returns>boolean</returns>
        public bool IsTaskPanelVisible()
        {
            // The panel is created lazily by GetTaskPanel. Until then it counts as not visible and
            // is not created here.
            return (_panel != null && _panel.Visible);
        }

        public bool IsTaskPanelVisible(IRibbonControl control)
        {
            return IsTaskPanelVisible();
        }

        /// <summary>
        /// Creates the start/hide button title depending on the current state of the task panel     
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetToggleLabel(IRibbonControl control)
        {
            // Reading the label creates the task panel if it does not exist yet.
            if (GetTaskPanel().Visible)
            {
                return TaskPanelController.GetHideLabel();
            }
            else
            {
                return TaskPanelController.GetShowLabel();
            }
        }

        public bool GetStartupStatus(IRibbonControl control)
        {
            try
            {
                // Any failure reaching Excel through COM is swallowed and treated as having no
                // open workbook, which disables the dependent buttons.
                Excel.Application _excelapp = (Excel.Application)ExcelDnaUtil.Application;

                //Disable the start button if no workbook is open.
                if (_excelapp.Workbooks.Count > 0)
                {
                    return true;
                }
            }
            catch(Exception)
            {
                //do nothig
            }

            return false;

        }
     
        /// <summary>
        /// Refreshes the ribbon button when the Workbook is activated
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="book"></param>
        public void OnActivateWorkbook(object obj, IReportWorkbook book)
        {
            // The ribbon reference may be unset or fail to invalidate. Errors are logged so that
            // workbook events never throw back into Excel.
            try { _ribbon.Invalidate(); }
            catch (Exception ex) { Log.LogEntry(ex); }
        }

        /// <summary>
        /// Refreshes the ribbon button when the Workbook is closed
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="book"></param>
        public void OnWorkbookBeforeClose(object obj, IReportWorkbook book)
        {
            try { _ribbon.Invalidate(); }
            catch (Exception ex) { Log.LogEntry(ex); }
        }

        /// <summary>
        /// Function that opens the task pane from the initial startup button
        /// </summary>
        /// <param name="control"></param>
        /// <param name="pressed"></param>
        public void OpenTaskPanel(IRibbonControl control, bool pressed)
        {
            // The pressed argument from the toggle button is ignored. The pane flips based on its
            // own Visible state, and the button is then refreshed to match.
            GetTaskPanel();
            ToggleTaskPane();
            RefreshRibbonButton("ShowButton");
        }

        public bool GetPressedShowButton(IRibbonControl control)
        {
            return GetTaskPanel().Visible;
        }

        public void ToggleTaskPane()
        {
            var taskPanel = GetTaskPanel();

            //Open task pane and start listeners.
            if (taskPanel.Visible)
            {
                taskPanel.Hide();
            }
            else
            {
                taskPanel.Show();

                // Listeners are started only on the first show, or after the controller reports it
                // is disconnected, so repeated toggles do not start them twice.
                if (!taskPanel.PaneController.Connected)
                {
                    taskPanel.PaneController.Start();
                }
            }
        }

        /// <summary>
        /// Refreshes the show button when the task pane is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Panel_Closed(object sender, CustomTaskPane e)
        {
            // Closing the pane from its own close box does not pass through ToggleTaskPane, so the
            // toggle button is refreshed here.
            if (_ribbon != null)
            {
                    RefreshRibbonButton("ShowButton");
            }
        }

        /// <summary>
        ///     Gets the current Task Panel instance or creates returns it if created.
        /// </summary>
        /// <returns>The current Task Panel instance.</returns>
        public PolyworksTaskPanelManager GetTaskPanel()
        {
            if (_panel == null)
            {
                Excel.Application excelapp = (Excel.Application)ExcelDnaUtil.Application;
                // The Closed handler is attached only when the panel is created, so it is
                // subscribed exactly once per panel.
                _panel = new PolyworksTaskPanelManager(excelapp, TaskPanelController.GetTaskPanelTitle(), new ExcelSaveUtil(new UI.Forms.ViewFactory()), new TaskPaneFactory(this));

                _panel.Closed += Panel_Closed;
            }

            return _panel;
        }

        public static PolyworksRibbon Instance()
        {
            return _MyRibbon;
        }

        #region Update DropDown

        /// <summary>
        /// Creates the Update Button label
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetUpdateLabel(IRibbonControl control)
        {
            return UpdateController.GetUpdateLabel();
        }

        /// <summary>
        /// Checks if the Update Button needs to be enabled
        /// </summary>
        /// <param name="control"></param>
        /// <returns>booleam</returns>
        public bool GetEnabledUpdateButton(IRibbonControl control)
        {

            // Update buttons stay disabled while no workbook is open or while a multi-piece or
            // replace-piece form is open.
            if (!IsEnabledAllowed(control))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the values for the headers of each index in the Update dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string OnGetContentUpdate(IRibbonControl control)
        {
            // Button ids in this menu must match the cases in GetSmallIconBitmap to get icons. The
            // onAction and getLabel names must match the public methods below.
            return @"
                            <menu xmlns='http://schemas.microsoft.com/office/2006/01/customui' itemSize='normal'>
                                <button id='updateWorkbook' getLabel='GetUpdateWorkbookLabel' onAction='OnUpdateWorkbookButton' getImage='GetImage' tag='normal' />
                                <button id='updateSheet' getLabel='GetUpdateSheetLabel' onAction='OnUpdateSheetButton' getImage='GetImage' tag='normal' />
                                <button id='updateCells' getLabel='GetUpdateCellsLabel' onAction='OnUpdateCellsButton' getImage='GetImage' tag='normal' />
                                <button id='updateSnapshot' getLabel='GetUpdateSnapshotLabel' onAction='OnUpdateSnapshotButton' getImage='GetImage' tag='normal' />
                            </menu>";
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetUpdateWorkbookLabel(IRibbonControl control)
        {
            return UpdateController.GetUpdateWorkbookLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetUpdateSheetLabel(IRibbonControl control)
        {
            return UpdateController.GetUpdateSheetLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetUpdateCellsLabel(IRibbonControl control)
        {
            return UpdateController.GetUpdateCellsLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetUpdateSnapshotLabel(IRibbonControl control)
        {
            return UpdateController.GetUpdateSnapshotLabel();
        }

        public async void OnUpdateWorkbookButton(IRibbonControl control)
        {
            // The edit-mode check is passed as a delegate, so the controller evaluates it at the
            // moment it needs it rather than when the click arrives.
            await UpdateController.UpdateWorkbookAsync(() => IsInEditmode());
        }

        public async void OnUpdateSheetButton(IRibbonControl control)
        {
            await UpdateController.UpdateCurrentSheetAsync(() => IsInEditmode());
        }

        public async void OnUpdateCellsButton(IRibbonControl control)
        {
            await UpdateController.UpdateSelectedCellsAsync(() => IsInEditmode());
        }

        public async void OnUpdateSnapshotButton(IRibbonControl control)
        {
            await UpdateController.UpdateSelectedSnapshotsAsync(() => IsInEditmode());
        }
        #endregion

        #region MultiPieceDropDown

        /// <summary>
        /// Gets the Multi-Piece Report label According to selected button
        /// </summary>
        /// <param name="control"></param>
        /// <returns>String</returns>
        public string GetLabelMultiPieceReport(IRibbonControl control)
        {
            return MultiPieceController.GetLabelMultiPieceReport();
        }

        public bool GetEnabledMultiPieceReport(IRibbonControl control)
        {
            if (!IsEnabledAllowed(control))
            {
                return false;
            }

            // Both gates in IsEnabledAllowed must pass before the stored per-workbook flag is
            // considered.
            return State.MultiPieceReportButtonEnabled;
        }

        public void EnableMultiPiecesReportButton()
        {
            State.MultiPieceReportButtonEnabled = true;
            RefreshRibbonButton("MultiPiecesReportDynamicMenu");
        }

        public void DisableMultiPiecesReportButton()
        {
            State.MultiPieceReportButtonEnabled = false;
            RefreshRibbonButton("MultiPiecesReportDynamicMenu");
        }

        void Logic_OnClosedMultipiecesReport(object sender, EventArgs e)
        {
            // The handler removes itself, so each open attaches exactly one handler. The button
            // handler adds it again on the next open.
            MultiPieceController.OnClosedMultipiecesReport -= Logic_OnClosedMultipiecesReport;
            DisableOpenForms = false;
            // Clearing DisableOpenForms only takes visual effect after the dependent controls are
            // invalidated.
            RefreshRibbonButtons();
        }

        /// <summary>
        /// Event to handle behavior when the Multipieces Sheet is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Logic_OnClosedMultipiecesSheetsReport(object sender, EventArgs e)
        {
            MultiPieceController.OnClosedMultipiecesSheetsReport -= Logic_OnClosedMultipiecesSheetsReport;
            DisableOpenForms = false;
            RefreshRibbonButtons();
        }

        /// <summary>
        /// Event to handle behavior when the Multipieces Workbook is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Logic_OnClosedMultipiecesWorkbookReport(object sender, EventArgs e)
        {
            MultiPieceController.OnClosedMultipiecesWorkbookReport -= Logic_OnClosedMultipiecesWorkbookReport;
            DisableOpenForms = false;
            RefreshRibbonButtons();
        }

        /// <summary>
        /// Builds the values for the headers of each index in the Multi-Piece dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string OnGetContentMultiPieceReport(IRibbonControl control)
        {
            return @"
                            <menu xmlns='http://schemas.microsoft.com/office/2006/01/customui' itemSize='normal'>
                                <button id='multiWorkbook' getLabel='GetMultiWorkbookLabel' onAction='OnMultiWorkbookButton' getImage='GetImage' tag='normal' />
                                <button id='multiSheet' getLabel='GetMultiSheetLabel' onAction='OnMultiSheetButton' getImage='GetImage' tag='normal' />
                                <button id='multiCustom' getLabel='GetMultiCustomtLabel' onAction='OnMultiCustomButton' getImage='GetImage' tag='normal' />
                            </menu>";
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetMultiWorkbookLabel(IRibbonControl control)
        {
            return MultiPieceController.GetMultiWorkbookLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetMultiSheetLabel(IRibbonControl control)
        {
            return MultiPieceController.GetMultiSheetLabel();
        }

        /// <summary>
        /// Create the dropdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetMultiCustomtLabel(IRibbonControl control)
        {
            return MultiPieceController.GetMultiCustomtLabel();
        }

        /// <summary>
        /// Checks if the Workbook should be saved before opening Multi-Piecers
        /// </summary>
        /// <param name="book"></param>
        /// <param name="util"></param>
        /// <returns>boolean</returns>
        public bool SaveAsFirst(Workbook book, ExcelSaveUtil util)
        {
            return MultiPieceController.SaveAsFirst(book, util);
        }

        /// <summary>
        /// Checks if there are selected options and reports are already added for the workbook,
        /// or if reportitems exist, then launch a report and start inspection.
        /// </summary>
        /// <param name="control"></param>
        /// <exception cref="System.UnauthorizedAccessException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public async void OnMultiWorkbookButton(IRibbonControl control)
        {
            // When the controller reports that the inspector must be saved first, the action stops
            // before any form opens.
            if (MultiPieceController.ShouldSaveInspector())
            {
                return;
            }

            // Saving the active workbook is a precondition. A false result (for example, a
            // cancelled save) aborts without opening the report.
            if (!SaveAsFirst(MultiPieceController.ReportWorkbook.ExcelApp.ActiveWorkbook, ExcelUtil))
            {
                return;
            }


            await MultiPieceController.HandleMultipiecesError(async () =>
            {
                // The close handler is subscribed before opening, so a close raised while the
                // report opens is still received.
                MultiPieceController.OnClosedMultipiecesWorkbookReport += Logic_OnClosedMultipiecesWorkbookReport;
                await MultiPieceController.OpenMultipiecesWorkbookReport();
                // DisableOpenForms is set only after the open completes. If the open throws, the
                // flag stays false and the error handler refreshes the buttons.
                DisableOpenForms = true;
            }, () => IsInEditmode(), () => RefreshRibbonButtons(), "Error OnAddPiecesWorkbookButton event in Ribbon");
        }

        /// <summary>
        /// Checks if there are selected options and reports are already added for the workbook,
        /// or if reportitems exist, then launch a report and start inspection.
        /// </summary>
        /// <param name="control"></param>
        /// <exception cref="System.UnauthorizedAccessException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public async void OnMultiSheetButton(IRibbonControl control)
        {
            if (MultiPieceController.ShouldSaveInspector())
            {
                return;
            }

            await MultiPieceController.HandleMultipiecesError(async () =>
            {
                MultiPieceController.OnClosedMultipiecesSheetsReport += Logic_OnClosedMultipiecesSheetsReport;
                await MultiPieceController.OpenMultipiecesSheetsReport();
                DisableOpenForms = true;
            }, () => IsInEditmode(), () => RefreshRibbonButtons(), "Error OnAddPiecesSheetButton event in Ribbon");
        }

        public async void OnMultiCustomButton(IRibbonControl control)
        {
            if (MultiPieceController.ShouldSaveInspector())
            {
                return;
            }

            await MultiPieceController.HandleMultipiecesError(async () =>
            {
                // A null ActiveCell together with chart sheets in the workbook means a chart sheet
                // is active. Specific cells cannot be picked there, so the action only logs a
                // warning.
                if (MultiPieceController.ActiveReportWorkbook.ExcelApp.ActiveCell == null && MultiPieceController.ActiveReportWorkbook.ExistsChartSheets)
                {
                    Log.LogEntry(PWInspector.Common.Util.LoggingLevelType.WARN, "Add Pieces - Specific cells cannot be opened. ObmeVo does not support chart sheets.");
                    return;
                }
                MultiPieceController.OnClosedMultipiecesReport += Logic_OnClosedMultipiecesReport;
                // Unlike the workbook and sheet variants, this open call is not awaited.
                MultiPieceController.OpenMultipiecesReport();
                DisableOpenForms = true;
                // The empty awaited task lets this lambda satisfy the async delegate expected by
                // HandleMultipiecesError.
                await Task.Run(() => { });
            }, () => IsInEditmode(), () => RefreshRibbonButtons(), "Error OnAddPiecesCellsButton event in Ribbon");
        }

        /// <summary>
        /// Get a reference for the current Work Book
        /// </summary>
        /// <returns></returns>
        private IReportWorkbook GetActiveWorkbook()
        {
            return ObmeVoApp.App.ActiveWorkbook;
        }
         
        #endregion

        #region Options

        /// <summary>
        /// Returns the Options label for the Option Drop Down
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public string GetOptionsLabel(IRibbonControl control)
        {
            return OptionsController.GetOptionsLabel();
        }

        /// <summary>
        /// Opens the options window
        /// </summary>
        /// <param name="control"></param>
        public void OpenOptionsWindow(IRibbonControl control)
        {
            OptionsFormController oForm = new OptionsFormController(new UI.Forms.OptionsForm());
            oForm.LaunchForm();
        }
        #endregion

        #region HelpDropDown


        /// <summary>
        /// Builds the values for the headers of each index in the Help dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string OnGetContentHelp(IRibbonControl control)
        {
            return @"
                            <menu xmlns='http://schemas.microsoft.com/office/2006/01/customui' itemSize='normal'>
                                <button id='helpUsserGuide' getLabel='GetHelpUserGuideLabel' onAction='OnOpenUserGuideButton' getImage='GetImage' tag='normal' />
                                <button id='helpReleaseNotes' getLabel='GetHelpReleaseNotesLabel' onAction='OnOpenReleaseNotesButton' getImage='GetImage' tag='normal' />
                                <button id='helpAbout' getLabel='GetHelpAboutLabel' onAction='OnOpenAboutWindowButton' getImage='GetImage' tag='normal' />
                            </menu>";
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetHelpLabel(IRibbonControl control)
        {
            return HelpController.GetHelpLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetHelpUserGuideLabel(IRibbonControl control)
        {
            return HelpController.GetHelpUserGuideLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetHelpReleaseNotesLabel(IRibbonControl control)
        {
            return HelpController.GetHelpReleaseNotesLabel();
        }

        /// <summary>
        /// Create the drowpdown header for each index in the dropdown menu
        /// </summary>
        /// <param name="control"></param>
        /// <returns>string</returns>
        public string GetHelpAboutLabel(IRibbonControl control)
        {
            return HelpController.GetHelpAboutLabel();
        }

        private void OpenPdf(string file, string lang)
        {
            string year = FileService.GetVersionYear();
            // Example: with file "_ReleaseNotes_" and lang "EN", the name is DocumentationFilePath
            // + "PolyWorksObmeVo" + year + "_ReleaseNotes_EN.pdf".
            string filename = new Config().DocumentationFilePath + "PolyWorksObmeVo" + year + file + lang + ".pdf";
            // If the localized file is missing, the English document is tried instead. Only that
            // second path is opened.
            if (!FileService.Exists(filename))
            {
                lang = "EN";
                filename = new Config().DocumentationFilePath + "PolyWorksObmeVo" + year + file + lang + ".pdf";
            }

            // A failed open shows a generic error message. No exception escapes to the ribbon
            // callback.
            if (!FileService.OpenFile(filename))
            {
                string message = HelpController.GetUnexpectedErrorMsg();
                string title = HelpController.GetMessageTitle();
                MessageBox.Show(message, title);
            }
        }

        public void OnOpenUserGuideButton(IRibbonControl control)
        {
            OpenPdf("_Inspector_UserGuide_", "EN");
        }

        public void OnOpenReleaseNotesButton(IRibbonControl control)
        {
            OpenPdf("_ReleaseNotes_", "EN");
        }

        /// <summary>
        /// Launches the About form and displays information about the plugin.
        /// </summary>
        /// <param name="control">The control.</param>
        public void OnOpenAboutWindowButton(IRibbonControl control)
        {
            UI.Forms.AboutForm form = new UI.Forms.AboutForm();
            // Excel's main window is wrapped as the owner, so the About dialog is modal over
            // Excel.
            NativeWindow win = new NativeWindow();
            win.AssignHandle((IntPtr)ExcelDnaUtil.WindowHandle);
            form.ShowDialog(win);
            // The handle is released so the wrapper stops referring to Excel's window. The window
            // itself is not destroyed.
            win.ReleaseHandle();
        }

        #endregion

        #region UndoButton

        /// <summary>
        /// Get the label for the Undo Button
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public string GetUndoLabel(IRibbonControl control)
        {
            return UndoController.GetUndoLabel();
        }

        /// <summary>
        /// Get the tip for the Undo Button
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public string GetUndoScreentip(IRibbonControl control)
        {
            return UndoController.GetRestoreLastInsertMsg();
        }

        /// <summary>
        /// Function that executes when the undo button is pressed
        /// </summary>
        /// <param name="control"></param>

        public void UndoAction(IRibbonControl control)
        {

            //Check if Excel is in Edit Cell mode, if not continue with the undo
            if (!IsInEditmode())
            {
                // The undo runs only outside cell edit mode, because changing cells while Excel is
                // editing a cell fails.
                GetActiveWorkbook().RLUndoManager.UndoLastInsert();

                // The Undo button stays enabled only while the workbook's undo stack still holds
                // entries. After the last undo it turns off.
                State.UndoButtonEnabled =  GetActiveWorkbook().RLUndoManager.GetStackSize() > 0 ? true : false;

                RefreshRibbonButton("UndoBtn");
            }
            else
            {
                MessageBox.Show(UndoController.GetExcelInEditModeMessage(), UndoController.GetWarningWindowCaption());
            }
        }

        /// <summary>
        /// Change UndoButton status 
        /// </summary>
        /// <param name="type"></param>
        public void SetUndoEventType(string type)
        {
            // The undo state is recomputed from the stack size, whichever event type is passed in.
            State.UndoButtonEnabled = GetActiveWorkbook().RLUndoManager.GetStackSize() > 0 ? true : false;
            RefreshRibbonButton("UndoBtn");
        }

        public bool GetEnabledUndoButton(IRibbonControl control)
        {
            if (!IsEnabledAllowed(control))
            {
                return false;
            }

            return State.UndoButtonEnabled;
        }

        #endregion

        #region Find And Replace

        /// <summary>
        /// Function that executes before openning the Excel original Find and Replace
        /// </summary>
        /// <param name="control"></param>
        /// <param name="cancel"></param>
        public void FindAndReplaceClick(IRibbonControl control, ref bool cancel)
        {
            // This runs before Excel's own Find and Replace. Failures in the warning are logged
            // and do not block the built-in command.
            try
            {
                FindReplaceWarningController findReplaceWarningController = new FindReplaceWarningController(new ConfirmDialogManager(), new RLPreferencesWrapper(), ObmeVoApp.App.ActiveWorkbook);
                findReplaceWarningController.LaunchWarning();
            }
            catch(Exception ex)
            {
                Log.LogEntry(ex);
            }
            finally
            {
                // Cancel is always reset to false, so Excel's Find and Replace dialog always opens
                // after the warning.
                cancel = false;
            }
        }
        #endregion

        #region helper

        /// <summary>
        /// Determines if Excel is in cell edit mode
        /// </summary>
        /// <returns>bool</returns>
        private bool IsInEditmode()
        {
            Excel.Application _excelapp = ObmeVoApp.App.ExcelApp;

            // When Excel is already non-interactive, the toggle is skipped and edit mode is
            // reported as false.
            if (!_excelapp.Interactive) 
            { 
               return false;
            }

            try
            {
                // Interactive is restored to true right away, so on success the user sees no
                // change of state.
                _excelapp.Interactive = false;
                _excelapp.Interactive = true;
                return false;
            }
            catch
            {
                // Any exception from the toggle is treated as edit mode, so callers cancel or warn
                // instead of writing to cells.
                return true;
            }
        }
        #endregion

        #region ReplacePiece

        /// <summary>
        ///     Gets the label for ReplacePiece button.
        /// </summary>
        /// <param name="control"></param>
        /// <returns>Button label.</returns>
        public string ReplacePieceGetLabel(IRibbonControl control)
        {
            return ReplacePieceRibbon.GetLabel(control);
        }

        /// <summary>
        ///     Gets the screen tip for ReplacePiece button.
        /// </summary>
        /// <param name="control"></param>
        /// <returns>Button screen tip.</returns>
        public string ReplacePieceGetScreentip(IRibbonControl control)
        {
            return ReplacePieceRibbon.GetScreenTip(control);
        }

        /// <summary>
        /// Checks if the Replace Piece button is enabled based on the button visible attribute.
        /// This rule is retrieved from the state of the ribbon in worbook persistence layer.
        /// </summary>
        /// <param name="control"></param>
        /// <returns>If the Replace Piece button is enabled; otherwise, false.</returns>
        public bool ReplacePieceGetEnabled(IRibbonControl control)
        {
            if (!IsEnabledAllowed(control))
            {
                return false;
            }

            return State.ReplacePieceButtonEnabled;
        }

        /// <summary>
        ///     Verify if button is enabled.
        /// </summary>
        /// <param name="isEnabled">Boolean flag sent from callback class.</param>
        public void EnableReplacePieceButton(bool isEnabled)
        {
            State.ReplacePieceButtonEnabled = isEnabled;
            RefreshRibbonButton("ReplacePieceBtn");
        }

        void ReplacePieceRibbon_OnCloseReplacePiece(object sender, EventArgs e)
        {
            ReplacePieceRibbon.OnCloseReplacePiece -= ReplacePieceRibbon_OnCloseReplacePiece;
            DisableOpenForms = false;
            RefreshRibbonButtons();
        }

        /// <summary>
        ///     Gets the image for ReplacePiece button.
        /// </summary>
        /// <param name="control"></param>
        /// <returns>An image.</returns>

        public Bitmap ReplacePieceGetImage(IRibbonControl control)
        {
            return GetImage(control);
        }

        /// <summary>
        ///     Executes the Replace Piece button logic and behaviors.
        /// </summary>
        /// <param name="control"></param>
        public void ReplacePieceAction(IRibbonControl control)
        {
            // The close handler is attached before the action runs, so the close event clears
            // DisableOpenForms even if it fires during DoAction.
            ReplacePieceRibbon.OnCloseReplacePiece += ReplacePieceRibbon_OnCloseReplacePiece;
            // Controls are disabled before the replace form opens, so no other inspector action
            // can start while it is shown.
            DisableOpenForms = true;
            RefreshRibbonButtons();
            ReplacePieceRibbon.DoAction(control);
        }

        #endregion

        /// <summary>
        /// Check if the logic should run or not.
        /// If Excel first start is allowed, workbook count is more than 0, all buttons are enabled and nothing is open all logic will run;
        /// Used mostly in UI Action methdos and Logic validations.
        /// </summary>
        /// <param name="control"></param> IRibbonControl
        /// <returns></returns>
        private bool IsEnabledAllowed(IRibbonControl control)
        {
            // The workbook check comes first. When no workbook is open, the open-form flag is
            // never consulted.
            if (!GetStartupStatus(control))
            {
                return false;
            }

            if (DisableOpenForms)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// These four controls are the ones whose enabled state depends on DisableOpenForms, so
        /// they are refreshed together whenever the flag changes.
        /// </summary>
        private void RefreshRibbonButtons()
        {
            RefreshRibbonButton("ReplacePieceBtn");
            RefreshRibbonButton("UndoBtn");
            RefreshRibbonButton("MultiPiecesReportDynamicMenu");
            RefreshRibbonButton("UpdateDynamicMenu");
        }

        private void RefreshRibbonButton(string buttonName)
        {
            try
            {
                // Invalidation only makes Office call the get callbacks again. Errors, such as an
                // unset ribbon reference, are logged and not rethrown.
                _ribbon.InvalidateControl(buttonName);

            }
            catch (Exception ex)
            {
                Log.LogEntry(ex);
            }
        }
    }
}
