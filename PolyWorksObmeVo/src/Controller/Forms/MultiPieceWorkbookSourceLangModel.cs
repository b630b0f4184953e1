namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Class for model for the source controller.
    /// </summary>
    public class MultiPieceWorkbookSourceLangModel
    {
        /// <summary>
        /// Title form.
        /// </summary>
        public string FormTitle { get; set; }
        /// <summary>
        /// Button confirm.
        /// </summary>
        public string BtnConfirm { get; set; }
        /// <summary>
        /// Button cancel.
        /// </summary>
        public string BtnCancel { get; set; }
        /// <summary>
        /// Warning no data.
        /// </summary>
        public string DescriptionNoData { get; set; }
        /// <summary>
        /// Warning no pieces.
        /// </summary>
        public string DescriptionNoPieces { get; set; }
    }
}
