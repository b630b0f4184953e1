using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.UI.Util;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;
using CustomProperty = LanroVel.Inspector.CustomProperty;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;


namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Component that contains the structure and data of the piece object properties
    /// </summary>
    public partial class PieceProperties : UserControl, IViewTreeDisplay
    {
        // LOGIC

        private UDFBuilder UDFBuilder { get; set; }

        private IPiecePropertiesLogic Logic { get; set; }

        private TaskManager TaskManager { get; set; }


        // DATA

        private Context Ctx { get; set; }

        /// <summary>
        /// Names left out of the standard table. The match ignores case. "Custom Properties" is
        /// listed so it never shows as a row; its contents are moved into the custom table instead.
        /// </summary>
        private List<string> PropertiesExceptions = new List<string>(new string[] { "Links", "schemaType",
            "Id", "ClassTypeHierarchy", "Custom Properties", "SchemaTypeHierarchy" });

        private JsonInfoCollector InfoJson { get; set; }

        private DataTable ObjProperties { get; set; }

        private DataTable ObjCustomProperties { get; set; }

        private PolyworksTaskPanelLangModel LangModel { get; set; }


        [ExcludeFromCodeCoverage]
        public PieceProperties()
        {
            ObjProperties = new DataTable();
            ObjCustomProperties = new DataTable();
            Dock = DockStyle.Fill;
            UDFBuilder = new UDFBuilder();
            Logic = new PiecePropertiesLogic();
            TaskManager = new TaskManager();
            InfoJson = null;
            InitializeComponent();

            //EVENTS

            //apply Ctrl + C to selected cell
            dgPieceProperties.KeyDown += DataGridTable_KeyDown;
            dgPieceCustomProperties.KeyDown += DataGridTable_KeyDown;

            // Filter control
            tbFilterProps.GotFocus += TbPropsFilter_GotFocus;
            tbFilterProps.LostFocus += TbPropsFilter_LostFocus;
            // Runs after InitializeComponent because it resizes the designer-created filter box.
            RefreshFilterHeight();

            // set the columns for dataTables 
            ObjProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjProperties.Columns.Add("ObjectValue", typeof(string));

            // The custom table must keep the same column names as the standard table, because the
            // filter text is built from ObjProperties' columns and applied to both tables.
            ObjCustomProperties.Columns.Add("ObjectProperty", typeof(string));
            ObjCustomProperties.Columns.Add("ObjectValue", typeof(string));
        }

        /// <summary>
        /// Sets only Logic plus the field initializers. No controls or tables are created, but that
        /// is all UpdatePiecePropertiesData needs.
        /// </summary>
        public PieceProperties(IPiecePropertiesLogic logic)
        {
            Logic = logic;
        }

        /// <summary>
        /// Must run before a load or a focus change, because the filter box placeholder is built
        /// from LangModel.SearchBox.
        /// </summary>
        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            LangModel = langModel;
            lblPieceCustomProperties.Text = LangModel.PieceCustomProperties;
            lblPieceProperties.Text = LangModel.PieceProperties;
        }

        // METHODS

        [ExcludeFromCodeCoverage]
        public UserControl GetUserControl()
        {
            return this;
        }

        /// <summary>
        /// Check if property name is to be rejected from the properties list
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool IsException(string name)
        {
            return PropertiesExceptions.FindIndex(e => e.ToUpper() == name.ToUpper()) > -1;
        }

        /// <summary>
        ///  Sets up the display
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            // Stored before the refresh; the formula builders take workspace, project and piece
            // names from it.
            Ctx = ctx;
            await TaskManager.Run(
                async () => { await Logic.RefreshModelAsync(ctx); },
                UpdateUI 
            );
        }

        /// <summary>
        /// Checks if the object that will be shown is a piece
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        public bool ShouldDisplay(TreeNodeObj obj)
        {
            // object is a work piece
            if (obj.Type == TreeNodeObj.TreeNodeType.InspectorWorkPiece)
            {
                // Only workpieces show this panel; every other tree node type is rejected.
                return true;
            }

            return false;
        }
        /// <summary>
        /// Updates the UI related to the piece properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void UpdateUI()
        {
            // reload piece properties
            Invoke(new Action(() =>
            {
                // Invoke runs the update on the control's thread, where the grids and their bound
                // DataTables have to be changed.
                UpdatePieceProperties();
            }));
        }

        [ExcludeFromCodeCoverage]
        private void UpdatePieceProperties()
        {
            List<JsonPropInfo> listObjsProperties = new List<JsonPropInfo>();
            List<CustomProperty> listObjsCustomProperties = new List<CustomProperty>();
            UpdatePiecePropertiesData(out listObjsProperties, out listObjsCustomProperties);
            UpdatePiecePropertiesUI(listObjsProperties, listObjsCustomProperties);
        }

        /// <summary>
        /// Needs only Logic and PropertiesExceptions, so it also works on an instance built with
        /// the logic-only constructor. It always returns new lists and replaces InfoJson, which the
        /// formula builders read later.
        /// </summary>
        public void UpdatePiecePropertiesData(out List<JsonPropInfo> objProperties, 
            out List<CustomProperty> objCustomProperties)
        {
            objProperties = new List<JsonPropInfo>();
            objCustomProperties = new List<CustomProperty>();
            var listProps = Logic.GetListProperties();
            // Kept on the control because BuildPiecePropertyUDF and BuildCustomPropertiesUDF
            // resolve the selected row's name through it.
            InfoJson = new JsonInfoCollector(listProps);

            foreach (var property in InfoJson.ToList())
            {
                if (!IsException(property.JsonName))
                {
                    objProperties.Add(property);
                }
                else if (string.Equals(property.JsonName, "Custom Properties") && property.Value != null)
                {
                    // Only an exact, case-sensitive "Custom Properties" entry is expanded here. A
                    // differently cased entry is already excluded by IsException, so it lands in
                    // neither table.
                    foreach (var customProp in (IList<CustomProperty>)property.Value)
                    {
                        objCustomProperties.Add(customProp);
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private void UpdatePiecePropertiesUI(List<JsonPropInfo> listObjProperties, List<CustomProperty> listObjsCustomProperties)
        {
            // reset filters
            ResetAllFilters();
            // reset the label text of the search box
            tbFilterProps.Text = " " + LangModel.SearchBox;
            if (tbFilterProps.Focused) TbPropsFilter_GotFocus(tbFilterProps, EventArgs.Empty);
            // The grids are detached before their tables are cleared and refilled, then bound
            // again afterwards.
            dgPieceProperties.DataSource = null;
            ObjProperties.Clear();
            dgPieceCustomProperties.DataSource = null;
            ObjCustomProperties.Clear();

            // set the piece properties 
            foreach (var property in listObjProperties)
            {
                ObjProperties.Rows.Add(property.JsonName, property.Value);
            }

            // set the custom properties
            foreach (var property in listObjsCustomProperties)
            {
                ObjCustomProperties.Rows.Add(property.Name, property.Value);
            }

            // add set the piece properties
            dgPieceProperties.DataSource = ObjProperties;
            // Heights are set after binding so the new rows exist. The grids have no scrollbars,
            // so each panel must be tall enough for all visible rows, and the outer panel does the
            // scrolling. With hidden headers and 3 rows of 24 px the height is 0 + 72 + 18 = 90.
            pnlPieceProperties.Height = CalculateGridHeight(dgPieceProperties);
            dgPieceProperties.ClearSelection();
            dgPieceProperties.Rows[0].Selected = true;
            dgPieceProperties.Update();

            // add set the custom properties
            dgPieceCustomProperties.DataSource = ObjCustomProperties;
            pnlPieceCustomProperties.Height = CalculateGridHeight(dgPieceCustomProperties);
            dgPieceCustomProperties.ClearSelection();
            dgPieceCustomProperties.Update();
        }

        /// <summary>
        /// Calculates the sum of the height of the rows height to the current datagrid
        /// </summary>
        /// <param name="dg"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]
        private int CalculateGridHeight(DataGridView dg)
        {
            //Height = Column's Header height + each "visible" DataGridView Row heights
            return (dg.ColumnHeadersVisible ? dg.ColumnHeadersHeight : 0) +
                   dg
                   .Rows.OfType<DataGridViewRow>()
                   .Where(r => r.Visible)
                   .Sum(r => r.Height) + 6*3;
        }

        /// <summary>
        /// Inserts the udf created using the selected cell data
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InsertUDF()
        {
            string udf = BuildUdf();
            // Nothing is inserted when neither panel is open.
            if (!string.IsNullOrEmpty(udf))
            {
                Logic.InsertUDF(udf);
            }
        }

        /// <summary>
        /// Builds a udf for a selected custom property
        /// </summary>
        [ExcludeFromCodeCoverage]
        private string BuildCustomPropertiesUDF()
        {
            // get the row index for the custom property data grid view
            // an empty grid has no current cell, so there is nothing to build
            if (dgPieceCustomProperties.CurrentCell == null)
            {
                return string.Empty;
            }
            int rowIndex = dgPieceCustomProperties.CurrentCell.RowIndex;
            // get the custom property name
            string propertyName = dgPieceCustomProperties.Rows[rowIndex].Cells[0].Value.ToString();
            // get the piece name
            string pieceName = Ctx.PieceName;
            // get the project name
            string projectName = Ctx.ProjectName;
            // get the workspace name
            string workspaceName = Ctx.WorkspaceName;
            // get the json info regarding the property
            var info = InfoJson.GetInfoFromCustomProps(propertyName);
            // Custom properties are addressed as "CustomProperties." + the name shown in the grid,
            // with no space and no lookup of a different name. For example, Operator becomes {
            // workspace, project, piece, "CustomProperties.Operator" }.
            return UDFBuilder.PieceProperty(new List<string> { workspaceName, projectName, pieceName, "CustomProperties." + propertyName }, info.Value);
        }

        /// <summary>
        /// Builds a udf for a selected piece property
        /// </summary>
        [ExcludeFromCodeCoverage]
        private string BuildPiecePropertyUDF()
        {
            // get the row index for the piece property data grid view
            DataGridView dataGridView = dgPieceProperties;
            if (dataGridView.CurrentCell == null)
            {
                return string.Empty;
            }
            int rowIndex = dataGridView.CurrentCell.RowIndex;
            // get the property name
            string propertyName = dataGridView.Rows[rowIndex].Cells[0].Value.ToString();
            // get the piece name
            string pieceName = Ctx.PieceName;
            // get the project name
            string projectName = Ctx.ProjectName;
            // get the workspace name
            string workspaceName = Ctx.WorkspaceName;
            // get the json info regarding the property 
            var info = InfoJson.GetInfoFromJsonName(propertyName);
            // update the name of the property based on the infoJson data, so it matches with the udf builder
            propertyName = info.PropName;
            // update the value of the property so it matches the correct type
            var value = info.Value;
            // The grid shows JsonName, but the formula must use PropName from InfoJson, and the
            // two can differ. InfoJson must therefore come from the same load as the grid rows.
            return UDFBuilder.PieceProperty(new List<string> { workspaceName, projectName, pieceName, propertyName }, value);
        }

        /// <summary>
        /// Builds the UDF depending on the current active datagrid view
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string BuildUdf()
        {
            //  check if the current datagrid is the piece properties or the custom properties
            if (dgPieceProperties.Visible)
            {
                // Visible is false while the parent panel is hidden, so this picks whichever panel
                // Expand left open. The standard table wins if both are open.
                return BuildPiecePropertyUDF();
            }
            else if (dgPieceCustomProperties.Visible)
            {
                return BuildCustomPropertiesUDF();
            }
            else
            {
                // Both panels are collapsed. Callers treat an empty string as nothing to insert or
                // copy.
                return string.Empty;
            }
        }

        //EVENTS

        [ExcludeFromCodeCoverage]
        private void DataGridPiece_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            InsertUDF();
        }

        [ExcludeFromCodeCoverage]
        public void InsertEvent(object sender, EventArgs e)
        {
            InsertUDF();
        }

        /// <summary>
        /// Cancels the loading display
        /// </summary>
        [ExcludeFromCodeCoverage]
        public void CancelLoading()
        {
            TaskManager.Cancel();
        }


        /// <summary>
        /// Events triggered when the user double clicks a property, in the piece properties data grid view
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void DgPieceProperties_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // check if the current cell is set
            if (e.RowIndex >= 0) 
            {
                // A RowIndex of -1 is the header row, which has no property to insert.
                InsertUDF();
            }
        }

        /// <summary>
        /// Events triggered when the user double clicks a row, in the custom properties data grid view
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void DgPieceCustomProperties_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // check if the current cell is set
            if (e.RowIndex >= 0)
            {
                InsertUDF();
            }
        }

        #region EXPAND COLLAPSE LABELS
        /// <summary>
        /// Events triggered when the user click the expand/colapse icon on the piece properties label
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void LblPieceProperties_Click(object sender, EventArgs e)
        {
            // Expand acts on the sender's Name, so each label toggles its own panel whichever of
            // the two handlers the designer attached to it.
            Expand(sender);
        }

        /// <summary>
        /// Events triggered when the user click the expand/colapse icon on the custom properties label
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void LblPieceCustomProperties_Click(object sender, EventArgs e)
        {
            Expand(sender);
        }


        /// <summary>
        /// Method that expands or colapses the data grid view regarding the clicked label
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void Expand(object control)
        {
            // get the control name that called this method
            string name = control.GetType().GetProperty("Name").GetValue(control, null).ToString();

            // Branches on the designer Name, so renaming either label makes the click do nothing.
            switch (name)
            {
                // Opening one panel closes the other, so at most one panel is ever visible.
                // Clicking the open panel's label closes it too, leaving none.
                case "lblPieceProperties":
                    // colapse the custom properties data grid view
                    pnlPieceCustomProperties.Visible = false;

                    // expands or colapses the piece properties data grid view
                    pnlPieceProperties.Visible = !pnlPieceProperties.Visible;
                    break;
                case "lblPieceCustomProperties":
                    // colapse the piece properties data grid view
                    pnlPieceProperties.Visible = false;

                    // expands or colapses the custom properties data grid view
                    pnlPieceCustomProperties.Visible = !pnlPieceCustomProperties.Visible;

                    break;
                default:
                    break;

            }
        }
        #endregion

        #region COPY CTRL C/CTRLV
        [ExcludeFromCodeCoverage]
        private void DataGridTable_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl alone: Ctrl+Shift+C and other combinations fall through to the grid.
            if (e.KeyCode == Keys.C && e.Control && e.Modifiers == Keys.Control)
            {
                // Marked handled so the grid does not copy the raw cell text instead of the
                // formula.
                e.Handled = true;
                // Cleared first, so when no formula can be built the clipboard ends up empty
                // rather than holding older content.
                Clipboard.Clear(); 
                if (!string.IsNullOrEmpty(BuildUdf()))
                {
                    Clipboard.SetText(BuildUdf());
                }
            }
        }

        #endregion

        #region FILTER
        /// <summary>
        /// Reset all filters
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ResetAllFilters()
        {
            ResetPieceFilters();
            RestoreControlsFilter();
        }

        /// <summary>
        /// Restore the info in the filter box
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void RestoreControlsFilter()
        {
            tbFilterProps.TextChanged -= TbPropsFilter_TextChanged;
            tbFilterProps.Text = " " + LangModel.SearchBox;
            // Silver marks placeholder text, and typed text is switched to black on focus.
            tbFilterProps.ForeColor = Color.Silver;
        }

        /// <summary>
        /// reset filter for the properties tables
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ResetPieceFilters()
        {
            // An empty RowFilter shows every row again.
            ObjProperties.DefaultView.RowFilter = string.Empty;
            ObjCustomProperties.DefaultView.RowFilter = string.Empty;
        }

        /// <summary>
        /// Filters the current datagrid views contents according to data inserted in the filter bar
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void TbPropsFilter_TextChanged(object sender, EventArgs e)
        {
            // flag that indicates if we are going to add the OR word to the string, truw -> dont add
            bool flag = true;

            // loop through the list to apply the filter to all columns in the datagrid view
            foreach (DataColumn column in ObjProperties.Columns)
            {
                // since we can't apply filter to columns different than string i am applying string filter only
                if (column.DataType == typeof(string))
                {
                    // The first string column replaces the filter and later ones append with OR.
                    // For "abc" the filter reads [ObjectProperty] LIKE '%abc%' OR [ObjectValue]
                    // LIKE '%abc%'.
                    if (flag)
                    {
                        // Trim drops the leading space that the placeholder text carries. An empty
                        // search gives LIKE '%%', which keeps every row.
                        ObjProperties.DefaultView.RowFilter = string.Format("[" + column.ColumnName + "] LIKE" +
                        " '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(' ')));


                        // Both tables are filtered by the same text, and panel heights are
                        // recomputed so each panel fits its filtered rows.
                        ObjCustomProperties.DefaultView.RowFilter = string.Format("[" + column.ColumnName + "] LIKE" +
                        " '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(' ')));

                        flag = false;
                    }
                    else
                    {
                        ObjProperties.DefaultView.RowFilter += string.Format(" OR [" + column.ColumnName + "] LIKE" +
                         " '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(' ')));

                        ObjCustomProperties.DefaultView.RowFilter += string.Format(" OR [" + column.ColumnName + "] LIKE" +
                        " '%{0}%'", PreviewFilterUtil.EscapeValues(tbFilterProps.Text.Trim(' ')));
                    }
                    // update the custom properties datagrid view height
                    pnlPieceCustomProperties.Height = CalculateGridHeight(dgPieceCustomProperties);
                    // update the properties datagrid view height
                    pnlPieceProperties.Height = CalculateGridHeight(dgPieceProperties);
                }
            }
        }

        /// <summary>
        /// Remove the default info in the properties seacrhbox once a user presses on it
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void TbPropsFilter_GotFocus(object sender, EventArgs e)
        {
            // attach the filter controller to the control
            tbFilterProps.TextChanged += TbPropsFilter_TextChanged;
            // if the current text in the ounder is the default info, delete it from the filter
            if (tbFilterProps.Text == " " + LangModel.SearchBox)
            {
                // The handler is attached just before this, so clearing the placeholder runs the
                // filter with empty text and every row stays visible.
                tbFilterProps.Text = "";
                tbFilterProps.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Restore the defautl info to the properties seacrhbox once a user deselects it
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void TbPropsFilter_LostFocus(object sender, EventArgs e)
        {
            // Detached before the placeholder is restored, so writing the placeholder text never
            // filters the tables. Text set while the box lacks focus, as in
            // UpdatePiecePropertiesUI, does not filter either.
            tbFilterProps.TextChanged -= TbPropsFilter_TextChanged;
            // if the current text in the box is null, restore the info by calling RestoreControlsFilter
            if (tbFilterProps.Text == "")
            {
                RestoreControlsFilter();
            }

        }

        /// <summary>
        /// Increases the filter box to the minimum filter bar size
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void RefreshFilterHeight()
        {
            // change the layout of the txtbox 
            tbFilterProps.AutoSize = false;
            // set multi lines as True to increase its size 
            tbFilterProps.Multiline = true;
            // set the documents minimum filter block size 
            tbFilterProps.MinimumSize = new Size(0, 30);

            // Forces the control to be redrown and will for its size to be changed to agree with the
            // specified minimum and maximum values.
            tbFilterProps.Size = new Size(tbFilterProps.Size.Width, 30);
            // A single-line TextBox keeps a font-based height. It is made multiline only long
            // enough to take the 30 px height, and AutoSize stays false so the height holds after
            // switching back.
            tbFilterProps.Multiline = false;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            tlMainContainer = new System.Windows.Forms.TableLayoutPanel();
            pnSearchProps = new Panel();
            tbFilterProps = new TextBox();
            pbSearchIconProps = new PictureBox();
            panelPieceP = new PolyWorksObmeVo.UI.Controls.PanelNoScrollOnFocus();
            tlPropsContainer = new System.Windows.Forms.TableLayoutPanel();
            lblPieceCustomProperties = new System.Windows.Forms.Label();
            pnlPieceCustomProperties = new System.Windows.Forms.Panel();
            dgPieceCustomProperties = new System.Windows.Forms.DataGridView();
            lblPieceProperties = new System.Windows.Forms.Label();
            pnlPieceProperties = new System.Windows.Forms.Panel();
            dgPieceProperties = new System.Windows.Forms.DataGridView();
            tlMainContainer.SuspendLayout();
            pnSearchProps.SuspendLayout();
            ((ISupportInitialize)pbSearchIconProps).BeginInit();
            panelPieceP.SuspendLayout();
            tlPropsContainer.SuspendLayout();
            pnlPieceCustomProperties.SuspendLayout();
            ((ISupportInitialize)dgPieceCustomProperties).BeginInit();
            pnlPieceProperties.SuspendLayout();
            ((ISupportInitialize)dgPieceProperties).BeginInit();
            SuspendLayout();
            // 
            // tlMainContainer
            // 
            tlMainContainer.ColumnCount = 1;
            tlMainContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlMainContainer.Controls.Add(pnSearchProps, 0, 0);
            tlMainContainer.Controls.Add(panelPieceP, 0, 1);
            tlMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            tlMainContainer.Location = new System.Drawing.Point(0, 0);
            tlMainContainer.Margin = new System.Windows.Forms.Padding(0);
            tlMainContainer.Name = "tlMainContainer";
            tlMainContainer.RowCount = 2;
            tlMainContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            tlMainContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlMainContainer.Size = new System.Drawing.Size(173, 170);
            tlMainContainer.TabIndex = 0;
            // 
            // pnSearchProps
            // 
            pnSearchProps.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pnSearchProps.BackColor = Color.White;
            pnSearchProps.Controls.Add(tbFilterProps);
            pnSearchProps.Controls.Add(pbSearchIconProps);
            pnSearchProps.Location = new Point(45, 0);
            pnSearchProps.Margin = new Padding(0, 0, 0, 5);
            pnSearchProps.MinimumSize = new Size(128, 24);
            pnSearchProps.Name = "pnSearchProps";
            pnSearchProps.Padding = new Padding(0, 2, 0, 2);
            pnSearchProps.Size = new Size(128, 24);
            pnSearchProps.TabIndex = 16;
            // 
            // tbFilterProps
            // 
            tbFilterProps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbFilterProps.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbFilterProps.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            tbFilterProps.ForeColor = Color.Silver;
            tbFilterProps.Location = new Point(25, 4);
            tbFilterProps.Margin = new Padding(2);
            tbFilterProps.Name = "tbFilterProps";
            tbFilterProps.Size = new Size(101, 14);
            tbFilterProps.TabIndex = 15;
            // 
            // pbSearchIconProps
            // 
            pbSearchIconProps.Image = PolyWorksObmeVo.Properties.Resources.search;
            pbSearchIconProps.Location = new Point(0, 1);
            pbSearchIconProps.Margin = new Padding(2);
            pbSearchIconProps.Name = "pbSearchIconProps";
            pbSearchIconProps.Padding = new Padding(2);
            pbSearchIconProps.Size = new Size(20, 20);
            pbSearchIconProps.SizeMode = PictureBoxSizeMode.StretchImage;
            pbSearchIconProps.TabIndex = 14;
            pbSearchIconProps.TabStop = false;
            // 
            // panelPieceP
            // 
            panelPieceP.AutoScroll = true;
            panelPieceP.Controls.Add(tlPropsContainer);
            panelPieceP.Dock = System.Windows.Forms.DockStyle.Fill;
            panelPieceP.Location = new System.Drawing.Point(0, 31);
            panelPieceP.Margin = new System.Windows.Forms.Padding(0);
            panelPieceP.Name = "panelPieceP";
            panelPieceP.Size = new System.Drawing.Size(173, 139);
            panelPieceP.TabIndex = 14;
            // 
            // tlPropsContainer
            // 
            tlPropsContainer.AutoSize = true;
            tlPropsContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlPropsContainer.ColumnCount = 1;
            tlPropsContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlPropsContainer.Controls.Add(lblPieceCustomProperties, 0, 0);
            tlPropsContainer.Controls.Add(pnlPieceCustomProperties, 0, 1);
            tlPropsContainer.Controls.Add(lblPieceProperties, 0, 2);
            tlPropsContainer.Controls.Add(pnlPieceProperties, 0, 3);
            tlPropsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            tlPropsContainer.Location = new System.Drawing.Point(0, 0);
            tlPropsContainer.Margin = new System.Windows.Forms.Padding(0);
            tlPropsContainer.Name = "tlPropsContainer";
            tlPropsContainer.RowCount = 4;
            tlPropsContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            tlPropsContainer.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlPropsContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlPropsContainer.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlPropsContainer.Size = new System.Drawing.Size(156, 154);
            tlPropsContainer.TabIndex = 13;
            // 
            // lblPieceCustomProperties
            // 
            lblPieceCustomProperties.AutoSize = true;
            lblPieceCustomProperties.BackColor = System.Drawing.SystemColors.ScrollBar;
            lblPieceCustomProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            lblPieceCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            lblPieceCustomProperties.Location = new System.Drawing.Point(0, 0);
            lblPieceCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            lblPieceCustomProperties.Name = "lblPieceCustomProperties";
            lblPieceCustomProperties.Size = new System.Drawing.Size(156, 18);
            lblPieceCustomProperties.TabIndex = 12;
            lblPieceCustomProperties.Text = "Custom Properties";
            lblPieceCustomProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblPieceCustomProperties.Click += LblPieceProperties_Click;
            // 
            // pnlPieceCustomProperties
            // 
            pnlPieceCustomProperties.Controls.Add(dgPieceCustomProperties);
            pnlPieceCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlPieceCustomProperties.Location = new System.Drawing.Point(0, 18);
            pnlPieceCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            pnlPieceCustomProperties.Name = "pnlPieceCustomProperties";
            pnlPieceCustomProperties.Size = new System.Drawing.Size(156, 58);
            pnlPieceCustomProperties.TabIndex = 13;
            pnlPieceCustomProperties.Visible = false;
            // 
            // dgPieceCustomProperties
            // 
            dgPieceCustomProperties.AllowUserToAddRows = false;
            dgPieceCustomProperties.AllowUserToDeleteRows = false;
            dgPieceCustomProperties.AllowUserToResizeColumns = false;
            dgPieceCustomProperties.AllowUserToResizeRows = false;
            dgPieceCustomProperties.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgPieceCustomProperties.BackgroundColor = System.Drawing.Color.White;
            dgPieceCustomProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgPieceCustomProperties.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dgPieceCustomProperties.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgPieceCustomProperties.ColumnHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.False;
            dgPieceCustomProperties.DefaultCellStyle = dataGridViewCellStyle4;
            dgPieceCustomProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            dgPieceCustomProperties.EditMode = DataGridViewEditMode.EditOnF2;
            dgPieceCustomProperties.GridColor = SystemColors.ScrollBar;
            dgPieceCustomProperties.Location = new System.Drawing.Point(0, 0);
            dgPieceCustomProperties.Margin = new System.Windows.Forms.Padding(0);
            dgPieceCustomProperties.MultiSelect = false;
            dgPieceCustomProperties.Name = "dgPieceCustomProperties";
            dgPieceCustomProperties.ReadOnly = true;
            dgPieceCustomProperties.RightToLeft = System.Windows.Forms.RightToLeft.No;
            dgPieceCustomProperties.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgPieceCustomProperties.RowHeadersVisible = false;
            dgPieceCustomProperties.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dgPieceCustomProperties.RowsDefaultCellStyle = dataGridViewCellStyle5;
            dgPieceCustomProperties.RowTemplate.Height = 24;
            dgPieceCustomProperties.ScrollBars = ScrollBars.None;
            dgPieceCustomProperties.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgPieceCustomProperties.Size = new System.Drawing.Size(156, 58);
            dgPieceCustomProperties.StandardTab = true;
            dgPieceCustomProperties.TabIndex = 12;
            dgPieceCustomProperties.CellDoubleClick += DgPieceCustomProperties_CellDoubleClick;
            // 
            // lblPieceProperties
            // 
            lblPieceProperties.AutoSize = true;
            lblPieceProperties.BackColor = System.Drawing.SystemColors.ScrollBar;
            lblPieceProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            lblPieceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            lblPieceProperties.Location = new System.Drawing.Point(0, 79);
            lblPieceProperties.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            lblPieceProperties.Name = "lblPieceProperties";
            lblPieceProperties.Size = new System.Drawing.Size(156, 17);
            lblPieceProperties.TabIndex = 14;
            lblPieceProperties.Text = "Piece Properties";
            lblPieceProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblPieceProperties.Click += LblPieceCustomProperties_Click;
            // 
            // pnlPieceProperties
            // 
            pnlPieceProperties.Controls.Add(dgPieceProperties);
            pnlPieceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlPieceProperties.Location = new System.Drawing.Point(0, 96);
            pnlPieceProperties.Margin = new System.Windows.Forms.Padding(0);
            pnlPieceProperties.Name = "pnlPieceProperties";
            pnlPieceProperties.Size = new System.Drawing.Size(156, 58);
            pnlPieceProperties.TabIndex = 15;
            // 
            // dgPieceProperties
            // 
            dgPieceProperties.AllowUserToAddRows = false;
            dgPieceProperties.AllowUserToDeleteRows = false;
            dgPieceProperties.AllowUserToResizeColumns = false;
            dgPieceProperties.AllowUserToResizeRows = false;
            dgPieceProperties.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgPieceProperties.BackgroundColor = System.Drawing.Color.White;
            dgPieceProperties.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgPieceProperties.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dgPieceProperties.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgPieceProperties.ColumnHeadersVisible = false;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle7.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.False;
            dgPieceProperties.DefaultCellStyle = dataGridViewCellStyle7;
            dgPieceProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            dgPieceProperties.EditMode = DataGridViewEditMode.EditOnF2;
            dgPieceProperties.GridColor = SystemColors.ScrollBar;
            dgPieceProperties.Location = new System.Drawing.Point(0, 0);
            dgPieceProperties.Margin = new System.Windows.Forms.Padding(0);
            dgPieceProperties.MultiSelect = false;
            dgPieceProperties.Name = "dgPieceProperties";
            dgPieceProperties.ReadOnly = true;
            dgPieceProperties.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            dgPieceProperties.RowHeadersVisible = false;
            dgPieceProperties.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dgPieceProperties.RowsDefaultCellStyle = dataGridViewCellStyle8;
            dgPieceProperties.ScrollBars = ScrollBars.None;
            dgPieceProperties.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgPieceProperties.Size = new System.Drawing.Size(156, 58);
            dgPieceProperties.StandardTab = true;
            dgPieceProperties.TabIndex = 0;
            dgPieceProperties.CellDoubleClick += DgPieceProperties_CellDoubleClick;
            // 
            // PieceProperties
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(tlMainContainer);
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(0);
            Name = "PieceProperties";
            Size = new Size(173, 170);
            tlMainContainer.ResumeLayout(false);
            pnSearchProps.ResumeLayout(false);
            pnSearchProps.PerformLayout();
            ((ISupportInitialize)pbSearchIconProps).EndInit();
            panelPieceP.ResumeLayout(false);
            panelPieceP.PerformLayout();
            tlPropsContainer.ResumeLayout(false);
            tlPropsContainer.PerformLayout();
            pnlPieceCustomProperties.ResumeLayout(false);
            ((ISupportInitialize)dgPieceCustomProperties).EndInit();
            pnlPieceProperties.ResumeLayout(false);
            ((ISupportInitialize)dgPieceProperties).EndInit();
            ResumeLayout(false);
        }

        private TableLayoutPanel tlMainContainer;


        private Controls.PanelNoScrollOnFocus panelPieceP;
        private Label lblPieceCustomProperties;
        private Panel pnlPieceCustomProperties;
        private DataGridView dgPieceCustomProperties;
        private Label lblPieceProperties;
        private Panel pnlPieceProperties;
        private DataGridView dgPieceProperties;
        private TableLayoutPanel tlPropsContainer;
        private Panel pnSearchProps;
        private TextBox tbFilterProps;
        private PictureBox pbSearchIconProps;

        #endregion
    }
}
