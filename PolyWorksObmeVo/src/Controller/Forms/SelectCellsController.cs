/*
 * Lets the user pick a cell range in the active sheet through a form that mirrors the sheet
 * selection. Open builds the form or takes one, hooks its events, and subscribes to the sheet's
 * selection changes, which re-render the form. Text typed in the form is pushed back to the sheet
 * as a selection. In single-cell mode every selection is cut down to its first cell. OK validates
 * the current selection, stores it in SelCells and raises OnOk; closing detaches the sheet handler
 * and raises OnClosed.
 */
using System;
using System.Drawing;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Resources;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Controller.Factory;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class SelectCellsController : ISelectCellsController
    {
        private IReportWorkbook Workbook { get; set; }

        private ISelectCellsForm Form { get; set; }

        /// <summary>
        /// Read on every access, so subscribing and unsubscribing each act on whichever sheet is
        /// active at that moment.
        /// </summary>
        private IReportSheet ActiveSheet { get { return Workbook.ActiveSheet; } }

        private IViewFactory Factory { get; set; }

        public bool MultipleCells { get; set; }
        
        private string PieceToReport { get; set; }
        
        public event EventHandler OnClosed;
        
        public event EventHandler OnOk;

        /// <summary>
        /// The first constructor leaves this at (0,0); Open places the form 50 further along each
        /// axis.
        /// </summary>
        private Point InitialLocation;

        public string SelCells { get; set; }

        public SelectCellsController(IViewFactory factory, IReportWorkbook book) 
        {
            this.Factory = factory;
            Workbook = book;
            Form = null;
            MultipleCells = true;
            PieceToReport = "";
        }

        public SelectCellsController(string cells, Point location, IReportWorkbook book, IViewFactory factory)
        {
            this.Factory = factory;
            Form = null;
            InitialLocation = location;
            SelCells = cells;
            MultipleCells = true;
            PieceToReport = "";
            Workbook = book;
        }

        public SelectCellsController(string cells, Point location, bool multipleCells, string piece2Report , IReportWorkbook book, IViewFactory factory)
        {
            this.Factory = factory;
            Form = null;
            InitialLocation = location;
            SelCells = cells;
            MultipleCells = multipleCells;
            PieceToReport = piece2Report;
            Workbook = book;
        }

        /// <summary>
        /// Needs Factory; the form is built with the single or multiple cell mode and the piece
        /// text.
        /// </summary>
        public void Open(IExcelNativeWindow parentForm)
        {
            var view = Factory.CreateSelectCellsForm(MultipleCells, PieceToReport);
            Open(view, parentForm);
        }

        public void Open(ISelectCellsForm form, IExcelNativeWindow parentForm)
        {
            try
            {
                Form = form;
                OnOpenEvents();
                ActiveSheet.OnSelectionChanged += Selection_Change;
                // Collapses the existing selection before Form_OnLoad reads it into the form.
                if (!MultipleCells)
                {
                    SelectOnlyOneCell();
                }
                Form.Location = new Point(InitialLocation.X + 50, InitialLocation.Y + 50);
                Form.Show(parentForm);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling this again on the same form keeps
        /// one subscription per event.
        /// </summary>
        public void OnOpenEvents()
        {
            Form.OnFormClosedEvent -= Form_OnClosed;
            Form.OnFormClosedEvent += Form_OnClosed;

            Form.OnOk -= Form_OnOk;
            Form.OnOk += Form_OnOk;

            Form.OnCancel -= Form_OnCancel;
            Form.OnCancel += Form_OnCancel;

            Form.Load -= Form_OnLoad;
            Form.Load += Form_OnLoad;

            Form.SetLangModel(GetLangModel());
            
        }

        private SelectCellsLangModel GetLangModel()
        {
            return new SelectCellsLangModel()
            {
                FormTitleSelectCells = language.RL0097,
                FormTitleSelectCell = language.RL0098,
                BtnOK = language.RL0016,
                BtnCancel = language.RL0011,
                LblSelectSourceCells = language.RL0074,
                LblSelectCellFor = language.RL0099,
                WarningValidRange = language.RL0100,
                WarningValidCells = language.RL0101
            };
        }

        /// <summary>
        /// Form is null afterwards, so Open must run again before any handler uses it.
        /// </summary>
        public void Destroy()
        {
            Form.Dispose();
            Form = null;
        }

        private void Form_OnLoad(object sender, EventArgs e)
        {
            Form.Init(GetSelectedCells());
            Form.OnTyping -= Form_OnTyping;
            Form.OnTyping += Form_OnTyping;
        }

        private void Form_OnTyping(object sender, EventArgs e)
        {
            // The typed text is read by reflection from the sender's Text property, so the sender
            // must expose one.
            string range = sender.GetType().GetProperty("Text").GetValue(sender).ToString();
            try
            {
                // Detaching around SelectRange keeps the selection made from the typed text from
                // re-rendering the form while the user types. An invalid range throws from
                // SelectRange and is ignored.
                ActiveSheet.OnSelectionChanged -= Selection_Change;
                ActiveSheet.SelectRange(range);
                ActiveSheet.OnSelectionChanged += Selection_Change;
            } 
            catch (Exception)
            {
                // The range isn't valid
            }
        }

        /// <summary>
        /// GetSelectedCells is read again after validation, so SelCells holds the sheet selection
        /// at that moment.
        /// </summary>
        private void Form_OnOk(object sender, EventArgs e)
        {
            if (Form.ValidateInfo(GetSelectedCells()))
            {
                SelCells = GetSelectedCells();
                OnOk?.Invoke(this, e);
                Form.Close();
            }
        }

        private void Form_OnCancel(object sender, EventArgs e)
        {
            Form.Close();
        }

        private void Form_OnClosed(object sender, EventArgs e = null)
        {
            ActiveSheet.OnSelectionChanged -= Selection_Change;
            OnClosed?.Invoke(this, e);
        }

        /// <summary>
        /// Render failures are ignored so that a selection change never throws back into the
        /// sheet's event.
        /// </summary>
        private void Selection_Change(object x, EventArgs e)
        {
            try
            {
                Form.Render(GetSelectedCells());
                if (!MultipleCells)
                {
                    SelectOnlyOneCell();
                }
            }
            catch (Exception)
            {
            }
        }

        private string GetSelectedCells()
        {
            try
            {
                var sheet = Workbook.ActiveSheet;
                var selected = sheet.GetSelection();
                // In single-cell mode a merged selection such as "B2:D4" reports only "B2"; any
                // failure yields " -".
                if (!MultipleCells && sheet.IsMergedCell(sheet.ParseRange(selected)))
                {
                    selected = selected.Split(':')[0];
                }
                return selected;
            }
            catch (Exception)
            {
                return " -";
            }
        }

        /// <summary>
        /// Keeps the text before the first colon and reselects it: "A1:C4" becomes "A1", and "A1"
        /// stays unchanged.
        /// </summary>
        private void SelectOnlyOneCell()
        {
            var sheet = Workbook.ActiveSheet;
            var selected = sheet.GetSelection().Split(':')[0];
            sheet.SelectRange(selected);
        }
    }
}
