/*
 * Records how many formulas have been processed on each sheet, keeping only the latest value per
 * sheet id, and adds those values into one total.
 */
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece
{
    internal class SheetsUDFCounter
    {
        private Dictionary<string, int> Counts { get; set; }
        public SheetsUDFCounter()
        {
            Counts = new Dictionary<string, int>();
        }

        /// <summary>
        /// Overwrites any earlier count for the same sheet, so repeated progress reports for a
        /// sheet count once. Calls with a null or empty sheet id are ignored.
        /// </summary>
        public void SaveCount(string sheetId, int numFormulasProcessed)
        {
            if (string.IsNullOrEmpty(sheetId))
            {
                return;
            }

            if (Counts.ContainsKey(sheetId))
            {
                Counts[sheetId] = numFormulasProcessed;
            }
            else
            {
                Counts.Add(sheetId, numFormulasProcessed);
            }
        }

        /// <summary>
        /// Adds the stored count of every sheet; it returns 0 when nothing has been saved.
        /// </summary>
        public int CalcCount()
        {
            int numTotalFormulas = 0;
            foreach (var count in Counts)
            {
                numTotalFormulas += count.Value;
            }
            return numTotalFormulas;
        }

        public void Reset()
        {
            Counts.Clear();
        }

    }
}
