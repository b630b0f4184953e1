/*
 * Shows the properties of a selected piece or hole in a two-tab task pane: a Controls tab backed
 * by a dimensions grid and a Properties tab with two collapsible grids, one for ordinary object
 * properties and one for custom properties. LoadDisplayAsync stores the context, asks the
 * dimensions control and ObjectPropertiesLogic to load data for the node id, and then runs
 * UpdateUI, which marshals to the UI thread and rebuilds both tables. The JsonInfoCollector built
 * during that refresh is kept and later used to turn the selected grid row back into a property
 * path and value for a UDF string. A UDF is either inserted through the logic object (on
 * double-click or an insert event) or copied with Ctrl+C. A placeholder-text search box filters
 * both tables at once, and it only listens to typing while it has focus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using LanroVel.Inspector;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI;
using PolyWorksObmeVo.Logic.UI.Controls;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.UI.Controls;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    public class ObjectProperties : UserControl, IViewTreeDisplay
    {
        #region Properties

        /// <summary>
        /// Backing table for the object properties grid; its two string columns (name, value) are
        /// added in the constructor and its rows are rebuilt on every refresh.
        /// </summary>
        private DataTable ObjProperties { get; set; } = new DataTable();

        /// <summary>
        /// Backing table for the custom properties grid, with the same two column names so one
        /// filter expression fits both tables.
        /// </summary>
        private DataTable ObjCustomProperties { get; set; } = new DataTable();

        private UDFBuilder UDFBuilder { get; set; }

        private ObjectPropertiesLogic Logic { get; set; }

        /// <summary>
        /// JSON names kept out of the object properties grid; matching ignores case. "Custom
        /// Properties" is also here, but its entries are sent to the custom properties grid
        /// instead.
        /// </summary>
        private readonly List<string> PropertiesExceptions = new List<string>
        {
            "Links",
            "schemaType",
            "Id",
            "ClassTypeHierarchy",
            "Custom Properties",
            "SchemaTypeHierarchy"
        };

        private TaskManager TaskManager { get; set; }

        /// <summary>
        /// Rebuilt on each refresh and read later when building a UDF, so the displayed rows and
        /// this collector always come from the same load.
        /// </summary>
        private JsonInfoCollector JsonInfo { get; set; }

        /// <summary>
        /// Context from the most recent LoadDisplayAsync; its workspace, project, piece and feature
        /// names form the first four segments of every UDF path.
        /// </summary>
        private Context Context { get; set; }

        /// <summary>
        /// Must be set through SetLangModel before a refresh or any search box focus change,
        /// because those read SearchBox from it.
        /// </summary>
        private PolyworksTaskPanelLangModel LangModel { get; set; }

        #endregion

        #region Constructors

        public ObjectProperties()
        {
            // The two-column schemas are added after InitializeComponent, and ctrlDimensions.Logic
            // is then replaced, so the logic object assigned in the designer code does not stay in
            // use.
            Dock = DockStyle.Fill;
            UDFBuilder = new UDFBuilder();
            Logic = new ObjectPropertiesLogic();
            TaskManager = new TaskManager();

            InitializeComponent();

            ObjProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjProperties.Columns.Add("ObjectValue", typeof(string));
            dataGridObjectProperties.KeyDown += DataGridPropertiesTable_KeyDown;
            dgObjectCustomProperties.KeyDown += DataGridPropertiesTable_KeyDown;

            // Typing only filters while the box has focus: GotFocus subscribes TextChanged and
            // LostFocus unsubscribes it, so setting the placeholder text in code does not start a
            // filter.
            tbPropsFilter.GotFocus += TbPropsFilter_GotFocus;
            tbPropsFilter.LostFocus += TbPropsFilter_LostFocus;

            ctrlDimensions.Logic = new DimensionsGridObjLogic();

            ObjCustomProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjCustomProperties.Columns.Add("ObjectValue", typeof(string));
        }

        #endregion
        #region Interface Implementation

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            LangModel = langModel;
            tabDimensions.Text = LangModel.ObjectTab_Controls;
            tabProperties.Text = LangModel.ObjectTab_Properties;
            lblObjectProps.Text = LangModel.ObjectProperties;
            lblObjectCustomProps.Text = LangModel.ObjectCustomProperties;
            ctrlDimensions.SetLangModel(langModel);
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        /// <summary>
        /// ObjectName is set first, then the dimensions model and the properties model are awaited
        /// one after the other; UpdateUI is passed to TaskManager.Run together with that work.
        /// </summary>
        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            Context = ctx;
            await TaskManager.Run(
                async ()=>{
                    Logic.ObjectName = obj.Id;
                    await ctrlDimensions.UpdateModelAsync(obj.Id, ctx);
                    await Logic.UpdatePropertiesModel(obj.Id, ctx);
                }, 
                UpdateUI
            );
        }

        #endregion
        #region Logic
        /// <summary>
        /// Compares upper-cased strings, so "id" or "ID" match the "Id" entry.
        /// </summary>
        private bool IsException(string name)
        {
            return PropertiesExceptions.FindIndex(e => e.ToUpper() == name.ToUpper()) > -1;
        }

        /// <summary>
        /// Invoke runs the refresh on the control's own UI thread, whichever thread calls UpdateUI.
        /// </summary>
        private void UpdateUI()
        {
            this.Invoke(new Action(() =>
            {
                UpdateObjectTabs();
            }));
        }

        /// <summary>
        /// Only PieceOrHole tree nodes get this display; every other node type returns false.
        /// </summary>
        public bool ShouldDisplay(TreeNodeObj obj)
        {
            if (obj.Type == TreeNodeObj.TreeNodeType.PieceOrHole) return true;
            return false;
        }

        /// <summary>
        /// Resets the selection to the Controls tab, fills the lists from Logic.Properties, pushes
        /// them into the grids, and then refreshes the dimensions control. The lists created here
        /// are replaced through the out parameters.
        /// </summary>
        private void UpdateObjectTabs()
        {
            List<JsonPropInfo> jsonInfo = new List<JsonPropInfo>();
            List<CustomProperty> customProperties = new List<CustomProperty>();

            // Force Tab Control
            ObjectTab.SelectedTab = tabDimensions;

            UpdateObjectPropertiesLogic(out jsonInfo, out customProperties);
            UpdateObjectPropertiesUI(jsonInfo, customProperties);
            ctrlDimensions.RefreshUI();
        }

        public void UpdateObjectPropertiesLogic(out List<JsonPropInfo> objProperties, out List<CustomProperty> objCustomProperties)
        {
            // Splits Logic.Properties into ordinary properties and custom properties. An entry
            // whose name is not an exception goes to objProperties as it is. The "Custom
            // Properties" entry is enumerated, and each item is cast to CustomProperty; a null
            // value adds nothing.
            JsonInfo = new JsonInfoCollector(Logic.Properties);
            objProperties = new List<JsonPropInfo>();
            objCustomProperties = new List<CustomProperty>();

            foreach (JsonPropInfo p in JsonInfo.ToList())
            {
                if (!IsException(p.JsonName))
                {
                    if (string.Equals(p.JsonName, "Custom Properties"))
                    {
                        foreach (dynamic value in (System.Collections.IEnumerable)p.Value)
                        {
                            objProperties.Add(p);
                        }
                    }
                    else
                    {
                        objProperties.Add(p);
                    }
                }
                else
                { 
                    // Is Custom Property
                    if (string.Equals(p.JsonName, "Custom Properties") && p.Value != null)
                    {
                        foreach (CustomProperty cp in (System.Collections.IEnumerable)p.Value)
                        {
                            objCustomProperties.Add(cp);
                        }
                    }
                }
            }
        }


        public void UpdateObjectPropertiesUI(List<JsonPropInfo> listObjPropesties, List<CustomProperty> listObjCustomProperties)
        {
            // Clears both row filters and puts back the placeholder text, which also detaches
            // TextChanged. If the box still has focus, the GotFocus handler is called again so it
            // clears the placeholder and listens to typing again.
            ResetAllFilters();
            tbPropsFilter.Text = " " + LangModel.SearchBox;
            if (tbPropsFilter.Focused) TbPropsFilter_GotFocus(tbPropsFilter, EventArgs.Empty);

            // Each grid is unbound before its table is cleared and refilled, then bound again, so
            // it does not react to every row change.
            dataGridObjectProperties.DataSource = null;
            ObjProperties.Clear();

            dgObjectCustomProperties.DataSource = null;
            ObjCustomProperties.Clear();

            foreach (JsonPropInfo p in listObjPropesties)
            {
                ObjProperties.Rows.Add(p.JsonName, p.Value);
            }

            foreach (CustomProperty cp in listObjCustomProperties)
            {
                ObjCustomProperties.Rows.Add(cp.Name, cp.Value);
            }

            dataGridObjectProperties.DataSource = ObjProperties;
            // Each panel is sized to fit all of its rows because the grids have no scrollbars; the
            // outer AutoScroll panel does the scrolling.
            pnObejctProps.Height = CalculateGridHeight(dataGridObjectProperties);
            dataGridObjectProperties.ClearSelection();
            dataGridObjectProperties.Rows[0].Selected = true;
            dataGridObjectProperties.Update();
            // Rows are sorted by property name in ascending order, after the first row has been
            // selected.
            dataGridObjectProperties.Sort(dataGridObjectProperties.Columns[0], System.ComponentModel.ListSortDirection.Ascending);

            dgObjectCustomProperties.DataSource = ObjCustomProperties;
            pnObjectCustomProps.Height = CalculateGridHeight(dgObjectCustomProperties);
            dgObjectCustomProperties.ClearSelection();
            dgObjectCustomProperties.Update();

            this.Refresh();
        }

        /// <summary>
        /// On the Controls tab the dimensions control inserts its own selection. Otherwise a UDF is
        /// built from whichever property grid is shown and handed to Logic.InsertUDF, even when it
        /// is empty.
        /// </summary>
        public async Task InsertUDF()
        {
            if (ObjectTab.SelectedTab == tabDimensions)
            {
                await Insert();
            }
            else
            {
                string udf = BuildUdf();
                await Logic.InsertUDF(udf);
            }
        }

        #endregion
        #region UDFBuilder

        /// <summary>
        /// Control.Visible is false while a parent panel or tab page is hidden, so this picks the
        /// grid that is actually on screen, trying the object grid first. It returns an empty
        /// string when neither grid is shown.
        /// </summary>
        public string BuildUdf()
        {
            if (dataGridObjectProperties.Visible)
            {
                return BuildObjectPropertyUDF();
            }
            else if (dgObjectCustomProperties.Visible)
            {
                return BuildCustomPropertyUDF();
            }
            return string.Empty;
        }

        #endregion
        #region ReportUDFInsert

        public async Task Insert()
        {
            try
            {
                // Errors from the dimensions insert are logged here and not passed on to the
                // caller.
                await ctrlDimensions.Insert();
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error on insertEvent Controlviewtabs (internal)", ex);
            }
        }

        private async void DataGridObject_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, which must not trigger an insert.
            if (e.RowIndex >= 0)
            {
                try
                {
                    await InsertUDF();
                }
                catch (Exception ex)
                {
                    Log.LogEntry("Error on insertEvent", ex);
                }
            }
        }

        /// <summary>
        /// Has the EventHandler signature so it can be attached to an external insert event.
        /// Because it is async void, failures are logged here since no caller can observe them.
        /// </summary>
        public async void InsertEvent(object sender, EventArgs e)
        {
            try
            {
                await InsertUDF();
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error on insertEvent", ex);
            }
        }

        #endregion
        #region Events

        public void CancelLoading()
        {
            // Cancels the work started by LoadDisplayAsync through the shared TaskManager.
            TaskManager.Cancel();
        }

        private string BuildObjectPropertyUDF()
        {
            if (dataGridObjectProperties.CurrentCell == null)
            {
                return string.Empty;
            }
            // Reads the name cell of the current row. That cell holds the displayed JSON name, and
            // the lookup maps it back to the internal PropName. The path order is workspace,
            // project, piece, feature, property.
            int selectedRowIndex = dataGridObjectProperties.CurrentCell.RowIndex;
            string propName = dataGridObjectProperties.Rows[selectedRowIndex].Cells[0].Value.ToString();

            string pieceName = Context.PieceName;
            string projectName = Context.ProjectName;
            string workspacePath = Context.WorkspaceName;
            string featureName = Context.FeatureName;

            JsonPropInfo jsonData = JsonInfo.GetInfoFromJsonName(propName);
            propName = jsonData.PropName;

            return UDFBuilder.ObjectProperty(new List<string> { workspacePath, projectName, pieceName, featureName, propName }, jsonData.Value);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private string BuildCustomPropertyUDF()
        {
            if (dgObjectCustomProperties.CurrentCell == null)
            {
                return string.Empty;
            }
            int selectedRowIndex = dgObjectCustomProperties.CurrentCell.RowIndex;
            string propName = dgObjectCustomProperties.Rows[selectedRowIndex].Cells[0].Value.ToString();

            string pieceName = Context.PieceName;
            string projectName = Context.ProjectName;
            string workspacePath = Context.WorkspaceName;
            string featureName = Context.FeatureName;
            JsonPropInfo objPropInfo = JsonInfo.GetInfoFromJsonName(propName);
            JsonPropInfo jsonData = JsonInfo.GetInfoFromCustomProps(propName);

            // The property segment gets a "CustomProperties." prefix, for example a custom
            // property "Operator" becomes "CustomProperties.Operator". Its value comes from the
            // custom-property lookup.
            return UDFBuilder.ObjectProperty(new List<string> { workspacePath, projectName, pieceName, featureName, "CustomProperties." + propName }, jsonData.Value);
        }

        private void DataGridPropertiesTable_KeyDown(object sender, KeyEventArgs e)
        {
            // Reacts only to Ctrl+C with Control as the sole modifier, so Ctrl+Shift+C is left
            // alone. Setting Handled stops the grid's own copy from running.
            if (e.KeyCode == Keys.C && e.Control && e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                // The clipboard is cleared before building, so an empty UDF leaves the clipboard
                // empty instead of keeping old content.
                Clipboard.Clear();
                string udf = BuildUdf();
                if (!String.IsNullOrEmpty(udf))
                {
                    Clipboard.SetText(udf);
                }
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void TbPropsFilter_TextChanged(object sender, EventArgs e)
        {
            // Builds one filter that ORs a LIKE test over every string column and applies it to
            // both tables. With text "Dia" the result is "[ObjectProperty] LIKE '%Dia%' OR
            // [ObjectValue] LIKE '%Dia%'". Spaces are trimmed first because the placeholder starts
            // with a space.
            bool firstTime = true;
            foreach (DataColumn column in ObjProperties.Columns)
            {
                if (column.DataType != typeof(string))
                {
                    continue;
                }
                if (firstTime)
                {
                    ObjProperties.DefaultView.RowFilter =
                        string.Format("[" + column.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbPropsFilter.Text.Trim(' ')));
                    ObjCustomProperties.DefaultView.RowFilter =
                        string.Format("[" + column.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbPropsFilter.Text.Trim(' ')));
                    firstTime = false;
                }
                else
                {
                    ObjProperties.DefaultView.RowFilter +=
                        string.Format(" OR [" + column.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbPropsFilter.Text.Trim(' ')));
                    ObjCustomProperties.DefaultView.RowFilter +=
                        string.Format(" OR [" + column.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbPropsFilter.Text.Trim(' ')));
                }
                // The panel heights are recomputed so each panel shrinks or grows to fit the rows
                // the filter leaves visible.
                pnObjectCustomProps.Height = CalculateGridHeight(dgObjectCustomProperties);
                pnObejctProps.Height = CalculateGridHeight(dataGridObjectProperties);
            }
        }

        private void ResetAllFilters()
        {
            ResetPropertiesFilter();
            RestorePropertiesFilter();
        }

        private void ResetPropertiesFilter()
        {
            ObjProperties.DefaultView.RowFilter = string.Empty;
            ObjCustomProperties.DefaultView.RowFilter = string.Empty;
        }

        private void RestorePropertiesFilter()
        {
            // TextChanged is detached before the placeholder text is written, so the placeholder
            // is never applied as a filter.
            tbPropsFilter.TextChanged -= TbPropsFilter_TextChanged;
            tbPropsFilter.Text = " " + LangModel.SearchBox;
            tbPropsFilter.ForeColor = Color.Silver;
        }

        private void TbPropsFilter_GotFocus(object sender, EventArgs e)
        {
            tbPropsFilter.TextChanged += TbPropsFilter_TextChanged;
            // Only the exact placeholder text is cleared; text the user typed stays when focus
            // comes back.
            if (tbPropsFilter.Text == " " + LangModel.SearchBox)
            {
                tbPropsFilter.Text = "";
                tbPropsFilter.ForeColor = Color.Black;
            }
        }

        private void TbPropsFilter_LostFocus(object sender, EventArgs e)
        {
            tbPropsFilter.TextChanged -= TbPropsFilter_TextChanged;
            // An empty box gets the placeholder back after focus leaves. Any filter already typed
            // stays in effect.
            if (tbPropsFilter.Text == "")
            {
                RestorePropertiesFilter();
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private int CalculateGridHeight(DataGridView dg)
        {
            // Adds the header height (0 here, since both grids hide headers), the heights of
            // visible rows only, and 18 pixels. For example, three visible 22-pixel rows give 0 +
            // 66 + 18 = 84.
            return
                (dg.ColumnHeadersVisible ? dg.ColumnHeadersHeight : 0)
                + dg.Rows.OfType<DataGridViewRow>().Where(r => r.Visible)
                    .Sum(r => r.Height) + 18;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void Expand(object control)
        {
            // The clicked control's Name is read through reflection. Each header toggles its own
            // panel and hides the other, so at most one property grid is shown at a time.
            string name = (string)control.GetType().GetProperty("Name").GetValue(control, null);
            switch (name)
            {
                case "lblObjectProps":
                    pnObjectCustomProps.Visible = false;
                    pnObejctProps.Visible = !pnObejctProps.Visible;
                    break;
                case "lblObjectCustomProps":
                    pnObejctProps.Visible = false;
                    pnObjectCustomProps.Visible = !pnObjectCustomProps.Visible;
                    break;
                default:
                    break;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void LblObjectProps_Click(object sender, EventArgs e)
        {
            Expand(sender);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private void LblObjectCustomProps_Click(object sender, EventArgs e)
        {
            Expand(sender);
        }


        /// <summary>
        /// Same insert path as the object grid's double-click; header clicks (row -1) are ignored.
        /// </summary>
        private async void DgObjectCustomProperties_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                try
                {
                    await InsertUDF();
                }
                catch (Exception ex)
                {
                    Log.LogEntry("Error on insertEvent", ex);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion;
        #region Designer

        /// <summary>
        /// Designer container disposed in Dispose; it stays null unless designer components are
        /// added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dataGridObjectProperties;
        private System.Windows.Forms.TabControl ObjectTab;
        private System.Windows.Forms.TabPage tabDimensions;
        private System.Windows.Forms.TabPage tabProperties;
        private System.Windows.Forms.Panel pnSearch;
        private System.Windows.Forms.TextBox tbPropsFilter;
        private System.Windows.Forms.PictureBox pbSearchIcon;
        private DimensionsGrid ctrlDimensions;
        private PanelNoScrollOnFocus pnObjectProperties;
        private System.Windows.Forms.TableLayoutPanel tlMainContainer;
        private System.Windows.Forms.TableLayoutPanel tlPropertiesContainer;
        private System.Windows.Forms.Panel pnObejctProps;
        private System.Windows.Forms.Label lblObjectProps;
        private System.Windows.Forms.Label lblObjectCustomProps;
        private System.Windows.Forms.Panel pnObjectCustomProps;
        private System.Windows.Forms.DataGridView dgObjectCustomProperties;

        /// <summary>
        /// Lays out the Properties tab as a four-row table: custom label in row 0, custom panel in
        /// row 1 (hidden at start), object label in row 2 and object panel in row 3. A 31-pixel
        /// search row sits above that table.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            DimensionsGridCVAllLogic dimensionsGridCVAllLogic1 = new DimensionsGridCVAllLogic();
            Context context1 = new Context();
            this.pnSearch = new System.Windows.Forms.Panel();
            this.pbSearchIcon = new System.Windows.Forms.PictureBox();
            this.tbPropsFilter = new System.Windows.Forms.TextBox();
            this.dataGridObjectProperties = new System.Windows.Forms.DataGridView();
            this.ObjectTab = new System.Windows.Forms.TabControl();
            this.tabDimensions = new System.Windows.Forms.TabPage();
            this.ctrlDimensions = new DimensionsGrid();
            this.tabProperties = new System.Windows.Forms.TabPage();
            this.tlMainContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnObjectProperties = new PanelNoScrollOnFocus();
            this.tlPropertiesContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnObejctProps = new System.Windows.Forms.Panel();
            this.lblObjectProps = new System.Windows.Forms.Label();
            this.lblObjectCustomProps = new System.Windows.Forms.Label();
            this.pnObjectCustomProps = new System.Windows.Forms.Panel();
            this.dgObjectCustomProperties = new System.Windows.Forms.DataGridView();
            this.pnSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridObjectProperties)).BeginInit();
            this.ObjectTab.SuspendLayout();
            this.tabDimensions.SuspendLayout();
            this.tabProperties.SuspendLayout();
            this.tlMainContainer.SuspendLayout();
            this.pnObjectProperties.SuspendLayout();
            this.tlPropertiesContainer.SuspendLayout();
            this.pnObejctProps.SuspendLayout();
            this.pnObjectCustomProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgObjectCustomProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnSearch
            // 
            this.pnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnSearch.BackColor = System.Drawing.Color.White;
            this.pnSearch.Controls.Add(this.pbSearchIcon);
            this.pnSearch.Controls.Add(this.tbPropsFilter);
            this.pnSearch.Location = new System.Drawing.Point(212, 0);
            this.pnSearch.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.pnSearch.MinimumSize = new System.Drawing.Size(128, 24);
            this.pnSearch.Name = "pnSearch";
            this.pnSearch.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pnSearch.Size = new System.Drawing.Size(128, 24);
            this.pnSearch.TabIndex = 11;
            // 
            // pbSearchIcon
            // 
            this.pbSearchIcon.Image = global::PolyWorksObmeVo.Properties.Resources.search;
            this.pbSearchIcon.Location = new System.Drawing.Point(0, 2);
            this.pbSearchIcon.Name = "pbSearchIcon";
            this.pbSearchIcon.Padding = new System.Windows.Forms.Padding(3);
            this.pbSearchIcon.Size = new System.Drawing.Size(20, 20);
            this.pbSearchIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbSearchIcon.TabIndex = 13;
            this.pbSearchIcon.TabStop = false;
            // 
            // tbPropsFilter
            // 
            this.tbPropsFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPropsFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPropsFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPropsFilter.ForeColor = System.Drawing.Color.Silver;
            this.tbPropsFilter.Location = new System.Drawing.Point(25, 5);
            this.tbPropsFilter.Margin = new System.Windows.Forms.Padding(2);
            this.tbPropsFilter.Name = "tbPropsFilter";
            this.tbPropsFilter.Size = new System.Drawing.Size(99, 14);
            this.tbPropsFilter.TabIndex = 12;
            // 
            // dataGridObjectProperties
            // 
            this.dataGridObjectProperties.AllowUserToAddRows = false;
            this.dataGridObjectProperties.AllowUserToDeleteRows = false;
            this.dataGridObjectProperties.AllowUserToResizeColumns = false;
            this.dataGridObjectProperties.AllowUserToResizeRows = false;
            this.dataGridObjectProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridObjectProperties.BackgroundColor = System.Drawing.Color.White;
            this.dataGridObjectProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridObjectProperties.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridObjectProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridObjectProperties.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridObjectProperties.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridObjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridObjectProperties.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dataGridObjectProperties.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dataGridObjectProperties.Location = new System.Drawing.Point(0, 0);
            this.dataGridObjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridObjectProperties.MultiSelect = false;
            this.dataGridObjectProperties.Name = "dataGridObjectProperties";
            this.dataGridObjectProperties.ReadOnly = true;
            this.dataGridObjectProperties.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridObjectProperties.RowHeadersVisible = false;
            this.dataGridObjectProperties.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridObjectProperties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dataGridObjectProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridObjectProperties.Size = new System.Drawing.Size(340, 74);
            this.dataGridObjectProperties.StandardTab = true;
            this.dataGridObjectProperties.TabIndex = 10;
            this.dataGridObjectProperties.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridObject_CellDoubleClick);
            // 
            // ObjectTab
            // 
            this.ObjectTab.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.ObjectTab.Controls.Add(this.tabDimensions);
            this.ObjectTab.Controls.Add(this.tabProperties);
            this.ObjectTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectTab.Location = new System.Drawing.Point(0, 0);
            this.ObjectTab.Margin = new System.Windows.Forms.Padding(0);
            this.ObjectTab.Name = "ObjectTab";
            this.ObjectTab.Padding = new System.Drawing.Point(0, 0);
            this.ObjectTab.SelectedIndex = 0;
            this.ObjectTab.Size = new System.Drawing.Size(348, 248);
            this.ObjectTab.TabIndex = 7;
            // 
            // tabDimensions
            // 
            this.tabDimensions.Controls.Add(this.ctrlDimensions);
            this.tabDimensions.Location = new System.Drawing.Point(4, 27);
            this.tabDimensions.Margin = new System.Windows.Forms.Padding(0);
            this.tabDimensions.Name = "tabDimensions";
            this.tabDimensions.Size = new System.Drawing.Size(340, 217);
            this.tabDimensions.TabIndex = 0;
            this.tabDimensions.Text = "Controls";
            this.tabDimensions.UseVisualStyleBackColor = true;
            // 
            // ctrlDimensions
            // 
            this.ctrlDimensions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDimensions.Location = new System.Drawing.Point(0, 0);
            context1.Control = null;
            context1.ControlName = null;
            context1.ControlView = null;
            context1.ControlViewName = null;
            context1.ControlViewSnapshot = null;
            context1.Feature = null;
            context1.FeatureName = null;
            context1.Piece = null;
            context1.PieceIdOrName = null;
            context1.PieceName = null;
            context1.Project = null;
            context1.ProjectIdOrName = null;
            context1.ProjectName = null;
            context1.Report = null;
            context1.ReportItems = null;
            context1.ReportItemSnapshot = null;
            context1.ReportItemSnapshotName = null;
            context1.ReportItemTable = null;
            context1.ReportItemTableName = null;
            context1.ReportName = null;
            context1.Workspace = null;
            context1.WorkspaceFullPath = null;
            context1.WorkspaceIdOrName = null;
            context1.WorkspaceName = null;
            dimensionsGridCVAllLogic1.Context = context1;
            this.ctrlDimensions.Logic = dimensionsGridCVAllLogic1;
            this.ctrlDimensions.Name = "ctrlDimensions";
            this.ctrlDimensions.Size = new System.Drawing.Size(340, 217);
            this.ctrlDimensions.TabIndex = 0;
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tlMainContainer);
            this.tabProperties.Location = new System.Drawing.Point(4, 27);
            this.tabProperties.Margin = new System.Windows.Forms.Padding(0);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.Size = new System.Drawing.Size(340, 217);
            this.tabProperties.TabIndex = 1;
            this.tabProperties.Text = "Properties";
            this.tabProperties.UseVisualStyleBackColor = true;
            // 
            // tlMainContainer
            // 
            this.tlMainContainer.ColumnCount = 1;
            this.tlMainContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMainContainer.Controls.Add(this.pnSearch, 0, 0);
            this.tlMainContainer.Controls.Add(this.pnObjectProperties, 0, 1);
            this.tlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlMainContainer.Location = new System.Drawing.Point(0, 0);
            this.tlMainContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlMainContainer.Name = "tlMainContainer";
            this.tlMainContainer.RowCount = 2;
            this.tlMainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tlMainContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlMainContainer.Size = new System.Drawing.Size(340, 217);
            this.tlMainContainer.TabIndex = 13;
            // 
            // pnObjectProperties
            // 
            this.pnObjectProperties.AutoScroll = true;
            this.pnObjectProperties.Controls.Add(this.tlPropertiesContainer);
            this.pnObjectProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnObjectProperties.Location = new System.Drawing.Point(0, 31);
            this.pnObjectProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnObjectProperties.Name = "pnObjectProperties";
            this.pnObjectProperties.Size = new System.Drawing.Size(340, 186);
            this.pnObjectProperties.TabIndex = 12;
            // 
            // tlPropertiesContainer
            // 
            this.tlPropertiesContainer.AutoSize = true;
            this.tlPropertiesContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlPropertiesContainer.ColumnCount = 1;
            this.tlPropertiesContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlPropertiesContainer.Controls.Add(this.pnObejctProps, 0, 3);
            this.tlPropertiesContainer.Controls.Add(this.lblObjectProps, 0, 2);
            this.tlPropertiesContainer.Controls.Add(this.lblObjectCustomProps, 0, 0);
            this.tlPropertiesContainer.Controls.Add(this.pnObjectCustomProps, 0, 1);
            this.tlPropertiesContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlPropertiesContainer.Location = new System.Drawing.Point(0, 0);
            this.tlPropertiesContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tlPropertiesContainer.Name = "tlPropertiesContainer";
            this.tlPropertiesContainer.RowCount = 4;
            this.tlPropertiesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tlPropertiesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPropertiesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tlPropertiesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlPropertiesContainer.Size = new System.Drawing.Size(340, 186);
            this.tlPropertiesContainer.TabIndex = 11;
            // 
            // pnObejctProps
            // 
            this.pnObejctProps.Controls.Add(this.dataGridObjectProperties);
            this.pnObejctProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnObejctProps.Location = new System.Drawing.Point(0, 112);
            this.pnObejctProps.Margin = new System.Windows.Forms.Padding(0);
            this.pnObejctProps.Name = "pnObejctProps";
            this.pnObejctProps.Size = new System.Drawing.Size(340, 74);
            this.pnObejctProps.TabIndex = 0;
            // 
            // lblObjectProps
            // 
            this.lblObjectProps.AutoSize = true;
            this.lblObjectProps.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lblObjectProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblObjectProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjectProps.Location = new System.Drawing.Point(0, 94);
            this.lblObjectProps.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblObjectProps.Name = "lblObjectProps";
            this.lblObjectProps.Size = new System.Drawing.Size(340, 18);
            this.lblObjectProps.TabIndex = 1;
            this.lblObjectProps.Text = "Object Properties";
            this.lblObjectProps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblObjectProps.Click += new System.EventHandler(this.LblObjectProps_Click);
            // 
            // lblObjectCustomProps
            // 
            this.lblObjectCustomProps.AutoSize = true;
            this.lblObjectCustomProps.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lblObjectCustomProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblObjectCustomProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjectCustomProps.Location = new System.Drawing.Point(0, 0);
            this.lblObjectCustomProps.Margin = new System.Windows.Forms.Padding(0);
            this.lblObjectCustomProps.Name = "lblObjectCustomProps";
            this.lblObjectCustomProps.Size = new System.Drawing.Size(340, 18);
            this.lblObjectCustomProps.TabIndex = 2;
            this.lblObjectCustomProps.Text = "Custom Properties";
            this.lblObjectCustomProps.Click += new System.EventHandler(this.LblObjectCustomProps_Click);
            // 
            // pnObjectCustomProps
            // 
            this.pnObjectCustomProps.Controls.Add(this.dgObjectCustomProperties);
            this.pnObjectCustomProps.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnObjectCustomProps.Location = new System.Drawing.Point(0, 18);
            this.pnObjectCustomProps.Margin = new System.Windows.Forms.Padding(0);
            this.pnObjectCustomProps.Name = "pnObjectCustomProps";
            this.pnObjectCustomProps.Size = new System.Drawing.Size(340, 73);
            this.pnObjectCustomProps.TabIndex = 3;
            this.pnObjectCustomProps.Visible = false;
            // 
            // dgObjectCustomProperties
            // 
            this.dgObjectCustomProperties.AllowUserToAddRows = false;
            this.dgObjectCustomProperties.AllowUserToDeleteRows = false;
            this.dgObjectCustomProperties.AllowUserToResizeColumns = false;
            this.dgObjectCustomProperties.AllowUserToResizeRows = false;
            this.dgObjectCustomProperties.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgObjectCustomProperties.BackgroundColor = System.Drawing.Color.White;
            this.dgObjectCustomProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgObjectCustomProperties.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgObjectCustomProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgObjectCustomProperties.ColumnHeadersVisible = false;
            this.dgObjectCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgObjectCustomProperties.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dgObjectCustomProperties.GridColor = System.Drawing.SystemColors.ScrollBar;
            this.dgObjectCustomProperties.Location = new System.Drawing.Point(0, 0);
            this.dgObjectCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            this.dgObjectCustomProperties.MultiSelect = false;
            this.dgObjectCustomProperties.Name = "dgObjectCustomProperties";
            this.dgObjectCustomProperties.ReadOnly = true;
            this.dgObjectCustomProperties.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgObjectCustomProperties.RowHeadersVisible = false;
            this.dgObjectCustomProperties.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgObjectCustomProperties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgObjectCustomProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgObjectCustomProperties.Size = new System.Drawing.Size(340, 73);
            this.dgObjectCustomProperties.StandardTab = true;
            this.dgObjectCustomProperties.TabIndex = 0;
            this.dgObjectCustomProperties.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgObjectCustomProperties_CellDoubleClick);
            // 
            // ObjectProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ObjectTab);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ObjectProperties";
            this.Size = new System.Drawing.Size(348, 248);
            this.pnSearch.ResumeLayout(false);
            this.pnSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSearchIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridObjectProperties)).EndInit();
            this.ObjectTab.ResumeLayout(false);
            this.tabDimensions.ResumeLayout(false);
            this.tabProperties.ResumeLayout(false);
            this.tlMainContainer.ResumeLayout(false);
            this.pnObjectProperties.ResumeLayout(false);
            this.pnObjectProperties.PerformLayout();
            this.tlPropertiesContainer.ResumeLayout(false);
            this.tlPropertiesContainer.PerformLayout();
            this.pnObejctProps.ResumeLayout(false);
            this.pnObjectCustomProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgObjectCustomProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
