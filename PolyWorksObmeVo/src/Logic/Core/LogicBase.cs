/*
 * Gives derived logic classes lazy access to the report workbook, falling back to the
 * application's active workbook when none was passed in.
 */
using IReportWorkbook = PolyWorksObmeVo.Logic.Core.IReportWorkbook;
using PolyWorksObmeVo.Polyworks;

namespace PolyWorksObmeVo.Logic.Core
{
    /// <summary>
    /// Class to be inherited by actions.
    /// Holds the active workbook.
    /// </summary>
    public class LogicBase
    {
        private IReportWorkbook _ReportWorkbook;
        private IReportWorkbook _ActiveReportWorkbook;

        public IPolyworksDataSource DataSource { get => ReportWorkbook.DataSource; }
        /// <summary>
        /// The lookup runs only while the cached value is null, and a failed lookup is swallowed
        /// and leaves null, so the next read tries again. Once found, the workbook stays cached
        /// even if another one becomes active.
        /// </summary>
        public IReportWorkbook ReportWorkbook
        {
            get
            {
                if (_ReportWorkbook == null)
                {
                    try
                    {
                        _ReportWorkbook = ObmeVoApp.App.ActiveWorkbook;
                    }
                    catch
                    {
                        _ReportWorkbook = null;
                    }
                }
                return _ReportWorkbook;
            }
            private set { }
        }
        /// <summary>
        /// Falls back the same way as ReportWorkbook but caches separately, so the two can refer to
        /// different workbooks when both are passed to the constructor.
        /// </summary>
        public IReportWorkbook ActiveReportWorkbook
        {
            get
            {
                if (_ActiveReportWorkbook == null)
                {
                    try
                    {
                        _ActiveReportWorkbook = ObmeVoApp.App.ActiveWorkbook;
                    }
                    catch
                    {
                        _ActiveReportWorkbook = null;
                    }
                }
                return _ActiveReportWorkbook;
            }
            private set { }
        }

        public LogicBase(IReportWorkbook report, IReportWorkbook active)
        {
            _ReportWorkbook = report;
            _ActiveReportWorkbook = active;
        }

        public LogicBase(IReportWorkbook report)
        {
            _ReportWorkbook = report;
        }

        public LogicBase() { }
    }
}
