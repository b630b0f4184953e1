namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Class for the Multipieces form lang model.
    /// </summary>
    public class MultiPieceWorkbookLangModel
    {
        /// <summary>
        /// Title of the form.
        /// </summary>
        public string FormTitle { get; set; }
        /// <summary>
        /// Source label.
        /// </summary>
        public string LblSourceSheet { get; set; }
        /// <summary>
        /// New workbook label.
        /// </summary>
        public string LblNewWorkbooks { get; set; }
        /// <summary>
        /// Text for button create workbook.
        /// </summary>
        public string BtnCreateWorkbooks { get; set; }
        /// <summary>
        /// Text for button cancel.
        /// </summary>
        public string BtnCancel { get; set; }
        /// <summary>
        /// Text for button close.
        /// </summary>
        public string BtnClose { get; set; }
        /// <summary>
        /// Pieces to report column.
        /// </summary>
        public string PiecesToReport { get; set; }
        /// <summary>
        /// New sheet names column.
        /// </summary>
        public string NewSheetNames { get; set; }
        /// <summary>
        /// Status column text.
        /// </summary>
        public string ColumnStatus { get; set; }
        /// <summary>
        /// Text of the source info.
        /// </summary>
        public string SourceInfoAll { get; set; }
        /// <summary>
        /// text of the source info.
        /// </summary>
        public string SourceInfoSpecific { get; set; }
        /// <summary>
        /// Text for when in one sheet there are not data to report.
        /// </summary>
        public string WarningSheetNoData { get; set; }
        /// <summary>
        /// Text for when the project has out of range.
        /// </summary>
        public string WarningNoData { get; set; }
        /// <summary>
        /// Text to warning limit of pieces.
        /// </summary>
        public string WarningManyPieces { get; set; }
        /// <summary>
        /// Warning not the same project.
        /// </summary>
        public string WarningNotConnectedProject { get; set; }
        /// <summary>
        /// Text for warning of no data in Source data.
        /// </summary>
        public string DescriptionNoData { get; set; }
        /// <summary>
        /// Text for warning of the source without pieces.
        /// </summary>
        public string DescriptionNoPieces { get; set; }
        /// <summary>
        /// Text for error tooltip.
        /// </summary>
        public string ErrorTooltip { get; set; }
        /// <summary>
        /// Text for warning when pieces was refreshed and have out of range.
        /// </summary>
        public string WarningOutOfRange { get; set; }
    }
}
