/*
 * Wraps an inspection REST API behind asynchronous getters for workspaces, projects, pieces,
 * measurement objects, control views, dimensions and reports. Each getter puts its API call in a
 * delegate, passes it through FilterTime for optional timing, and runs it on a shared TaskPool
 * capped at 30 tasks. Some getters narrow a polymorphic result list to one subtype, or fetch items
 * one by one to find the ones that respond. A separate path listens for push notifications over a
 * WebSocket address derived from the REST base address. It tracks whether the open project is
 * saved and raises change, save and load events once a first status is known. Piece switching and
 * project saving go through an InspectorWrapper instead of HTTP.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IMOpenAPI;
using WebSocket4Net;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using PolyWorksObmeVo.Util;
using System.Diagnostics;
using LanroVel.Inspector;

namespace PolyWorksObmeVo.Polyworks
{
    public class DataSourceRestApi : IPolyworksDataSource
    {
        /// <summary>
        /// Starts as Undefined and is changed only by notification handling or StopListening;
        /// StartListening waits for it to leave Undefined.
        /// </summary>
        public SaveStatus SaveStatus { get; private set; }

        /// <summary>
        /// Upper bound, in milliseconds, on StartListening's polling loop; the loop counts 50 ms
        /// steps rather than measuring real elapsed time.
        /// </summary>
        public int TimeoutMilis { get; set; }

        /// <summary>
        /// Reads and writes the HTTP client's base address directly, so HttpClient must exist
        /// before this property is used.
        /// </summary>
        public Uri URIBase
        {
            get
            {
                return HttpClient.BaseAddress;
            }
            set
            {
                HttpClient.BaseAddress = value;
            }
        }

        public string DataSourceName { get; set; }


        private string SourceVersion { get; set; }
        /// <summary>
        /// API client built over the same HttpClient, so changing URIBase also redirects every Api
        /// call.
        /// </summary>
        private IInspectorUserData Api { get; set; }
        private Client HttpClient { get; set; }
        /// <summary>
        /// Runs every delegate built by the getters; constructed with MaxSize 30.
        /// </summary>
        private TaskPool Pool { get; set; }
        private PushNotificationsManager Notifications { get; set; }
        /// <summary>
        /// Builds the filter expressions sent with piece-template and report-item queries.
        /// </summary>
        private readonly QueryFilters filters;
        private readonly QueryFields fields;
        private bool IsListening { get; set; }
        /// <summary>
        /// Set to false in the constructor, so FilterTime returns delegates unchanged unless this
        /// is set to true.
        /// </summary>
        private bool MeasureTime { get; set; }
        private InspectorWrapper Inspector { get; set; }

        /// <summary>
        /// Raised for every notification once SaveStatus is known, after any more specific event.
        /// </summary>
        public event EventHandler OnMessage;

        public event EventHandler OnMessageChange;

        public event EventHandler OnMessageLoad;

        public event EventHandler OnMessageSave;




        /// <summary>
        /// Sets defaults for every collaborator. HttpClient is assigned before URIBase because the
        /// URIBase setter writes through to it. SaveStatus starts as Undefined so StartListening
        /// can tell when a first notification has arrived, and TimeoutMilis starts at 10000.
        /// </summary>
        public DataSourceRestApi(string sourceVersion)
        {
            SourceVersion = sourceVersion;
            Client httpClient = new Client();
            this.HttpClient = httpClient;
            
            Api = new InspectorUserData(httpClient);
            URIBase = new Uri("http://localhost/TestRestinspector/api/v1/");
            Pool = new TaskPool() { MaxSize = 30, Enable = true };
            DataSourceName = "Inspector";
            IsListening = false;
            Notifications = new PushNotificationsManager();
            SaveStatus = SaveStatus.Undefined;
            TimeoutMilis = 10000;
            filters = new QueryFilters();
            fields = new QueryFields();
            MeasureTime = false;
            Inspector = new InspectorWrapper();
        }
        

        public virtual string GetDataSourceName()
        {
            return DataSourceName;
        }

        /// <summary>
        /// Lists workspaces, optionally narrowed by a server-side filter and field selection; any
        /// exception from the API propagates to the caller.
        /// </summary>
        public virtual async Task<List<Workspace>> GetWorkspaces(string filter = null, string fields = null)
        {
            Func<Task<List<Workspace>>> AllTask = async () =>
            {
                try
                {
                    return await Api.WorkspacesGet(filter, fields);
                }
                catch (Exception)
                {
                    throw;
                }
            };

            AllTask = FilterTime(AllTask, "GetWorkspaces");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<Workspace> GetWorkspace(string idws)
        {
            Func<Task<Workspace>> Task = async () =>
            {
                return await Api.WorkspacesWorkspaceIdGet(idws);
            };

            Task = FilterTime(Task, "GetWorkspace");
            return await Pool.Execute(Task);
        }
        /// <summary>
        /// Returns an empty string regardless of state.
        /// </summary>
        public virtual string GetWorkspacePath()
        {
            return string.Empty;
        }


        public virtual async Task<List<Project>> GetProjects(string workspace, string filter = null, string fields = null)
        {
            Func<Task<List<Project>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsGet(workspace, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetProjects");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Same result as GetActiveProjects_, but run as one pooled, optionally timed task.
        /// </summary>
        public virtual async Task<List<Project>> GetActiveProjects(string workspace, string filter = null, string fields = null)
        {
            Func<Task<List<Project>>> AllTask = async () =>
            {
                return await GetActiveProjects_(workspace, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetActiveProjects");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Fetches the project list, then requests each project again by id and keeps only the ones
        /// that answer. Null entries are skipped, and a RestException on an individual project
        /// drops that project instead of failing the whole call. Example: three listed projects
        /// where the second request throws RestException gives a list of two, in the original
        /// order. Each inner call also runs through the pool, so one invocation uses several pooled
        /// tasks.
        /// </summary>
        private async Task<List<Project>> GetActiveProjects_(string workspace, string filter = null, string fields = null)
        {
            List<Project> projects = await GetProjects(workspace, filter, fields);
            List<Project> activeProjects = new List<Project>();
            for (int i = 0; i < projects.Count; i++)
            {
                Project project = projects[i];
                if (project != null)
                {
                    try
                    {
                        Project p = await GetProject(workspace, project.Id);
                        activeProjects.Add(p);
                    }
                    catch (RestException)
                    {
                    }
                }
            }
            return activeProjects;
        }

        public virtual async Task<Project> GetProject(string workspace, string idproject)
        {
            Func<Task<Project>> Task = async () =>
            {
                return await Api.WorkspacesProjectsProjectIdGet(workspace, idproject, null);
            };

            Task = FilterTime(Task, "GetProject");
            return await Pool.Execute(Task);
        }

        /// <summary>
        /// Asks the API for all piece bases matching filter and fields, then keeps only Piece
        /// instances; piece templates and other subtypes are discarded on the client.
        /// </summary>
        public virtual async Task<List<Piece>> GetPieces(string workspace, string project, string filter = null, string fields = null)
        {
            Func<Task<List<Piece>>> AllTask = async () =>
            {
                List<Piece> filteredPieces = new List<Piece>();
                List<PieceBase> pieces = await Api.WorkspacesProjectsPiecesGet(workspace, project, filter, fields);
                foreach (var piece in pieces)
                {
                    if (piece is Piece)
                    {
                        filteredPieces.Add((Piece)piece);
                    }
                }
                return filteredPieces;
            };

            AllTask = FilterTime(AllTask, "GetPieces");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Uses the shared template filter on the server, then also checks the type client-side so
        /// only PieceTemplate instances are returned.
        /// </summary>
        public virtual async Task<List<PieceTemplate>> GetPieceTemplates(string workspace, string project)
        {
            Func<Task<List<PieceTemplate>>> AllTask = async () =>
            {
                List<PieceTemplate> filteredPieces = new List<PieceTemplate>();
                List<PieceBase> pieces = await Api.WorkspacesProjectsPiecesGet(workspace, project, filters.FilterPieceTemplates(), null);
                foreach (var piece in pieces)
                {
                    if (piece is PieceTemplate)
                    {
                        filteredPieces.Add((PieceTemplate)piece);
                    }
                }
                return filteredPieces;
            };

            AllTask = FilterTime(AllTask, "GetPieceTemplates");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Returns a Piece for either a real piece or a piece template. A template is turned into a
        /// new Piece carrying only its name, its id and SchemaType "Piece", so other template data
        /// is lost. Any other subtype raises NotFoundException.
        /// </summary>
        public virtual async Task<Piece> GetPiece(string workspace, string project, string piece)
        {
            Func<Task<Piece>> AllTask = async () =>
            {
                PieceBase pieceBase = await Api.WorkspacesProjectsPiecesPieceBaseIdGet(workspace, project, piece);

                if (pieceBase is PieceTemplate pieceTemplate)
                {
                    Piece pieceTemplatePiece = new Piece();
                    pieceTemplatePiece.PieceName = pieceTemplate.Name;
                    pieceTemplatePiece.Id = pieceTemplate.Id;
                    pieceTemplatePiece.SchemaType = "Piece";
                    return pieceTemplatePiece;
                }

                if (!(pieceBase is Piece))
                {
                    throw new NotFoundException();
                }

                return (Piece)pieceBase;
            };


            AllTask = FilterTime(AllTask, "GetPiece");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Returns the piece base as the API gives it, without converting or checking its subtype.
        /// </summary>
        public virtual async Task<PieceBase> GetPieceBase(string workspace, string project, string piece)
        {
            Func<Task<PieceBase>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesPieceBaseIdGet(workspace, project, piece);               
            };

            AllTask = FilterTime(AllTask, "GetPieceBase");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<List<PieceBase>> GetPiecesBase(string workspace, string project, string filter = null, string fields = null)
        {
            Func<Task<List<PieceBase>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesGet(workspace, project, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetPiecesBase");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Raises NotFoundException when the id resolves to anything other than a PieceTemplate,
        /// including a regular Piece.
        /// </summary>
        public virtual async Task<PieceTemplate> GetPieceTemplate(string workspace, string project, string piece)
        {
            Func<Task<PieceTemplate>> AllTask = async () =>
            {
                PieceBase p = await Api.WorkspacesProjectsPiecesPieceBaseIdGet(workspace, project, piece);
                if (p is PieceTemplate)
                {
                    return (PieceTemplate)p;
                }
                throw new NotFoundException();
            };

            AllTask = FilterTime(AllTask, "GetPieceTemplate");
            return await Pool.Execute(AllTask);
        }       

        public virtual async Task<List<MeasurementObject>> GetMeasurementObjects(string workspace, string project, string piece, string filter = null, string fields = null)
        {
            Func<Task<List<MeasurementObject>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesMeasurementObjectsGet(workspace, project, piece, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetMeasurementObjects");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Returns the pooled task itself instead of awaiting it, so the caller awaits the same
        /// result without an extra async state machine.
        /// </summary>
        public virtual Task<MeasurementObject> GetMeasurementObject(string workspace, string project, string piece, string measurement)
        {
            Func<Task<MeasurementObject>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesMeasurementObjectsMeasurementObjectIdGet(workspace, project, piece, measurement);
            };

            AllTask = FilterTime(AllTask, "GetMeasurementObject");
            return Pool.Execute(AllTask);
        }

        public virtual Task<List<Dimension>> GetMeasurementObjectDimensions(string workspace, string project, string piece, string measurement, string filter = null, string fields = null)
        {
            Func<Task<List<Dimension>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesMeasurementObjectsDimensionsGet(workspace, project, piece, measurement, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetMeasurementObjectDimensions");
            return Pool.Execute(AllTask);
        }

        public virtual Task<Dimension> GetMeasurementObjectDimension(string workspace, string project, string piece, string measurement, string dimension)
        {
            Func<Task<Dimension>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesMeasurementObjectsDimensionsDimensionIdGet(workspace, project, piece, measurement, dimension);
            };

            AllTask = FilterTime(AllTask, "GetMeasurementObjectDimension");
            return Pool.Execute(AllTask);
        }

        /// <summary>
        /// Calls the measurement-object dimensions endpoint with ftr in the measurement-object
        /// position, so a feature is addressed the same way as a measurement object.
        /// </summary>
        public virtual async Task<List<Dimension>> GetFeatureDimensions(string workspace, string project, string piece, string ftr, string filter = null, string fields = null)
        {
            Func<Task<List<Dimension>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesMeasurementObjectsDimensionsGet(workspace, project, piece, ftr, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetFeatureDimensions");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Like GetFeatureDimensions, it reuses the measurement-object dimension endpoint with ftr
        /// as the measurement-object id.
        /// </summary>
        public virtual async Task<Dimension> GetFeatureDimension(string workspace, string project, string piece, string ftr, string dimension)
        {
            Func<Task<Dimension>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesMeasurementObjectsDimensionsDimensionIdGet(workspace, project, piece, ftr, dimension);
            };
            AllTask = FilterTime(AllTask, "GetFeatureDimension");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<List<ControlView>> GetControlViews(string workspace, string project, string piece, string filter = null, string fields = null)
        {
            Func<Task<List<ControlView>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesControlViewsGet(workspace, project, piece, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetControlViews");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<ControlView> GetControlView(string workspace, string project, string piece, string controlview)
        {
            Func<Task<ControlView>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesControlViewsControlViewIdGet(workspace, project, piece, controlview);
            };

            AllTask = FilterTime(AllTask, "GetControlView");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<Dimension> GetControlViewDimension(string workspace, string project, string piece, string controlview, string dimension)
        {
            Func<Task<Dimension>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesControlViewsDimensionsDimensionIdGet(workspace, project, piece, controlview, dimension);
            };

            AllTask = FilterTime(AllTask, "GetControlViewDimension");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<List<Dimension>> GetControlViewDimensions(string workspace, string project, string piece, string controlview, string filter = null, string fields = null)
        {
            Func<Task<List<Dimension>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesControlViewsDimensionsGet(workspace, project, piece, controlview, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetControlViewDimensions");
            return await Pool.Execute(AllTask);
        }



        public virtual async Task<List<Report>> GetReports(string workspace, string project, string piece, string filter = null, string fields = null)
        {
            Func<Task<List<Report>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesReportsGet(workspace, project, piece, filter, fields);
            };

            AllTask = FilterTime(AllTask, "GetReports");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<Report> GetReport(string workspace, string project, string piece, string report)
        {
            Func<Task<Report>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesReportsReportIdGet(workspace, project, piece, report);
            };

            AllTask = FilterTime(AllTask, "GetReport");
            return await Pool.Execute(AllTask);
        }


        /// <summary>
        /// Filters server-side by the ReportItemSnapshot schema type, then keeps only
        /// ReportItemSnapshot instances from the returned items.
        /// </summary>
        public virtual async Task<List<ReportItemSnapshot>> GetReportItemSnapshot(string workspace, string project, string piece)
        {
            Func<Task<List<ReportItemSnapshot>>> AllTask = async () =>
            {
                List<ReportItemSnapshot> snapshots = new List<ReportItemSnapshot>();
                string esquema = filters.BySchemaType<ReportItemSnapshot>();
                List<ReportItem> r = await Api.WorkspacesProjectsPiecesReportItemsGet(workspace, project, piece, esquema);
                foreach (ReportItem reportItem in r)
                {
                    if (reportItem is ReportItemSnapshot)
                    {
                        snapshots.Add((ReportItemSnapshot)reportItem);
                    }
                }
                return snapshots;
            };

            AllTask = FilterTime(AllTask, "GetReportItemSnapshot");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Returns the items exactly as the API returns them for the ReportItem schema filter,
        /// without any client-side type check.
        /// </summary>
        public virtual async Task<List<ReportItem>> GetReportItems(string workspace, string project, string piece)
        {
            Func<Task<List<ReportItem>>> AllTask = async () =>
            {
                List<ReportItem> snapshots = new List<ReportItem>();
                string esquema = filters.BySchemaType<ReportItem>();
                List<ReportItem> snapshotReports = await Api.WorkspacesProjectsPiecesReportItemsGet(workspace, project, piece, esquema);
                return snapshotReports;
            };

            AllTask = FilterTime(AllTask, "GetReportItems");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Combines the table schema filter with the caller's filter by joining them with " and ".
        /// For example, a schema filter S and a caller filter F become "S and F"; a null filter
        /// sends S alone. Only ReportItemTable instances are kept from the result.
        /// </summary>
        public virtual async Task<List<ReportItemTable>> GetReportItemTables(string workspace, string project, string piece, string filter = null, string fields = null)
        {
            Func<Task<List<ReportItemTable>>> AllTask = async () =>
            {
                List<ReportItemTable> snapshots = new List<ReportItemTable>();
                string esquema = filters.BySchemaType<ReportItemTable>();
                if (filter != null)
                {
                    esquema += " and " + filter;
                }
                List<ReportItem> tableReports = await Api.WorkspacesProjectsPiecesReportItemsGet(workspace, project, piece, esquema, fields);

                foreach (ReportItem table in tableReports)
                {
                    if (table is ReportItemTable)
                    {
                        snapshots.Add((ReportItemTable)table);
                    }
                }
                return snapshots;
            };

            AllTask = FilterTime(AllTask, "GetControlViewSnapshots");
            return await Pool.Execute(AllTask);
        }

        public virtual async Task<List<ReportItemSnapshot>> GetControlViewSnapshots(string workspace, string project, string piece, string controlview)
        {
            Func<Task<List<ReportItemSnapshot>>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesControlViewsControlViewSnapshotsGet(workspace, project, piece, controlview);
            };

            AllTask = FilterTime(AllTask, "GetControlViewSnapshots");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Downloads the snapshot stream and copies it into a new Bitmap before both the stream and
        /// the decoded Image are disposed. Image.FromStream keeps reading from its stream, so
        /// returning the copy keeps the image usable after the stream closes.
        /// </summary>
        public virtual async Task<Image> GetControlViewSnapshotImage(string workspace, string project, string piece, string controlview, string snapshot)
        {
            Func<Task<Stream>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesControlViewsControlViewSnapshotsImageGet(workspace, project, piece, controlview, snapshot);
            };

            AllTask = FilterTime(AllTask, "GetControlViewSnapshotImage");
            using (Stream i = await Pool.Execute(AllTask))
            using (Image img = Image.FromStream(i))
            {
                return new Bitmap(img);
            }
        }

        /// <summary>
        /// Raises NotFoundException when the report item exists but is not a table.
        /// </summary>
        public virtual async Task<ReportItemTable> GetReportItemTable(string workspace, string project, string piece, string report)
        {
            Func<Task<ReportItemTable>> AllTask = async () =>
            {
                ReportItem reportTable = await Api.WorkspacesProjectsPiecesReportItemsReportItemIdGet(workspace, project, piece, report);
                if (!(reportTable is ReportItemTable))
                {
                    throw new NotFoundException();
                }
                return (ReportItemTable)reportTable;
            };

            AllTask = FilterTime(AllTask, "GetReportItemTable");
            return await Pool.Execute(AllTask);
        }

        /// <summary>
        /// Same stream-to-Bitmap copy as GetControlViewSnapshotImage, here for a report item
        /// snapshot.
        /// </summary>
        public virtual async Task<Image> GetReportItemSnapshotImage(string workspace, string project, string piece, string snapshot)
        {
            Func<Task<Stream>> AllTask = async () =>
            {
                return await Api.WorkspacesProjectsPiecesReportItemsImageGet(workspace, project, piece, snapshot);
            };

            AllTask = FilterTime(AllTask, "GetReportItemSnapshotImage");
            using (Stream i = await Pool.Execute(AllTask))
            using (Image img = Image.FromStream(i))
            {
                return new Bitmap(img);
            }
        }

        /// <summary>
        /// Picks the first piece, in list order, whose measurement-object request succeeds. A
        /// RestException on a piece moves on to the next one, and the loop stops as soon as result
        /// is set. The measurement list is used only as a probe and then discarded. An empty piece
        /// list, or one where every probe fails, ends in the exception below.
        /// </summary>
        public async Task<PieceBase> GetActivePiece(string workspace, string project)
        {
            List<PieceBase> pieces = await GetPiecesBase(workspace, project);
            PieceBase result = null;
            for (int i = 0; i < pieces.Count && result == null; i++)
            {
                try
                {
                    List<MeasurementObject> measurements = await GetMeasurementObjects(workspace, project, pieces[i].Id);
                    result = pieces[i];
                }
                catch (RestException)
                {
                }
            }
            if(result == null)
            {
                throw new Exception("Could not find active piece");
            }
            return result;

        }

        /// <summary>
        /// Goes through InspectorWrapper instead of the REST client; the returned bool is whatever
        /// ChangePiece reports.
        /// </summary>
        public bool OpenPieceCOM(string workspace, string project, string piece, bool isPieceTemplate = false)
        {
            return Inspector.ChangePiece(workspace, project, piece, isPieceTemplate);
        }

        public void SaveProject(string workspacePath, string projectName)
        {
            Inspector.SaveProject(workspacePath, projectName);
        }
        /// <summary>
        /// Uses a workspace listing as the probe and starts from OK. Only a RestException that
        /// IsUnstableStateException recognises changes the status, to Unstable with the server's
        /// message. Any other RestException still returns OK, and exceptions of other types
        /// propagate to the caller.
        /// </summary>
        public async Task<ConnectionState> TestConnection()
        {
            ConnectionState con = new ConnectionState
            {
                Status = ConnectionState.State.OK,
                Msg = string.Empty
            };

            try
            {
                await GetWorkspaces();
            }
            catch (RestException e)
            {
                string msg;
                if (IsUnstableStateException(e, out msg))
                {
                    con.Status = ConnectionState.State.Unstable;
                    con.Msg = msg;
                }
            }
            return con;
        }

        /// <summary>
        /// Parses the exception body as JSON and matches its id against one fixed identifier. On a
        /// match it prefers the first sub-result's message, and falls back to the top-level message
        /// when sub-results are null or empty. A body that is not valid JSON, or a different id,
        /// returns false with msg left empty.
        /// </summary>
        public bool IsUnstableStateException(RestException ex, out string msg)
        {
            msg = string.Empty;
            ExceptionContent content;
            try
            {
                content = JsonConvert.DeserializeObject<ExceptionContent>(ex.Content);
            }
            catch (JsonException)
            {
                return false;
            }
            if (content != null && content.id == "29e6bfdb-a317-4b07-93e4-d36877a88b56")
            {
                if (content.subResults != null && content.subResults.Count > 0)
                {
                    msg = content.subResults[0].message;
                }
                else
                {
                    msg = content.message;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns func unchanged when timing is off. Otherwise it wraps func in a delegate that
        /// runs a Stopwatch around the awaited call, returns the same result and rethrows any
        /// exception unchanged.
        /// </summary>
        private Func<Task<T>> FilterTime<T>(Func<Task<T>> func, string description)
        {
            if (!MeasureTime)
            {
                return func;
            }
            return async () =>
            {
                T result = default(T);
                try
                {
                    var watch = new Stopwatch();
                    watch.Start();
                    result = await func();
                    watch.Stop();
                }
                catch (Exception)
                {
                    throw;
                }
                return result;
            };
        }

        /// <summary>
        /// Points the notification manager at the WebSocket address, then starts it and waits for a
        /// first status. The handler is removed before it is added so repeated calls leave exactly
        /// one subscription. The wait polls every 50 ms until a notification sets SaveStatus. With
        /// the default 10000 ms the counter runs 0, 50, …, 10000, so at most 201 delays. If no
        /// saved or modified notification arrives in that time, it throws, though the listener is
        /// left running.
        /// </summary>
        public virtual async Task StartListening()
        {
            Notifications.Uri = GetNotificationsUri();
            Notifications.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(Notifications_MessageReceived);
            Notifications.MessageReceived += new EventHandler<MessageReceivedEventArgs>(Notifications_MessageReceived);
            Notifications.StartListening();
            await Task.Run(async () =>
            {
                for (int timeElapsed = 0; SaveStatus == SaveStatus.Undefined && (timeElapsed <= TimeoutMilis); timeElapsed += 50)
                {
                    await Task.Delay(50);
                }
            });

            // Only saved or modified notifications change SaveStatus, so other notifications alone
            // still lead to this timeout.
            if (SaveStatus == SaveStatus.Undefined)
            {
                throw new Exception("Could not connect to data source: Timeout expired");
            }
        }


        /// <summary>
        /// Stops the listener, unsubscribes the handler and resets SaveStatus to Undefined. After
        /// the reset, a later StartListening waits for a fresh notification instead of returning at
        /// once with a stale status.
        /// </summary>
        public virtual async Task StopListening()
        {
            await Task.Run(async () =>
            {
                await Notifications.StopListening();
                Notifications.MessageReceived -= new EventHandler<MessageReceivedEventArgs>(Notifications_MessageReceived);
                SaveStatus = SaveStatus.Undefined;
            });   
        }

        public string GetVersion()
        {
            return SourceVersion;
        }

        /// <summary>
        /// Saved takes priority over modified when a notification reports both; notifications that
        /// are neither leave SaveStatus unchanged.
        /// </summary>
        private void UpdateStatus(Notification notification)
        {
            if (notification.IsProjectSaved())
            {
                SaveStatus = SaveStatus.Saved;
            }
            else if (notification.IsProjectModified())
            {
                SaveStatus = SaveStatus.Unsaved;
            }
        }
        
        /// <summary>
        /// Deserialises the message and records whether a status was already known before
        /// UpdateStatus runs. The first notification that sets the status raises no events; later
        /// ones raise at most one of save, change or load, then OnMessage. The check is taken
        /// before the update because checking afterwards would also fire events for that first
        /// notification.
        /// </summary>
        private void Notifications_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            Notification notification = JsonConvert.DeserializeObject<Notification>(e.Message);
            bool cond = SaveStatus != SaveStatus.Undefined;
            UpdateStatus(notification);
            if (cond)
            {
                if (notification.IsProjectSaved())
                {
                    OnMessageSave?.Invoke(sender, e);
                }
                else if(notification.IsProjectModified())
                {
                    OnMessageChange?.Invoke(sender, e);
                } else if (notification.IsProjectOrPieceChanged())
                {
                    OnMessageLoad?.Invoke(sender, e);
                }
                OnMessage?.Invoke(sender, e);
            }
        }

        private string GetNotificationsUri()
        {
            string uriStr = URIBase.ToString();
            uriStr = uriStr.Replace("http", "ws");
            if (!uriStr.EndsWith("/"))
            {
                uriStr = uriStr + "/";
            }
            uriStr = uriStr + "watch";
            return uriStr;
        }

        /// <summary>
        /// Returns the current SaveStatus, which stays Undefined until listening has received a
        /// saved or modified notification.
        /// </summary>
        public SaveStatus GetSaveStatus()
        {
            return SaveStatus;
        }
     }

}
