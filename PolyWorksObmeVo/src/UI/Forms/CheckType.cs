namespace PolyWorksObmeVo.UI.Forms
{
    /// <summary>
    /// State of a header check box. The integer value travels in CheckBoxHeaderCellEventArgs and
    /// is written into the rows' check box cells, so Unchecked is 0 and Checked is 1.
    /// </summary>
    public enum CheckType
    {
        Unchecked = 0,
        Checked = 1,
        Indeterminate = 2,
        CheckedDisabled = 3
    }

    /// <summary>
    /// Raised when the check box drawn in a column header is clicked.
    /// </summary>
    public delegate void CheckBoxHeaderClickHandler(CheckBoxHeaderCellEventArgs e);
}
