using System.Collections.Generic;
using System.Linq;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Collects formula texts at zero-based sheet positions and builds the smallest UDFTable that
    /// holds them all, anchored at the upper-left position; positions between them stay empty.
    /// </summary>
    public class UDFTableCreatorHelper
    {
        private List<KeyValuePair<string, RangeSelection>> Formulas { get; } = new List<KeyValuePair<string, RangeSelection>>();

        public void Add(string formula, int row, int col)
        {
            Formulas.Add(new KeyValuePair<string, RangeSelection>(formula, new RangeSelection(row, col)));
        }

        public int GetFormulasCount()
        {
            return Formulas.Count;
        }

        public int GetInitRowIndex()
        {
            return Formulas.Min(e => e.Value.IndexFirstRow);
        }

        public int GetInitColIndex()
        {
            return Formulas.Min(e => e.Value.IndexFirstColumn);
        }

        public UDFTable Create()
        {
            int firstRow = GetInitRowIndex();
            int firstCol = GetInitColIndex();
            var table = new string[Formulas.Max(e => e.Value.IndexFirstRow) - firstRow + 1, Formulas.Max(e => e.Value.IndexFirstColumn) - firstCol + 1];
            foreach (var f in Formulas)
            {
                table[f.Value.IndexFirstRow - firstRow, f.Value.IndexFirstColumn - firstCol] = f.Key;
            }
            return new UDFTable(Formulas.Count, table);
        }
    }
}
