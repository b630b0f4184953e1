using PolyWorksObmeVo.Controller.Forms;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// Small window that follows the selection of the active sheet: the selected cells are shown
    /// and may be typed; OK raises OnOk, and the controller closes the window once the cells are
    /// accepted. It picks a range, or one cell for the given piece.
    /// </summary>
    public partial class SelectCellsForm : Form, ISelectCellsForm
    {
        private static readonly Regex CellOrRange = new Regex(@"^\$?[A-Za-z]{1,3}\$?\d+(:\$?[A-Za-z]{1,3}\$?\d+)?$");

        public event EventHandler OnOk;
        public event EventHandler OnCancel;
        public event EventHandler OnTyping;
        public event EventHandler OnFormClosedEvent;

        public bool IsMaxRangeSelected { get; set; }

        private bool MultipleCells { get; set; }
        private string PieceToReport { get; set; }
        private SelectCellsLangModel LangModel { get; set; }
        private bool Rendering { get; set; }

        public SelectCellsForm(bool multipleCells, string pieceToReport)
        {
            InitializeComponent();
            MultipleCells = multipleCells;
            PieceToReport = pieceToReport;
            FormClosed += (s, e) => OnFormClosedEvent?.Invoke(this, e);
        }

        public void SetLangModel(SelectCellsLangModel model)
        {
            LangModel = model;
            Text = MultipleCells ? model.FormTitleSelectCells : model.FormTitleSelectCell;
            lblSelect.Text = MultipleCells ? model.LblSelectSourceCells : string.Format(model.LblSelectCellFor, PieceToReport);
            btnOk.Text = model.BtnOK;
            btnCancel.Text = model.BtnCancel;
        }

        /// <summary>
        /// Shows the selection and starts reporting what the user types.
        /// </summary>
        public void Init(string selectedCells)
        {
            Render(selectedCells);
            tbCells.TextChanged -= TbCells_TextChanged;
            tbCells.TextChanged += TbCells_TextChanged;
        }

        /// <summary>
        /// Shows a selection made in the sheet; this is not reported as typing.
        /// </summary>
        public void Render(string selectedCells)
        {
            Rendering = true;
            tbCells.Text = selectedCells;
            Rendering = false;
            lblWarning.Visible = false;
        }

        public void RenderInfo(string selectedCells)
        {
            lblWarning.Text = selectedCells;
            lblWarning.Visible = true;
        }

        /// <summary>
        /// A range (or several, comma separated) when several cells are picked, otherwise one
        /// cell. A refused selection shows the warning.
        /// </summary>
        public bool ValidateInfo(string selectedCells)
        {
            string[] areas = (selectedCells ?? string.Empty).Split(',');
            bool valid = MultipleCells
                ? areas.All(a => CellOrRange.IsMatch(a.Trim()))
                : areas.Length == 1 && CellOrRange.IsMatch(areas[0].Trim()) && !areas[0].Contains(":");
            if (!valid)
            {
                RenderInfo(MultipleCells ? LangModel.WarningValidRange : LangModel.WarningValidCells);
            }
            return valid;
        }

        public string GetInputText()
        {
            return tbCells.Text;
        }

        public void Show(IExcelNativeWindow parentForm)
        {
            Show((IWin32Window)parentForm.NativeWindow);
        }

        private void TbCells_TextChanged(object sender, EventArgs e)
        {
            if (!Rendering)
            {
                OnTyping?.Invoke(tbCells, e);
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            OnOk?.Invoke(this, e);
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            OnCancel?.Invoke(this, e);
        }
    }
}
