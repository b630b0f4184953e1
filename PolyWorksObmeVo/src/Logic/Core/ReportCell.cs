namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// A sheet cell holding an add-in formula: zero-based position, formula text, sheet id and the
    /// value it shows.
    /// </summary>
    public class ReportCell
    {
        public int IndexColumn { get; set; }

        public int IndexRow { get; set; }

        public string Formula { get; set; }

        public string SheetId { get; set; }

        public object Value { get; set; }
    }
}
