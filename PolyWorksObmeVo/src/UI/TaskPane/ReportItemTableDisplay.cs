/*
 * Loads a report item table through ReportItemTableLogic and binds Logic.Model to the grid.
 * GridUtils turns the grid's selection into a start row and column, a size and a map of the shown
 * columns, and the logic turns these into formulas. The selection is used in three ways. The
 * insert button and a double-click on a cell insert into the sheet, transposed when the box is
 * checked, and Ctrl+C copies the formula text. Typing in the filter box filters the model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Logic.UI;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Panel of a report item table: its cells in a grid; the selected ones are inserted as
    /// formulas that read the table.
    /// </summary>
    public class ReportItemTableDisplay : UserControl, IViewTreeDisplay
    {
        private ReportItemTableLogic Logic { get; set; }
        private TaskManager TaskManager { get; set; }
        /// <summary>
        /// Reads the selection of dgTable.
        /// </summary>
        private GridUtils GridUtils { get; set; }

        private DataGridView dgTable;
        private TextBox tbFilter;
        private CheckBox chkTranspose;

        public ReportItemTableDisplay()
        {
            Logic = new ReportItemTableLogic();
            TaskManager = new TaskManager();
            InitializeComponent();
            // Built after InitializeComponent, because it needs dgTable to exist.
            GridUtils = new GridUtils(dgTable);
        }

        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            chkTranspose.Text = langModel.TransposeCheckBox;
        }

        public UserControl GetUserControl()
        {
            return this;
        }

        /// <summary>
        /// The model's table is cleared and refilled on a worker thread, so the grid lets go of it
        /// first, on the UI thread, and stays hidden until it shows the new table (an unbound grid
        /// scrolled sideways is painted with the columns it had).
        /// </summary>
        public async Task LoadDisplayAsync(TreeNodeObj obj, Context ctx)
        {
            // Invoke is synchronous, so the grid is detached before the run below starts.
            Invoke(new Action(() =>
            {
                dgTable.Visible = false;
                dgTable.DataSource = null;
            }));
            await TaskManager.Run(async () => await Logic.UpdateModel(obj.Id, ctx), () => Invoke(new Action(() =>
            {
                // When the box held text, clearing it raises TextChanged, so the new model starts
                // unfiltered.
                tbFilter.Text = string.Empty;
                dgTable.DataSource = Logic.Model;
                dgTable.Visible = true;
            })));
        }

        public bool ShouldDisplay(TreeNodeObj obj)
        {
            return obj.Type == TreeNodeObj.TreeNodeType.ReportItemTable;
        }

        /// <summary>
        /// The formulas of the selected cells, tab separated by column and one line per row.
        /// </summary>
        public string BuildUdf()
        {
            int rowIndex, colIndex, cols, rows;
            int[,] displayColumns;
            // GetSelectionLimits gives cols before rows, while the logic takes rows before cols.
            // The variable names keep the two matched.
            GridUtils.GetSelectionLimits(out rowIndex, out colIndex, out cols, out rows, out displayColumns);
            return Logic.CreateUDFRangeAsString(rowIndex, colIndex, rows, cols, displayColumns);
        }

        public async void InsertEvent(object sender, EventArgs e)
        {
            try
            {
                int rowIndex, colIndex, cols, rows;
                int[,] displayColumns;
                GridUtils.GetSelectionLimits(out rowIndex, out colIndex, out cols, out rows, out displayColumns);
                // Only inserts honour the check box; BuildUdf, used by Ctrl+C, always gives the
                // layout as shown.
                if (chkTranspose.Checked)
                {
                    await Logic.InsertUDFRangeTransponseAsync(rowIndex, colIndex, rows, cols, displayColumns);
                }
                else
                {
                    await Logic.InsertUDFRangeAsync(rowIndex, colIndex, rows, cols, displayColumns);
                }
            }
            catch (Exception ex)
            {
                // Logged rather than thrown, because this is an async void handler.
                Log.LogEntry("Error inserting report table cells", ex);
            }
        }

        public void CancelLoading()
        {
            TaskManager.Cancel();
        }

        private void DgTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, so only a double-click on a cell inserts.
            if (e.RowIndex >= 0)
            {
                InsertEvent(sender, e);
            }
        }

        private void DgTable_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                // The formulas are copied instead of the shown values.
                e.Handled = true;
                // Cleared first, so an empty formula text leaves the clipboard empty instead of
                // holding an earlier copy.
                Clipboard.Clear();
                string udfs = BuildUdf();
                if (!string.IsNullOrEmpty(udfs))
                {
                    Clipboard.SetText(udfs);
                }
            }
        }

        private void TbFilter_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke filters the model again.
            Logic.SetModelFilter(tbFilter.Text);
        }

        /// <summary>
        /// dgTable is added first, so it sits at the front of the z-order. It is therefore docked
        /// last and fills what the filter box and the check box leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgTable = new System.Windows.Forms.DataGridView();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.chkTranspose = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgTable)).BeginInit();
            this.SuspendLayout();
            // 
            // dgTable
            // 
            this.dgTable.AllowUserToAddRows = false;
            this.dgTable.AllowUserToDeleteRows = false;
            this.dgTable.BackgroundColor = System.Drawing.Color.White;
            // The table's first row holds its headers, so the grid's own are hidden.
            this.dgTable.ColumnHeadersVisible = false;
            this.dgTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgTable.Name = "dgTable";
            this.dgTable.ReadOnly = true;
            this.dgTable.RowHeadersVisible = false;
            this.dgTable.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgTable_CellDoubleClick);
            this.dgTable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DgTable_KeyDown);
            // 
            // tbFilter
            // 
            this.tbFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.TextChanged += new System.EventHandler(this.TbFilter_TextChanged);
            // 
            // chkTranspose
            // 
            this.chkTranspose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.chkTranspose.Name = "chkTranspose";
            this.chkTranspose.Text = "Transpose";
            // 
            // ReportItemTableDisplay
            // 
            this.Controls.Add(this.dgTable);
            this.Controls.Add(this.tbFilter);
            this.Controls.Add(this.chkTranspose);
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Name = "ReportItemTableDisplay";
            ((System.ComponentModel.ISupportInitialize)(this.dgTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
