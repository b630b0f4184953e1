using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Computes formula values ahead of writing the formulas, and hands them to the workbook's
    /// value cache so the cells show them at once instead of querying again.
    /// </summary>
    public class CacheUtil : ICacheUtil
    {
        /// <summary>
        /// How long WaitForCache waits for the cells to take their cached values.
        /// </summary>
        private const int CacheTimeout = 10000;

        public void AddCache(IReportWorkbook workbook, UDFData cacheData)
        {
            workbook.UDF.AddUDFCacheValue(cacheData);
        }

        public Task<UDFData> CreateCacheData(IReportSheet report, IFormula f, int indexCol, int indexRow)
        {
            return CreateCacheData(report, f, indexCol, indexRow, null);
        }

        /// <summary>
        /// A failing evaluation is kept as LastError, with the value the cell shows for it.
        /// </summary>
        public async Task<UDFData> CreateCacheData(IReportSheet report, IFormula f, int indexCol, int indexRow, IInspectorClient client)
        {
            var data = new UDFData { Cell = new RangeSelection(indexRow, indexCol), ReportSheetId = report.Id };
            try
            {
                data.Value = (client == null ? await f.GetValueFunc() : await f.GetValueFunc(client)) ?? string.Empty;
            }
            catch (Exception e)
            {
                data.LastError = e;
                data.Value = IntegrityUtil.CellMessage(e);
            }
            var value = data.Value;
            data.Func = () => value;
            return data;
        }

        /// <summary>
        /// Caches the current values of formulas for the same positions on another sheet, before
        /// that sheet gets a copy of them.
        /// </summary>
        public void SaveCache(IReportWorkbook wb, List<IFormula> formulas, string reportSheetId)
        {
            foreach (var f in formulas)
            {
                var value = f.Value;
                AddCache(wb, new UDFData
                {
                    Cell = new RangeSelection(f.RowIndex, f.ColumnIndex),
                    ReportSheetId = reportSheetId,
                    Value = value,
                    LastError = f.LastError,
                    Func = () => value
                });
            }
        }

        public Task WaitForCache(IReportWorkbook book)
        {
            return WaitForCache(new List<IReportWorkbook> { book });
        }

        /// <summary>
        /// Waits until every cached value was taken by its cell, or the timeout passed.
        /// </summary>
        public async Task WaitForCache(List<IReportWorkbook> newWorkbooks)
        {
            var watch = Stopwatch.StartNew();
            while (newWorkbooks.Any(e => e.UDF.PendingCache > 0) && watch.ElapsedMilliseconds < CacheTimeout)
            {
                await Task.Delay(50);
            }
        }
    }
}
