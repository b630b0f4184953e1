namespace PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece
{
    /// <summary>
    /// Progress of a piece replacement over a workbook: which sheet is processed (zero-based) out
    /// of how many, and how many of that sheet's formulas are done.
    /// </summary>
    public class ReplaceProgress
    {
        public int SheetCount { get; private set; }

        public string SheetId { get; set; }

        public int IndexProcessedSheet { get; set; }

        public int FormulasProcessedSheet { get; set; }

        public int TotalFormulasSheet { get; set; }

        public ReplaceProgress(int sheetCount)
        {
            SheetCount = sheetCount;
        }

        /// <summary>
        /// Finished sheets count whole and the current one by its share of done formulas; for
        /// example the second of 4 sheets with half its formulas done gives 37.
        /// </summary>
        public int CalcProgressPercent()
        {
            if (SheetCount <= 0)
            {
                return 100;
            }
            double sheetPart = TotalFormulasSheet > 0 ? (double)FormulasProcessedSheet / TotalFormulasSheet : 0;
            return (int)((IndexProcessedSheet + sheetPart) * 100 / SheetCount);
        }

        public ReplaceProgress Copy()
        {
            return (ReplaceProgress)MemberwiseClone();
        }
    }
}
