/*
 * Shows the selected piece template's properties as a name/value grid and turns the chosen row
 * into a UDF string, which is inserted or copied to the clipboard. LoadDisplayAsync stores the
 * context and runs the logic's model refresh through TaskManager, and UpdateUI then rebuilds the
 * grid on the UI thread from a JsonInfoCollector. BuildUdf reads both Ctx and InfoJson, so it
 * gives a usable result only after a load has completed. The search box shows a placeholder while
 * unfocused, and its filter handler is attached only while it has focus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using PolyWorksObmeVo.Controller.TaskPane;
using PWInspector.Common.Models;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI;
using PolyWorksObmeVo.Util;
using System.Diagnostics.CodeAnalysis;
using PolyWorksObmeVo.Logic.Util;

namespace PolyWorksObmeVo.UI.TaskPane
{
    public partial class PieceTemplateProperties : UserControl, IViewTreeDisplay
    {
        public bool UseTranspose { get; set; }
        private UDFBuilder UDFBuilder { get; set; }
        private IPieceTemplatePropertiesLogic Logic { get; set; }
        private TaskManager TaskManager { get; set; }
        private Context Ctx { set; get; }
        private JsonInfoCollector InfoJson { get; set; }
        private DataTable ObjProperties { get; set; }
        private DataTable ObjCustomProperties { get; set; }
        private PolyworksTaskPanelLangModel LangModel {  get; set; }

        /// <summary>
        /// JSON names left out of the grid. IsException compares them without regard to case.
        /// </summary>
        private List<string> PropertiesExceptions = new List<string>
        {
            "Links", "schemaType", "Id", "ClassTypeHierarchy", "SchemaTypeHierarchy", "Custom Properties"
        };

        public PieceTemplateProperties()
        {
            ObjProperties = new DataTable();
            ObjCustomProperties = new DataTable();
            this.Dock = DockStyle.Fill;
            UDFBuilder = new UDFBuilder();
            Logic = new PieceTemplatePropertiesLogic();
            TaskManager = new TaskManager();
            InfoJson = null;
            // Must run before the handlers below are attached, because it creates
            // dgPieceProperties and tbFilterProps.
            InitializeComponent();
            this.dgPieceProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(DataGridTable_KeyDown);
            tbFilterProps.GotFocus += TbPropsFilter_GotFocus;
            tbFilterProps.LostFocus += TbPropsFilter_LostFocus;
            RefreshFilterHeight();
            // Both columns are strings, so TbPropsFilter_TextChanged builds a LIKE clause for each
            // one and matches text in either the name or the value.
            ObjProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjProperties.Columns.Add("ObjectValue", typeof(string));
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            this.LangModel = langModel;
            this.lblPieceProperties.Text = LangModel.PieceTemplateProperties;
        }

        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            // Stored before the refresh starts, so BuildUdf uses this context even if the refresh
            // is cancelled.
            Ctx = ctx;

            // UpdateUI is passed to TaskManager together with the refresh work; it is the only
            // path shown here that rebuilds the grid after a load.
            await TaskManager.Run(
                                 async () =>
                                 {
                                     await Logic.RefreshModelAsync(ctx);
                                 },
                                 UpdateUI
                            );
        }

        private void UpdateUI()
        {
            // Invoke runs the rebuild on the control's thread and waits for it, since the callback
            // may come from a worker thread.
            this.Invoke((Action)(() =>
            {
                UpdatePieceProperties();
            }));
        }

        private bool IsException(string name)
        {
            // Both sides are upper-cased, so "links" or "LINKS" matches "Links".
            return PropertiesExceptions.FindIndex(e => e.ToUpper() == name.ToUpper()) > -1;
        }

        private void UpdatePieceProperties()
        {
            // Clears the row filter and detaches the TextChanged handler, so the placeholder
            // written next is not applied as a filter.
            ResetAllFilters();
            // The leading space is part of the placeholder that the focus handler compares against.
            tbFilterProps.Text = " " + LangModel.SearchBox;
            // RestoreControlsFilter detached the filter handler; if the box still has focus, the
            // handler is attached again and the placeholder is cleared.
            if (tbFilterProps.Focused) TbPropsFilter_GotFocus(tbFilterProps, EventArgs.Empty);
            // The grid is detached while the table is rebuilt and rebound below.
            dgPieceProperties.DataSource = null;
            ObjProperties.Clear();
            var pt = Logic.GetListProperties();
            InfoJson = new JsonInfoCollector(pt);

            foreach (var prop in InfoJson.ToList())
            {
                if(!IsException(prop.JsonName))
                {
                    ObjProperties.Rows.Add(new object[] { prop.JsonName, prop.Value });
                }
            }

            dgPieceProperties.DataSource = ObjProperties;
            dgPieceProperties.ClearSelection();
            dgPieceProperties.Update();
            // ClearSelection removed the default highlight, so the first row is marked again.
            dgPieceProperties.Rows[0].Selected = true;
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        public bool ShouldDisplay(TreeNodeObj obj)
        {
            if (obj.Type == TreeNodeObj.TreeNodeType.PieceTemplates)
            {
                return true;
            }
            return false;
        }

        public void InsertEvent(object sender, EventArgs e)
        {
            InsertEvent();
        }

        public void InsertEvent()
        {
            string udf = BuildUdf();

            if (!string.IsNullOrEmpty(udf))
            {
                Logic.InsertUDF(udf);
            }
        }

        public string BuildUdf()
        {
            // A hidden grid counts as having no selection and yields an empty string, so
            // InsertEvent does nothing.
            var propertiesTable = dgPieceProperties.Visible ? dgPieceProperties : null;

            if (propertiesTable == null || propertiesTable.CurrentCell == null)
            {
                return string.Empty;
            }

            var selectedRow = propertiesTable.CurrentCell.RowIndex;

            // Grid rows follow the filtered view, so the row index still finds the right row while
            // a filter is active; Cells[0] is the ObjectProperty column holding the JSON name.
            string selectedJsonName = propertiesTable.Rows[selectedRow].Cells[0].Value.ToString();

            string selectedPieceTemplateName = Ctx.PieceName;
            string selectedProjectName       = Ctx.ProjectName;
            string selectedWorkspaceName     = Ctx.WorkspaceName;

            /* По ключу собранному по одному из имен JSON объекта нужно вытащить ссылку на объект и его имя. */
            var info = InfoJson.GetInfoFromJsonName(selectedJsonName);
            string pname = info.PropName;
            var obj = info.Value;

            // Order matters to UDFBuilder.PieceProperty: workspace, project, piece template, then
            // property name, passed together with the property's value object.
            var values = new List<string> { selectedWorkspaceName, selectedProjectName, selectedPieceTemplateName, pname };

            return UDFBuilder.PieceProperty(values, obj);
        }

        public void CancelLoading()
        {
            TaskManager.Cancel();
        }

        private void DgPieceProperties_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header cell, which is not a property row.
            if (e.RowIndex >= 0)
            {
                InsertEvent(sender, e);
            }
        }

        private void DataGridTable_KeyDown(object sender, KeyEventArgs e)
        {
            // e.Modifiers == Keys.Control rejects combinations such as Ctrl+Shift+C.
            if (e.KeyCode == Keys.C && e.Control && e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                // The clipboard is emptied first, so an empty result leaves nothing rather than an
                // older value.
                Clipboard.Clear();
                if (!string.IsNullOrEmpty(this.BuildUdf()))
                {
                    Clipboard.SetText(this.BuildUdf());
                }
            }
        }

        private void ResetAllFilters()
        {
            ResetPieceFilters();
            RestoreControlsFilter();
        }

        private void RestoreControlsFilter()
        {
            // Detached before the text is written, for the same reason as in
            // UpdatePieceProperties.
            this.tbFilterProps.TextChanged -= TbPropsFilter_TextChanged;
            this.tbFilterProps.Text = " " + LangModel.SearchBox;
            this.tbFilterProps.ForeColor = Color.Silver;
        }

        private void ResetPieceFilters()
        {
            ObjProperties.DefaultView.RowFilter = string.Empty;
        }

        [ExcludeFromCodeCoverage]
        private void TbPropsFilter_TextChanged(object sender, EventArgs e)
        {
            var firstValue = true;

            foreach (DataColumn column in ObjProperties.Columns)
            {
                if (column.DataType == typeof(string))
                {
                    if (firstValue)
                    {
                        // For input "len" the filter becomes "[ObjectProperty] LIKE '%len%' OR
                        // [ObjectValue] LIKE '%len%'". Trim(' ') removes only spaces, including
                        // the placeholder's leading one.
                        ObjProperties.DefaultView.RowFilter = string.Format(
                            "[" + column.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(' ')));
                        firstValue = false;
                    }
                    else
                    {
                        ObjProperties.DefaultView.RowFilter += string.Format(
                            " OR [" + column.ColumnName + "] LIKE '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(' ')));
                    }

                    // Recomputed after each string column; the panel ends with the height measured
                    // after the last clause is added.
                    this.pnlPieceProperties.Height = CalculateGridHeight(dgPieceProperties);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private int CalculateGridHeight(DataGridView dg)
        {
            // Column headers are hidden by the designer, so this term is 0. With three visible
            // rows of 22 pixels, the result is 66 + 18 = 84.
            return (dg.ColumnHeadersVisible ? dg.ColumnHeadersHeight : 0)
                + dg.Rows.OfType<DataGridViewRow>()
                      .Where(r => r.Visible)
                      .Sum(r => r.Height) + 18;
        }

        private void TbPropsFilter_GotFocus(object sender, EventArgs e)
        {
            // Filtering is hooked up only while the box has focus. Code that writes the
            // placeholder text therefore never applies it as a filter. Clearing
            // the text below fires the handler with an empty string, which shows all rows.
            tbFilterProps.TextChanged += TbPropsFilter_TextChanged;
            // Clearing only the exact placeholder keeps any filter text the user typed earlier.
            if (this.tbFilterProps.Text == " " + LangModel.SearchBox)
            {
                this.tbFilterProps.Text = "";
                this.tbFilterProps.ForeColor = Color.Black;
            }
        }

        private void TbPropsFilter_LostFocus(object sender, EventArgs e)
        {
            tbFilterProps.TextChanged -= TbPropsFilter_TextChanged;

            // An empty box gets the placeholder back, while non-empty text keeps its filter in
            // place.
            if (this.tbFilterProps.Text == "")
            {
                RestoreControlsFilter();
            }
        }

        private void RefreshFilterHeight()
        {
            // The height can be changed only while AutoSize is off and Multiline is on, so the box
            // is switched to multiline, set to a height of 30 and then switched back to a single
            // line.
            this.tbFilterProps.AutoSize = false;
            this.tbFilterProps.Multiline = true;
            this.tbFilterProps.MinimumSize = new Size(0, 30);
            this.tbFilterProps.Size = new Size(this.tbFilterProps.Size.Width, 30);
            this.tbFilterProps.Multiline = false;
        }
    }
}
