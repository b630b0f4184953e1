/*
 * Exposes the worksheet functions as methods. Each one builds a formula object from its arguments
 * and passes it to Register, which stamps the report sheet id, attaches the registration and
 * integrity filters, seeds any value cached for the calling cell and registers the formula on the
 * RTD server. The Inspector client, the pending-registration service and the filters are shared by
 * every formula this instance creates. RegisterPendingUDF starts a pending registration and waits
 * until it finishes or times out.
 */
using PolyWorksObmeVo.Polyworks;
using PWInspector.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// UDF Methods used by Excel
    /// </summary>
    public class InspectorUDF : IInspectorUDF
    {
        public event EventHandler<IFormula> OnRegistration;
        public event EventHandler<IFormula> OnUnRegistration;

        /// <summary>
        /// RTD that contains all the Formulas
        /// </summary>
        private IRTDServer RTD { get; set; }

        /// <summary>
        /// Pull data throu the polyworks api
        /// </summary>
        public IInspectorClient InspectorCached { get; set; }

        /// <summary>
        /// Reads and writes go straight to the shared client, so assigning a new data source here
        /// changes it for every formula already built on InspectorCached.
        /// </summary>
        public IPolyworksDataSource Api { get { return InspectorCached.Api; } set { InspectorCached.Api = value; } }

        /// <summary>
        /// Decorator for getting the value of the cell
        /// </summary>
        public IFormulaExecutionFilter FilterIntegrity { get; set; }

        /// <summary>
        /// Decorator for getting the value of the cell
        /// </summary>
        public IFormulaExecutionFilter FilterRegistration { get; set; }

        /// <summary>
        /// Decorator for gettin the value of the cell if there is a new value pending from Polyworks
        /// </summary>
        public CustomValueFilter FilterCacheValue { get; set; }

        public bool Async { get { return InspectorCached.Async; } set { InspectorCached.Async = value; } }

        public IReportData ReportData { get; set; }

        /// <summary>
        /// Without a cache filter, as after the second constructor, this returns 0, and the empty
        /// setter discards any assignment.
        /// </summary>
        public int PendingCache
        {
            get
            {
                if (FilterCacheValue == null)
                    return 0;

                return FilterCacheValue.PendingCacheCount;
            }
            private set { }
        }


        private IPendingRegistration Registration { get; set; }

        /// <summary>
        /// Builds the full setup itself: a new client over the given data source, a new RTD server,
        /// fresh filters, a ReportData, and forwarding of the RTD events.
        /// </summary>
        public InspectorUDF(IPolyworksDataSource api, IPendingRegistration pendingRegistration)
        {

            InspectorCached = new InspectorClient(api);
            RTD = new RTDObservable();

            Registration = pendingRegistration;
            FilterIntegrity = new IntegrityFilter();
            FilterRegistration = new RegistrationFilter(Registration);
            FilterCacheValue = new CustomValueFilter(); //Filter for get and set value that are available form previous executions

            // These subscriptions are what make OnRegistration and OnUnRegistration fire; the
            // second constructor subscribes to nothing, so an instance built that way does not
            // raise them.
            RTD.OnRegistration += RTD_OnRegistration;
            RTD.OnUnregistration += RTD_OnUnregistration;

            this.ReportData = new ReportData();
        }

        private void RTD_OnUnregistration(object sender, IFormula e)
        {
            OnUnRegistration?.Invoke(this, e);
        }

        private void RTD_OnRegistration(object sender, IFormula e)
        {
            OnRegistration?.Invoke(this, e);
        }

        /// <summary>
        /// Uses the given client, RTD server and pending registration but creates no filters and no
        /// ReportData, so FilterCacheValue stays null and the cache methods do nothing.
        /// </summary>
        public InspectorUDF(IInspectorClient inspectorCached, IRTDServer rtd, IPendingRegistration pending)
        {
            InspectorCached = inspectorCached;
            RTD = rtd;
            Registration = pending;
        }


        /// <summary>
        /// Stores a value for a cell so a later Register call for the same sheet, column and row
        /// can start the formula with it; when there is no cache filter the value is dropped.
        /// </summary>
        public void AddUDFCacheValue(UDFData data)
        {
            if (FilterCacheValue != null)
            {
                FilterCacheValue.AddCacheValue(data);
            }
        }

        /// <summary>
        /// Each UDF_ method packs its arguments in the order that the formula class later reads
        /// them back by index; the table function passes its column and row as ints.
        /// </summary>
        public object UDF_PW_ProjectProperty(string workspace, string project, string property, CallerData cell)
        {
            var udf = new PW_ProjectProperty(InspectorCached, new object[] { workspace, project, property });
            return Register(udf, cell);
        }

        public object UDF_PW_PieceProperty(string workspaceID, string projectID, string pieceID, string propertyID, CallerData cell)
        {
            var udf = new PW_PieceProperty(InspectorCached, new object[] { workspaceID, projectID, pieceID, propertyID });
            return Register(udf, cell);
        }


        public object UDF_PW_ObjectProperty(string workspaceID, string projectID, string pieceID, string object_, string propertyName, CallerData cell)
        {
            var udf = new PW_ObjectProperty(InspectorCached, new object[] { workspaceID, projectID, pieceID, object_, propertyName });
            return Register(udf, cell);
        }

        public object UDF_PW_ControlPropertyFromObject(string workspaceID, string projectID, string pieceID, string object_, string controlID, string property, CallerData cell)
        {
            var udf = new PW_ControlPropertyFromObject(InspectorCached, new object[] { workspaceID, projectID, pieceID, object_, controlID, property });
            return Register(udf, cell);
        }

        public object UDF_PW_ControlPropertyFromControlView(string workspace, string project, string piece, string controlview, string control, string property, CallerData cell)
        {
            var udf = new PW_ControlPropertyFromControlView(InspectorCached, new object[] { workspace, project, piece, controlview, control, property });
            return Register(udf, cell);
        }

        public object UDF_PW_ReportTableValue(string workspace, string project, string piece, string tableid, int colIndex, int rowIndex, CallerData cell)
        {
            var udf = new PW_ReportTableValue(InspectorCached, new object[] { workspace, project, piece, tableid, colIndex, rowIndex });
            return Register(udf, cell);
        }


        /// <summary>
        /// Sets listener on pending registration
        /// </summary>
        public async Task RegisterPendingUDF(List<PendingFormula> pendingFormulas, IPendingFormulaCreator creator = null)
        {
            // The handlers set these flags and the loop polls them every 50 ms, so completion is
            // noticed up to 50 ms late; if both events have fired by the time of a check, the
            // timeout branch still throws.
            bool finish = false;
            bool timeout = false;

            EventHandler ef = (s, e) => { finish = true; };
            EventHandler et = (s, e) => { timeout = true; };

            try
            {
                Registration.OnFinish += ef;
                Registration.OnTimeout += et;

                // The handlers are attached before listening starts, so an event raised during
                // ListenPendingRegistration itself is still caught.
                Registration.ListenPendingRegistration(pendingFormulas, creator);

                while (!finish && !timeout)
                {
                    await Task.Delay(50);
                }

                if (timeout)
                {
                    throw new Exception("Peding Registration timeout error");
                }
            }
            finally
            {
                // Detaching in finally removes lambdas that capture this call's local flags from
                // the shared Registration, whether the call ended by finishing, by a timeout or by
                // an exception.
                Registration.OnFinish -= ef;
                Registration.OnTimeout -= et;
            }
        }


        public List<IFormula> GetFormulas()
        {
            return RTD.GetFormulas();
        }

        /// <summary>
        /// Two separate caches exist: this one clears the client's cached Inspector data, while
        /// ClearUDFCache drops only the per-cell values held by the cache filter.
        /// </summary>
        public void ClearDataSourceCache()
        {
            InspectorCached.ClearCache();
        }

        public void ClearUDFCache()
        {
            if (FilterCacheValue != null)
            {
                FilterCacheValue.ClearCache();
            }
        }

        /// <summary>
        /// Register formula on RTD: [this means that once the function is registered, excel will trigger the function after a few seconds]
        /// </summary>
        private object Register(PWFormula udf, CallerData cell)
        {
            //You always need to get the sheetId 
            udf.ReportSheetId = ReportData.FindSheetId(cell);
            udf.AddFilter(FilterRegistration);
            udf.AddFilter(FilterIntegrity);

            var sheetId = udf.ReportSheetId;
            // The cache filter takes the column before the row, whereas the registration filter's
            // calls take the row before the column; keep the argument order per API.
            int indexCol = cell.ColumnFirst;
            int indexRow = cell.RowFirst;

            if (FilterCacheValue != null)
            {
                // When a value is cached for this cell, it is taken through ConsumeCache and
                // becomes the formula's starting value; a cached null is turned into an empty
                // string.
                if (FilterCacheValue.ContainsCache(sheetId, indexCol, indexRow))
                {
                    udf.Value = FilterCacheValue.ConsumeCache(sheetId, indexCol, indexRow);
                    if (udf.Value == null)
                        udf.Value = "";
                }
            }

            return RTD.Register(udf, cell);
        }
    }
}
