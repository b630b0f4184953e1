// Part of the Excel stand-in: Excel's window, kept plain. A ribbon strip with a File menu and the
// add-in's controls, the active sheet's cells in a grid (selecting cells or pictures sets the sheet's
// selection and raises SelectionChange), sheet tabs with the workbook list, and the active workbook's
// visible task panes docked right. Closing the window closes the workbooks, as Excel does (any of them may cancel).
// Ctrl+F / Ctrl+H run the Find / Replace commands as the add-in sees them (no find dialog of its own).
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace ExcelStub
{
    /// <summary>
    /// Sync rebuilds the ribbon strip, sheet tabs and task panes from the Application and shows the
    /// active sheet in a virtual grid. Redraw posts Sync to the UI thread at most once until that
    /// Sync starts. The syncing flag keeps the grid's own selection events during Show from being
    /// written back to the sheet. User commands run through Try, which shows any exception in a
    /// message box instead of letting it escape.
    /// </summary>
    public class ExcelWindow : Form
    {
        private const double PixelsPerPoint = 4.0 / 3;
        private readonly Application app;
        private readonly ToolStrip ribbonStrip = new ToolStrip { Dock = DockStyle.Top, ImageScalingSize = new Size(32, 32), LayoutStyle = ToolStripLayoutStyle.Flow };
        private readonly ToolStrip tabStrip = new ToolStrip { Dock = DockStyle.Bottom };
        private readonly Panel paneArea = new Panel { Dock = DockStyle.Right, Width = 0 };
        private readonly SheetGrid grid;
        private RibbonHost shownRibbon;
        private string shownTabs;
        private TaskPane[] shownPanes = new TaskPane[0];
        private bool redrawQueued, syncing;

        internal ExcelWindow(Application app)
        {
            this.app = app;
            grid = new SheetGrid(this) { Dock = DockStyle.Fill };
            Text = "Excel";
            Size = new Size(1200, 800);
            Controls.Add(grid);
            Controls.Add(paneArea);
            Controls.Add(tabStrip);
            Controls.Add(ribbonStrip);
            Load += (s, e) => Sync();
            FormClosing += (s, e) => e.Cancel = !CloseWorkbooks();
            KeyPreview = true;
            KeyDown += (s, e) => Try(() => FindKeys(e));
        }

        /// <summary>Ctrl+F / Ctrl+H run Excel's Find / Replace commands (an add-in may repurpose them; no dialog follows here).</summary>
        private void FindKeys(KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.F || e.KeyCode == Keys.H) && app.Ribbon != null)
            {
                e.Handled = true;
                app.Ribbon.ExecuteMso(e.KeyCode == Keys.F ? "FindDialogExcel" : "ReplaceDialog");
            }
        }

        /// <summary>Closes every workbook; false when one of them cancels.</summary>
        private bool CloseWorkbooks()
        {
            foreach (var book in app.Workbooks.Items.ToList())
            {
                Try(() => book.Close());
                if (app.Workbooks.Items.Contains(book))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Excel's File menu: new, open, save, save as and close the active workbook.</summary>
        private ToolStripItem FileMenu()
        {
            var menu = new ToolStripDropDownButton("File");
            menu.DropDownItems.Add("New", null, (s, e) => Try(() => app.Workbooks.Add()));
            menu.DropDownItems.Add("Open...", null, (s, e) => AskPath(new OpenFileDialog(), path => app.Workbooks.Open(path)));
            menu.DropDownItems.Add("Save", null, (s, e) => Try(() => app.ActiveWorkbook?.Save()));
            menu.DropDownItems.Add("Save As...", null, (s, e) => AskPath(new SaveFileDialog(), path => app.ActiveWorkbook?.SaveAs(path)));
            menu.DropDownItems.Add("Close", null, (s, e) => Try(() => app.ActiveWorkbook?.Close()));
            return menu;
        }

        private void AskPath(FileDialog dialog, Action<string> action)
        {
            using (dialog)
            {
                dialog.Filter = "Workbooks (*.xlsx)|*.xlsx|All files|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Try(() => action(dialog.FileName));
                }
            }
        }

        private Worksheet Sheet => app.ActiveSheet as Worksheet;

        /// <summary>Redraws from the application's state (any thread; coalesced).</summary>
        internal void Redraw()
        {
            if (!redrawQueued && IsHandleCreated && !IsDisposed)
            {
                redrawQueued = true;
                BeginInvoke((Action)Sync);
            }
        }

        private void Sync()
        {
            redrawQueued = false;
            if (app.Ribbon != shownRibbon)
            {
                shownRibbon = app.Ribbon;
                shownRibbon.Invalidated += (s, e) => BeginInvoke((Action)BuildRibbon);
                BuildRibbon();
            }
            BuildTabs();
            BuildPanes();
            syncing = true;
            try
            {
                grid.Show(Sheet);
            }
            finally
            {
                syncing = false;
            }
            // The title bar carries the active sheet and the active cell's address. Excel shows
            // these in the sheet tabs and the Name Box instead.
            Text = (app.ActiveWorkbook?.Name ?? "Excel") + (Sheet != null ? " - " + Sheet.Name + " " + app.ActiveCell.Address[false, false] : "");
        }

        private void BuildRibbon()
        {
            ribbonStrip.Items.Clear();
            ribbonStrip.Items.Add(FileMenu());
            // Every tab's groups go onto one flat strip, each group followed by a separator.
            // Unlike Excel's ribbon, there are no tabs to switch between.
            foreach (var control in shownRibbon.Controls.SelectMany(tab => tab.Children).SelectMany(group => group.Children.Concat(new RibbonControl[] { null })))
            {
                ribbonStrip.Items.Add(control == null ? new ToolStripSeparator() : Item(control, true));
            }
        }

        /// <summary>A ribbon control as a strip button, a drop-down (menus) or a menu item.</summary>
        private ToolStripItem Item(RibbonControl control, bool onStrip)
        {
            if (control.Kind == "menuSeparator" || control.Kind == "separator")
            {
                return new ToolStripSeparator();
            }
            ToolStripItem item;
            if (control.Kind == "menu" || control.Kind == "dynamicMenu")
            {
                ToolStripDropDownItem menu = onStrip ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
                menu.DropDownItems.Add(new ToolStripMenuItem("..."));
                menu.DropDownOpening += (s, e) =>
                {
                    menu.DropDownItems.Clear();
                    menu.DropDownItems.AddRange((control.Kind == "menu" ? control.Children : control.Content).Select(c => Item(c, false)).ToArray());
                };
                item = menu;
            }
            else
            {
                item = onStrip ? (ToolStripItem)new ToolStripButton { Checked = control.Pressed } : new ToolStripMenuItem { Checked = control.Pressed };
                item.Click += (s, e) => Try(control.Click);
            }
            item.Text = control.Label ?? control.Id;
            item.Image = control.Image;
            item.ToolTipText = control.Screentip;
            item.Enabled = control.Enabled;
            item.Visible = control.Visible;
            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            return item;
        }

        private void BuildTabs()
        {
            var tabs = string.Join("|", app.Workbooks.Items.Select(w => w.Name)) + "/" + app.ActiveWorkbook?.Name + "/"
                + string.Join("|", app.ActiveWorkbook?.SheetList.Select(Workbook.SheetName) ?? new string[0]) + "/" + (app.ActiveSheet == null ? "" : Workbook.SheetName(app.ActiveSheet));
            if (tabs == shownTabs)
            {
                return;
            }
            shownTabs = tabs;
            tabStrip.Items.Clear();
            var books = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            books.Items.AddRange(app.Workbooks.Items.Select(w => w.Name).ToArray());
            books.SelectedItem = app.ActiveWorkbook?.Name;
            books.SelectedIndexChanged += (s, e) => Try(() => app.Workbooks[books.SelectedItem].Activate());
            tabStrip.Items.Add(books);
            if (app.ActiveWorkbook == null)
            {
                return;
            }
            foreach (var sheet in app.ActiveWorkbook.SheetList)
            {
                var tab = new ToolStripButton(Workbook.SheetName(sheet)) { Checked = sheet == app.ActiveSheet };
                tab.Click += (s, e) => Try(() => ((dynamic)sheet).Activate());
                tabStrip.Items.Add(tab);
            }
            var add = new ToolStripButton("+");
            add.Click += (s, e) => Try(() => app.ActiveWorkbook.Sheets.Add());
            tabStrip.Items.Add(add);
            var chart = new ToolStripButton("+ Chart");
            chart.Click += (s, e) => Try(() => app.ActiveWorkbook.Sheets.Add(Type: XlSheetType.xlChart));
            tabStrip.Items.Add(chart);
            var delete = new ToolStripButton("Delete sheet");
            delete.Click += (s, e) => Try(() => ((dynamic)app.ActiveSheet).Delete());
            tabStrip.Items.Add(delete);
        }

        private void BuildPanes()
        {
            var visible = app.TaskPanes.Where(p => p.Visible && p.Window == app.ActiveWorkbook && p.ContentControl is Control).ToList();
            if (visible.SequenceEqual(shownPanes))
            {
                return;
            }
            shownPanes = visible.ToArray();
            foreach (Control host in paneArea.Controls.Cast<Control>().ToList())
            {
                host.Controls.Clear();
                paneArea.Controls.Remove(host);
                host.Dispose();
            }
            foreach (var pane in visible)
            {
                var host = new Panel { Dock = DockStyle.Right, Width = pane.Width };
                var content = (Control)pane.ContentControl;
                content.Dock = DockStyle.Fill;
                host.Controls.Add(content);
                host.Controls.Add(new Label { Text = pane.Title, Dock = DockStyle.Top });
                paneArea.Controls.Add(host);
            }
            paneArea.Width = visible.Sum(p => p.Width);
        }

        private static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Excel");
            }
        }

        /// <summary>The cells of one sheet, with its pictures drawn over them.</summary>
        private class SheetGrid : DataGridView
        {
            private readonly ExcelWindow window;
            private Worksheet sheet;

            public SheetGrid(ExcelWindow window)
            {
                this.window = window;
                VirtualMode = true;
                AllowUserToAddRows = false;
                AllowUserToDeleteRows = false;
                AllowUserToResizeRows = false;
                RowHeadersWidth = 60;
                RowTemplate.Height = (int)(Range.DefaultRowHeight * PixelsPerPoint);
                CellValueNeeded += (s, e) => e.Value = sheet?.GetCell(e.RowIndex + 1, e.ColumnIndex + 1) == null ? null : (string)Cell(e.RowIndex, e.ColumnIndex).Text;
                CellValuePushed += (s, e) => Try(() => Cell(e.RowIndex, e.ColumnIndex).Formula = e.Value as string ?? string.Empty);
                SelectionChanged += (s, e) => OnSelect();
                Scroll += (s, e) => Invalidate();
                RowPostPaint += (s, e) => e.Graphics.DrawString((e.RowIndex + 1).ToString(), Font, Brushes.Black, e.RowBounds.X + 4, e.RowBounds.Y + 4);
            }

            private Range Cell(int row, int column) => new Range(sheet, row + 1, column + 1, row + 1, column + 1);

            public void Show(Worksheet shown)
            {
                sheet = shown;
                if (sheet == null)
                {
                    RowCount = 0;
                    return;
                }
                var used = sheet.UsedRange;
                // The grid reaches only a little past the used range, at least 26 columns and 50
                // rows, not Excel's 1,048,576 rows by 16,384 columns. It grows on each Show but
                // never shrinks.
                int columns = Math.Max(26, used.Col2 + 5), rows = Math.Max(50, used.Row2 + 20);
                while (ColumnCount < columns)
                {
                    Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Range.ColumnName(ColumnCount + 1), Width = (int)(Range.ColumnWidth * PixelsPerPoint), SortMode = DataGridViewColumnSortMode.NotSortable });
                }
                RowCount = Math.Max(RowCount, rows);
                if (sheet.Selection is Range selection && selection.Row2 <= RowCount && selection.Col2 <= ColumnCount)
                {
                    ClearSelection();
                    CurrentCell = this[sheet.ActiveCell.Col1 - 1, sheet.ActiveCell.Row1 - 1];
                    // At most 5000 cells of a larger selection are highlighted in the grid. The
                    // sheet's own selection is not changed by this.
                    foreach (Range cell in selection.Cells.Cast<Range>().Take(5000))
                    {
                        this[cell.Col1 - 1, cell.Row1 - 1].Selected = true;
                    }
                }
                Invalidate();
            }

            /// <summary>The user's cell selection becomes the sheet's (a rectangle spanning the selected cells).</summary>
            private void OnSelect()
            {
                if (window.syncing || sheet == null || SelectedCells.Count == 0 || CurrentCell == null)
                {
                    return;
                }
                var cells = SelectedCells.Cast<DataGridViewCell>().ToList();
                var range = new Range(sheet, cells.Min(c => c.RowIndex) + 1, cells.Min(c => c.ColumnIndex) + 1, cells.Max(c => c.RowIndex) + 1, cells.Max(c => c.ColumnIndex) + 1);
                Try(() => sheet.SelectRange(range, Cell(CurrentCell.RowIndex, CurrentCell.ColumnIndex)));
            }

            private Rectangle Bounds(Picture p)
            {
                int x = RowHeadersWidth + (int)(p.Left * PixelsPerPoint) - HorizontalScrollingOffset;
                int y = ColumnHeadersHeight + (int)(p.Top * PixelsPerPoint) - FirstDisplayedScrollingRowIndex * RowTemplate.Height;
                return new Rectangle(x, y, (int)(p.Width * PixelsPerPoint), (int)(p.Height * PixelsPerPoint));
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (sheet == null)
                {
                    return;
                }
                var selected = DrawingObjects.Of(sheet.Selection);
                foreach (var picture in sheet.PictureList.ToList())
                {
                    var bounds = Bounds(picture);
                    using (var image = picture.CreateImage())
                    {
                        e.Graphics.DrawImage(image, bounds);
                    }
                    e.Graphics.DrawRectangle(selected.Contains(picture) ? Pens.Red : Pens.Gray, bounds);
                }
            }

            /// <summary>A click on a picture selects it (Ctrl adds it to the selected pictures) instead of cells.</summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                var hit = sheet?.PictureList.LastOrDefault(p => Bounds(p).Contains(e.Location));
                if (hit == null)
                {
                    base.OnMouseDown(e);
                    return;
                }
                Try(() => hit.Select((ModifierKeys & Keys.Control) == 0));
            }
        }
    }
}
