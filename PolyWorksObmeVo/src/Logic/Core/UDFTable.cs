namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// A block of formula texts to write into a sheet from its upper-left cell; empty slots are
    /// skipped. NumFormulas is the total used for progress reports.
    /// </summary>
    public class UDFTable
    {
        public int NumFormulas { get; set; }

        public string[,] Table { get; set; }

        public UDFTable(int numFormulas, string[,] table)
        {
            NumFormulas = numFormulas;
            Table = table;
        }
    }
}
