/*
 * A user control, shown only for project tree nodes, that loads a project's properties and lists
 * regular and custom ones in two read-only two-column grids, each under a clickable header label
 * that expands or collapses it. LoadDisplayAsync refreshes the model through the logic object and
 * hands UpdateData to TaskManager, which collects the properties and marshals grid filling onto
 * the UI thread with Invoke. A selected row becomes a UDF string through UDFBuilder, built from
 * the stored Context's workspace and project names plus the property path; it is inserted on
 * double-click or InsertEvent and copied on Ctrl+C. A search box filters both DataTables through
 * their DefaultView row filters. SetLangModel must run before data loads, because the placeholder
 * text comes from LangModel.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.UI.Controls;
using PWInspector.Common.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.TaskPane
{
    [ExcludeFromCodeCoverage]
    public partial class ProjectProperties : UserControl, IViewTreeDisplay
    {
        private UDFBuilder UDFBuilder { get; set; }
        private IProjectPropertiesLogic Logic { get; set; }
        private TaskManager TaskManager { get; set; }
        /// <summary>
        /// Rebuilt on every load and read again when a UDF is built, to map a displayed name back
        /// to its property; building a UDF before any load has no collector to ask.
        /// </summary>
        private JsonInfoCollector JsonInfo { get; set; }
        /// <summary>
        /// Set by LoadDisplayAsync; supplies the workspace and project names that start every UDF
        /// path.
        /// </summary>
        private Context Ctx { get; set; }
        /// <summary>
        /// Both tables have the same string columns, ObjectProperty and ObjectValue, so one filter
        /// expression fits both and the UDF builders can read the name from cell 0.
        /// </summary>
        private DataTable ObjProperties { get; set; }
        private DataTable ObjCustomProperties { get; set; }
        private PolyworksTaskPanelLangModel LangModel { get; set; }
        // properties filtered from Json
        private List<string> PropertiesExceptions = new List<string> { "Links", "schemaType", "Id", "ClassTypeHierarchy", "Custom Properties", "SchemaTypeHierarchy"};


        /// <summary>
        /// InitializeComponent must run before the handlers are attached and before
        /// RefreshFilterHeight, because it creates the grids and the search box.
        /// </summary>
        public ProjectProperties()
        {
            ObjProperties = new DataTable();
            ObjCustomProperties = new DataTable();
            Dock = DockStyle.Fill;
            UDFBuilder = new UDFBuilder();
            Logic = new ProjectPropertiesLogic();
            TaskManager = new TaskManager();
            InitializeComponent();
            dgProjectProperties.KeyDown += DataGridTable_KeyDown;
            dgProjectCustomProperties.KeyDown += DataGridTable_KeyDown;
            tbFilterProps.GotFocus += TbPropsFilter_GotFocus;
            tbFilterProps.LostFocus += TbPropsFilter_LostFocus;
            RefreshFilterHeight();
            ObjProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjProperties.Columns.Add("ObjectValue", typeof(string));
            ObjCustomProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjCustomProperties.Columns.Add("ObjectValue", typeof(string));
        }

        /// <summary>
        /// Only Logic is set here; InitializeComponent is not called, so the controls, DataTables,
        /// TaskManager and UDFBuilder stay null on an instance built this way.
        /// </summary>
        public ProjectProperties(IProjectPropertiesLogic logic)
        {
            Logic = logic;
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            LangModel = langModel;
            lblProjectCustomProperties.Text = LangModel.ProjectCustomProperties;
            lblProjectProperties.Text = LangModel.ProjectProperties;
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        /// <summary>
        /// Matching ignores case, so "ID" or "LINKS" also count as exceptions; a null name throws
        /// on ToUpper.
        /// </summary>
        private bool IsException(string name) { 
            return PropertiesExceptions.FindIndex(e => e.ToUpper() == name.ToUpper()) > -1;
        }
        /// <summary>
        /// The tree node argument is not used; what loads depends only on ctx and the logic object.
        /// </summary>
        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            Ctx = ctx;
            await TaskManager.Run(async () => await Logic.RefreshModelAsync(ctx), UpdateData);
        }

        public bool ShouldDisplay(TreeNodeObj obj)
        {
            if (obj.Type == TreeNodeObj.TreeNodeType.Project)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The properties are gathered on the thread TaskManager runs this on, and only the control
        /// updates go through Invoke onto the UI thread.
        /// </summary>
        private void UpdateData()
        {
            List<JsonPropInfo> objProperties = new List<JsonPropInfo>();
            List<CustomProperty> objCustomProperties = new List<CustomProperty>();
            UpdateProjectPropertiesData(out objProperties, out objCustomProperties);
            Invoke(new Action(() => UpdateProjectProperties(objProperties, objCustomProperties)));
        }
        /// <summary>
        /// This function converts the json of the project properties into a list of JsonPropInfo.
        /// The list of JsonInfo will use the displayName as name and not the unique name as name.
        /// We need this to let the user know the propertyname he will have to use to get the value. 
        /// We will not display the following properties:
        /// Links
        /// schemaType
        /// Id
        /// ClassTypeHierarchy
        /// Custom Properties
        /// SchemaTypeHierarchy
        /// We will put all these properties in a list of objProperties. We filter out the custom properties
        /// and put these in a list of Project.CustomProperties.
        /// </summary>
        public void UpdateProjectPropertiesData(out List<JsonPropInfo> objProperties, out List<CustomProperty> objCustomProperties)
        {
            LanroVel.Inspector.Project objProject = Logic.GetListProperties(); 
            JsonInfo = new JsonInfoCollector(objProject);
            objProperties = new List<JsonPropInfo>();
            objCustomProperties = new List<CustomProperty> ();
            // "Custom Properties" is on the exception list, so it never reaches objProperties and
            // can only be picked up by the branch below.
            foreach (JsonPropInfo info in JsonInfo.ToList())
            {
                // properties that are not in the exceptions list are added and displayed in the datagrid.
                if (!IsException(info.JsonName))
                {
                    objProperties.Add(info);
                }
                else if (string.Equals(info.JsonName, "Custom Properties") && info.Value != null)
                {
                    // Assumes the value is an IList<CustomProperty>. This test is case-sensitive
                    // while IsException is not, so a differently cased "custom properties" entry
                    // is dropped from both lists.
                    foreach (CustomProperty cp in (IList<CustomProperty>)info.Value)
                    {
                        objCustomProperties.Add(cp);
                    }
                }
            }
        }

        private void UpdateProjectProperties(List<JsonPropInfo> listObjProperties, List<CustomProperty> listObjCustomProperties)
        {
            // Clearing the old row filters also unhooks TextChanged, so writing the placeholder on
            // the next line does not start a filter; if the box has focus, GotFocus is replayed to
            // hook it again and clear the placeholder.
            ResetAllFilters();
            tbFilterProps.Text = " " + LangModel.SearchBox;
            if (tbFilterProps.Focused) TbPropsFilter_GotFocus(tbFilterProps, EventArgs.Empty);
            // Each grid is unbound before its table is cleared and refilled, and bound again only
            // after all rows are added.
            dgProjectProperties.DataSource = null;
            ObjProperties.Clear();
            dgProjectCustomProperties.DataSource = null;
            ObjCustomProperties.Clear();
            foreach (JsonPropInfo p in listObjProperties)
            {
                ObjProperties.Rows.Add(new object[] { p.JsonName, p.Value });
            }
            foreach (CustomProperty p in listObjCustomProperties)
            {
                ObjCustomProperties.Rows.Add(new object[] { p.Name, p.Value });
            }
            dgProjectProperties.DataSource = ObjProperties;
            // The grids have no scroll bars, so each panel is sized to the full height of its rows
            // and the outer panel does the scrolling.
            pnlProjectProperties.Height = CalculateGridHeight(dgProjectProperties);
            dgProjectProperties.ClearSelection();
            // Assumes at least one regular property; with none, Rows[0] throws.
            dgProjectProperties.Rows[0].Selected = true;
            dgProjectProperties.Update();
            dgProjectCustomProperties.DataSource = ObjCustomProperties;
            pnlProjectCustomProperties.Height = CalculateGridHeight(dgProjectCustomProperties);
            dgProjectCustomProperties.ClearSelection();
            dgProjectCustomProperties.Update();
        }

        private int CalculateGridHeight(DataGridView dg)
        {
            // Only visible rows count, plus a fixed 18 pixels. Example: custom grid with headers
            // hidden and three 24-pixel rows gives 0 + 72 + 18 = 90.
            return (dg.ColumnHeadersVisible ? dg.ColumnHeadersHeight : 0)
                        + dg.Rows.OfType<DataGridViewRow>().Where(r => r.Visible).Sum(r => r.Height) + 18;
        }

        public void InsertUDF() {
            string udf = BuildUdf();
            if (!string.IsNullOrEmpty(udf))
            {
                Logic.InsertUDF(udf);
            }
        }

        /// <summary>
        /// A grid inside a hidden panel reports Visible as false, so the expanded section decides
        /// which builder runs. The regular grid wins if both are shown, and an empty string means
        /// both are collapsed.
        /// </summary>
        public string BuildUdf()
        {
            if (dgProjectProperties.Visible)
            {
                return BuildProjectPropUDF();
            }
            else if (dgProjectCustomProperties.Visible)
            {
                return BuildCustomPropUDF();
            }
            return string.Empty;
        }

        /// <summary>
        /// Retrieve the info from selected cell and creates an UDF
        /// </summary>
        /// <returns>UDF</returns>
        private string BuildProjectPropUDF()
        {
            if (dgProjectProperties.CurrentCell == null)
            {
                return string.Empty;
            }
            // Cell 0 holds the JSON display name. It is mapped back through JsonInfo to the
            // property name, which forms the third path element after the workspace and project
            // names.
            int selectedrowindex = dgProjectProperties.CurrentCell.RowIndex;
            string jsonName = dgProjectProperties.Rows[selectedrowindex].Cells[0].Value.ToString();
            string projectName = Ctx.ProjectName;
            string workspaceName = Ctx.WorkspaceName;
            JsonPropInfo info = JsonInfo.GetInfoFromJsonName(jsonName);
            jsonName = info.PropName;
            object value = info.Value;
            return UDFBuilder.ProjectProperty(new List<string>() { workspaceName, projectName, jsonName }, value);
        }
        /// <summary>
        /// Retrieve the info from selected cell and creates an UDF
        /// </summary>
        /// <returns>UDF</returns>
        private string BuildCustomPropUDF()
        {
            if (dgProjectCustomProperties.CurrentCell == null)
            {
                return string.Empty;
            }
            int selectedrowindex = dgProjectCustomProperties.CurrentCell.RowIndex;
            string name = dgProjectCustomProperties.Rows[selectedrowindex].Cells[0].Value.ToString();
            string projectName = Ctx.ProjectName;
            string workspaceName = Ctx.WorkspaceName;
            JsonPropInfo info = JsonInfo.GetInfoFromCustomProps(name);
            // The path uses "CustomProperties" with no space, so a property named Owner gives
            // [workspace, project, "CustomProperties.Owner"].
            return UDFBuilder.ProjectProperty(new List<string>() { workspaceName, projectName, "CustomProperties" + "." + name}, info.Value);
        }

        private void DgProjectProperties_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 means the header, which produces no insert.
            if (e.RowIndex >= 0)
                InsertUDF();
        }

        private void DgProjectCustomProperties_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                InsertUDF();
        }

        /// <summary>
        /// An EventHandler-shaped entry point, so a command outside this control can trigger the
        /// same insert as a double-click.
        /// </summary>
        public void InsertEvent(object sender, EventArgs e)
        {
            InsertUDF();
        }

        public void CancelLoading()
        {
            TaskManager.Cancel();
        }

        private void Expand(object control)
        {
            // Reads the Name through reflection and matches it against the designer's label names,
            // so renaming either label leaves its click doing nothing.
            string name = control.GetType().GetProperty("Name").GetValue(control, null).ToString();
            switch (name)
            {
                case ("lblProjectProperties"):
                    {
                        // Opening one section always hides the other, so at most one grid is
                        // visible through these clicks.
                        pnlProjectCustomProperties.Visible = false;
                        pnlProjectProperties.Visible = !pnlProjectProperties.Visible;
                        break;
                    }
                case ("lblProjectCustomProperties"):
                    {
                        pnlProjectProperties.Visible = false;
                        pnlProjectCustomProperties.Visible = !pnlProjectCustomProperties.Visible;
                        break;
                    }
            }
        }

        private void LblProjectCustomProperties_Click(object sender, EventArgs e)
        {
            Expand(sender);
        }

        private void LblProjectProperties_Click(object sender, EventArgs e)
        {
            Expand(sender);
        }
        private void DataGridTable_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+C does not match; Handled stops
            // the grid's own copy of the cell text.
            if (e.KeyCode == (Keys.C) && e.Control == true && e.Modifiers == (Keys.Control))
            {
                e.Handled = true;
                // The clipboard is emptied even when no UDF can be built, for example when both
                // sections are collapsed.
                Clipboard.Clear();
                if(!string.IsNullOrEmpty(BuildUdf()))
                {
                    Clipboard.SetText(BuildUdf());
                }
            }
        }

        private void ResetAllFilters()
        {
            ResetProjectFilters();
            RestoreControlsFilter();
        }

        private void RestoreControlsFilter()
        {
            // Unhooking first keeps the placeholder text from being applied as a filter. Removing
            // a new delegate works because delegates compare equal by target and method.
            tbFilterProps.TextChanged -= new EventHandler(TbPropsFilter_TextChanged);
            tbFilterProps.Text = " " + LangModel.SearchBox;
            tbFilterProps.ForeColor = Color.Silver;
        }

        private void ResetProjectFilters()
        {
            // An empty RowFilter shows every row again.
            ObjProperties.DefaultView.RowFilter = string.Empty;
            ObjCustomProperties.DefaultView.RowFilter = string.Empty;
        }

        private void TbPropsFilter_TextChanged(object sender, EventArgs e)
        {
            bool first = true;
            // One LIKE clause per string column, joined with OR. Typing "abc" gives
            // "[ObjectProperty] LIKE '%abc%' OR [ObjectValue] LIKE '%abc%'" on both tables.
            // Trimming removes the leading space of the placeholder.
            foreach (DataColumn c in ObjProperties.Columns)
            {
                if (c.DataType == typeof(string))
                {
                    if (first)
                    {
                        ObjProperties.DefaultView.RowFilter = string.Format("[" + c.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(new char[] { ' ' })));
                        ObjCustomProperties.DefaultView.RowFilter = string.Format("[" + c.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(new char[] { ' ' })));
                        first = false;
                    }
                    else
                    {
                        ObjProperties.DefaultView.RowFilter += string.Format(" OR [" + c.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(new char[] { ' ' })));
                        ObjCustomProperties.DefaultView.RowFilter += string.Format(" OR [" + c.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(new char[] { ' ' })));
                    }
                    // Panel heights are recomputed because the filter changes which rows are
                    // visible.
                    pnlProjectCustomProperties.Height = CalculateGridHeight(dgProjectCustomProperties);
                    pnlProjectProperties.Height = CalculateGridHeight(dgProjectProperties);
                }
            }
        }
        private void TbPropsFilter_GotFocus(object sender, EventArgs e)
        {
            // Filtering is live only while the box has focus. The placeholder is cleared only if
            // it is still unchanged, so typed text survives a focus change.
            tbFilterProps.TextChanged += new EventHandler(TbPropsFilter_TextChanged);
            if (tbFilterProps.Text == " " + LangModel.SearchBox)
            {
                tbFilterProps.Text = "";
                tbFilterProps.ForeColor = Color.Black;
            }
        }

        private void TbPropsFilter_LostFocus(object sender, EventArgs e)
        {
            tbFilterProps.TextChanged -= new EventHandler(TbPropsFilter_TextChanged);
            
            // Leaving the box empty brings back the placeholder; text that is not empty keeps its
            // filter after focus is lost.
            if (tbFilterProps.Text == "")
            {
                RestoreControlsFilter();
            }
        }

        /// <summary>
        /// Sets the textbox to a multiline textbox, then resizes it to have
        /// the wanted height and goes back to a simple textbox.
        /// (The only way to change the height of a textbox)
        /// </summary>
        private void RefreshFilterHeight()
        {
            // AutoSize is turned off first; otherwise the box snaps back to its font height.
            tbFilterProps.AutoSize = false;
            tbFilterProps.Multiline = true;
            tbFilterProps.MinimumSize = new Size(0, 30);
            tbFilterProps.Size = new Size(tbFilterProps.Size.Width, 30);
            tbFilterProps.Multiline = false;
        }
    }
}
