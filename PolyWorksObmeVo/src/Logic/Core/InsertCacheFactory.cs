/*
 * Builds an InsertCache for one workbook and sheet, backed by CacheUtil. Callers add formulas one
 * at a time, then call Insert once. Insert writes the whole collected block in a single sheet
 * call, anchored at the smallest row and column.
 */
using PolyWorksObmeVo.Polyworks;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    public class InsertCacheFactory : IInsertCacheFactory
    {
        public IInsertCache Create(IReportWorkbook workbook, IReportSheet sheet)
        {
            return new InsertCache(workbook, sheet, new CacheUtil());
        }
    }

    /// <summary>
    /// Computes and caches each formula's value as it is added, then writes all formulas as one
    /// table and waits for the cells to take their cached values.
    /// </summary>
    public class InsertCache : IInsertCache
    {
        private IReportWorkbook Workbook { get; set; }
        private IReportSheet Sheet { get; set; }
        private ICacheUtil Cache { get; set; }
        private UDFTableCreatorHelper Table { get; } = new UDFTableCreatorHelper();

        public InsertCache(IReportWorkbook workbook, IReportSheet sheet, ICacheUtil cache)
        {
            Workbook = workbook;
            Sheet = sheet;
            Cache = cache;
        }

        public async Task AddFormula(IFormula formula, int rowIndex, int colIndex, IInspectorClient client)
        {
            var data = await Cache.CreateCacheData(Sheet, formula, colIndex, rowIndex, client);
            Cache.AddCache(Workbook, data);
            // The cell text carries the computed value or error as its IFERROR fallback, so it
            // matches the value just cached.
            Table.Add(formula.ToStringMacroIferror(data.Value, data.LastError), rowIndex, colIndex);
        }

        public async Task Insert(bool calculateMergCells)
        {
            // With no formulas, the table helper's Min would throw on its empty list, so nothing
            // is written.
            if (Table.GetFormulasCount() == 0)
            {
                return;
            }
            await Sheet.InsertUDFTableAsync(Table.Create(), Table.GetInitColIndex(), Table.GetInitRowIndex(), calculateMergCells);
            // Returns once the cells took their cached values, or when CacheUtil's timeout runs
            // out.
            await Cache.WaitForCache(Workbook);
        }

        public int GetFormulasCount()
        {
            return Table.GetFormulasCount();
        }
    }
}
