/*
 * Updates report topics one at a time, then refreshes each formula topic's IFERROR macro through
 * an IExcelTask runner and raises OnProgress. A topic whose update throws is logged and still gets
 * its macro refresh and its progress event. This means a failure does not shorten the count the
 * caller sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Logic
{
    public class UpdateAlgorithm: IUpdateAlgorithm
    {
        public event EventHandler<ProgressUpdate> OnProgress;
        private IIFErrorMacro IfErrorMacro { get; set; }
        private IExcelTask ExcelTask { get; set; }

        public WorkbookContext WorkbookContext { get; set; }

        public UpdateAlgorithm(IIFErrorMacro macro, IExcelTask exceltask = null)
        {
            IfErrorMacro = macro;
            ExcelTask = exceltask ?? new ExcelTask();
        }

        /// <summary>
        /// Cancellation is checked only before each topic; a topic already started runs to its end.
        /// With 3 topics, the events carry 1/3, 2/3 and 3/3.
        /// </summary>
        public async Task Update(List<IReportObject> topics, CancellationToken token = new CancellationToken())
        {
            int index = 0;
            foreach (var topic in topics)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }
                try
                {
                    try
                    {
                        await topic.UpdateAsync();
                    }
                    catch(Exception e)
                    {
                        Log.LogEntry(e);
                    }
                }
                finally
                {
                    // This sits in finally so that a failed update still refreshes the macro and
                    // counts toward progress.
                    await UpdateMacro(topic);

                    index++;
                    NotifyUpdate(new ProgressUpdate()
                    {
                        IndexProgress = index,
                        TotalProgress = topics.Count,
                        Current = topic
                    });
                }
            }
        }

        private async Task UpdateMacro(IReportObject topic)
        {
            try
            {
                // Only PWFormula topics get a macro refresh. It runs through ExcelTask, and its
                // failures are logged instead of stopping the loop.
                if (topic is PWFormula)
                {
                    await ExcelTask.Run(() =>
                    {
                        IfErrorMacro.UpdateMacro(topic as PWFormula);
                        return;
                    });
                }
            }
            catch (Exception e)
            {
                Log.LogEntry(e);
            }
        }

        private void NotifyUpdate(ProgressUpdate e)
        {
            OnProgress?.Invoke(this, e);
        }
    }
}
