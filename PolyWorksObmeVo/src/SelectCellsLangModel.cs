/*
 * Holds the localized text for a cell-selection form: two titles, one for one cell and one for
 * several cells, plus button captions, prompt labels and two range-validation warnings.
 */
using ExcelDna.Integration;

public class SelectCellsLangModel
{
    public string FormTitleSelectCell { get; set; }

    public string FormTitleSelectCells { get; set; }

    public string BtnOK { get; set; }

    public string BtnCancel { get; set; }

    public string LblSelectSourceCells { get; set; }

    public string LblSelectCellFor { get; set; }

    public string WarningValidRange { get; set; }

    public string WarningValidCells { get; set; }
}
