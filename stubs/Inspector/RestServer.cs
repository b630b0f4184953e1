// Stand-in for the inspection application's REST API and its `watch` notifications: the HTTP and
// WebSocket server that `REST_API SERVER START(port, output)` starts in a module, on 127.0.0.1:port.
// It serves the api/userdata/v1.1/ (from version 2021 on) and v1.0/ endpoints the add-in reads, built
// from the application state, with `filter` and `fields` applied, and sends the saved / modified /
// piece-changed notifications of the module's project. For runs by hand only, POST /user/... does
// what a user does in the application's own window (re-measure, save, open a piece, open a project,
// close).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp.Server;

namespace InspectorStandIn
{
    internal class RestServer
    {
        public const string ProjectSaved = "d73d5f09-279d-4472-907e-b3e4e4f2eefc";
        public const string ProjectModified = "118b7756-0612-4119-a28d-2cb7815cb609";
        public const string ProjectPieceChanged = "8eede064-f977-4215-b518-2c4a910d2a5b";
        private const string EditModeError = "29e6bfdb-a317-4b07-93e4-d36877a88b56";
        private const string NotFoundError = "4f0e7c1a-2b9d-4c3e-8a51-6d2f0b9e1c04";
        private const string BadRequestError = "9a7c3e20-5d14-4b8f-b6e2-1c0d8f4a7e93";

        private readonly InspectorApplication app;
        private readonly Session session;
        private readonly HttpServer server;

        /// <summary>
        /// Starts listening; throws InvalidOperationException when the port is in use.
        /// </summary>
        public RestServer(InspectorApplication app, Session session, int port)
        {
            this.app = app;
            this.session = session;
            server = new HttpServer(IPAddress.Loopback, port);
            server.Log.Output = (data, file) => { };
            server.OnGet += (sender, e) => Reply(e.Response, Get(e.Request.RawUrl));
            server.OnPost += (sender, e) => Reply(e.Response, UserAction(e.Request.Url));
            foreach (string version in Versions())
            {
                server.AddWebSocketService($"/api/userdata/{version}/watch", () => new Watch(this));
            }
            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                throw new InvalidOperationException($"Port {port} is already in use: {e.Message}");
            }
        }

        public void Stop()
        {
            server.Stop();
        }

        /// <summary>
        /// Sends a notification to the watchers when it concerns the module's project.
        /// </summary>
        public void Notify(ProjectData project, string id)
        {
            if (project == session.Project)
            {
                server.WebSocketServices.BroadcastAsync(Notification(id), null);
            }
        }

        private static string Notification(string id)
        {
            string description = id == ProjectSaved ? "Project saved" : id == ProjectModified ? "Project modified" : "Project or piece changed";
            return new JObject { ["Id"] = id, ["Description"] = description }.ToString(Formatting.None);
        }

        private IEnumerable<string> Versions()
        {
            if (int.Parse(app.Version.Split('.')[0], CultureInfo.InvariantCulture) >= 2021)
            {
                yield return "v1.1";
            }
            yield return "v1.0";
        }

        private class Watch : WebSocketBehavior
        {
            private readonly RestServer owner;

            public Watch(RestServer owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A new watcher first gets the project's save status.
            /// </summary>
            protected override void OnOpen()
            {
                bool saved;
                lock (owner.app)
                {
                    saved = owner.session.Project?.Saved ?? true;
                }
                Send(Notification(saved ? ProjectSaved : ProjectModified));
            }
        }

        private static void Reply(WebSocketSharp.Net.HttpListenerResponse response, Reply reply)
        {
            // Each request on its own connection: a client keeps no connection to a server that a
            // reload of the state has stopped.
            response.KeepAlive = false;
            response.StatusCode = reply.Status;
            response.ContentType = reply.ContentType;
            response.ContentLength64 = reply.Body.Length;
            response.Close(reply.Body, true);
        }

        private Reply Get(string rawUrl)
        {
            try
            {
                lock (app)
                {
                    if (app.EditMode)
                    {
                        return Error(503, EditModeError, "The request cannot be processed now", "The application is in edit mode");
                    }
                    return Route(rawUrl);
                }
            }
            catch (KeyNotFoundException e)
            {
                return Error(404, NotFoundError, e.Message, null);
            }
            catch (ArgumentException e)
            {
                return Error(400, BadRequestError, e.Message, null);
            }
        }

        /// <summary>
        /// Not the application's API: a hook for runs by hand, doing on the module's project what a
        /// user does in the application's own window. POST /user/modify?object=O&amp;control=C&amp;meas=V
        /// (measures a control of the active piece again; without a query only marks the project
        /// modified), /user/save (saves the project), /user/piece?name=P (opens piece P),
        /// /user/open?project=P (starts an inspector on project P of the workspace), /user/close
        /// (closes this module).
        /// </summary>
        private Reply UserAction(Uri url)
        {
            try
            {
                return DoUserAction(url);
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is ArgumentNullException)
            {
                return Error(400, BadRequestError, e.Message, null);
            }
        }

        private Reply DoUserAction(Uri url)
        {
            var query = Query(url.Query.TrimStart('?').Replace('+', ' '));
            var project = session.Project;
            switch (url.AbsolutePath)
            {
                case "/user/modify":
                    if (query.ContainsKey("object"))
                    {
                        lock (app)
                        {
                            var control = project.Objects.First(o => (string)o["Name"] == query["object"])["Dimensions"].First(d => (string)d["Control"] == query["control"]);
                            control["Meas"][project.ActivePiece] = double.Parse(query["meas"], CultureInfo.InvariantCulture);
                        }
                    }
                    app.Modify(project);
                    break;
                case "/user/save":
                    app.Save(project);
                    break;
                case "/user/piece":
                    lock (app)
                    {
                        app.OpenPiece(project, project.Pieces.First(p => ProjectData.PieceName(p) == query["name"]));
                    }
                    break;
                case "/user/open":
                    lock (app)
                    {
                        app.StartSession(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, session.Workspace, session.Workspace.GetProject(query["project"]).Name);
                    }
                    break;
                case "/user/close":
                    lock (app)
                    {
                        app.Sessions.Remove(session);
                    }
                    // Stopped once this reply is sent.
                    System.Threading.Tasks.Task.Delay(500).ContinueWith(t => Stop());
                    break;
                default:
                    return Error(404, NotFoundError, $"No action at {url.AbsolutePath}", null);
            }
            return Json(new JObject { ["Project"] = project.Name, ["ActivePiece"] = project.ActivePiece, ["Saved"] = project.Saved });
        }

        /// <summary>The name=value pairs of a query string, unescaped.</summary>
        private static Dictionary<string, string> Query(string query)
        {
            return query.Split('&').Where(p => p.Length > 0).Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "");
        }

        private Reply Route(string rawUrl)
        {
            int q = rawUrl.IndexOf('?');
            var query = Query(q < 0 ? "" : rawUrl.Substring(q + 1));
            var path = (q < 0 ? rawUrl : rawUrl.Substring(0, q)).Split('/').Where(s => s.Length > 0).Select(Uri.UnescapeDataString).ToList();
            if (path.Count < 4 || path[0] != "api" || path[1] != "userdata" || !Versions().Contains(path[2]))
            {
                throw new KeyNotFoundException($"No resource at {rawUrl}");
            }
            var resources = new Resources(app, session);
            object result = resources.Walk(path.Skip(3).ToList());
            if (result is byte[] png)
            {
                return new Reply { Status = 200, ContentType = "image/png", Body = png };
            }
            query.TryGetValue("fields", out string fields);
            if (result is List<JObject> list)
            {
                if (query.TryGetValue("filter", out string filter) && filter.Length > 0)
                {
                    var test = Filter.Parse(filter);
                    list = list.Where(test).ToList();
                }
                return Json(new JArray(list.Select(r => Select(r, fields))));
            }
            return Json(Select((JObject)result, fields));
        }

        /// <summary>
        /// Keeps only the named fields (and the id and schema type that every resource carries).
        /// </summary>
        private static JObject Select(JObject resource, string fields)
        {
            if (string.IsNullOrEmpty(fields))
            {
                return resource;
            }
            var keep = new HashSet<string>(fields.Split(',').Select(f => f.Trim())) { "Id", "schemaType", "SchemaTypeHierarchy" };
            return new JObject(resource.Properties().Where(p => keep.Contains(p.Name)));
        }

        private static Reply Json(JToken token)
        {
            return new Reply { Status = 200, ContentType = "application/json", Body = Encoding.UTF8.GetBytes(token.ToString(Formatting.None)) };
        }

        private static Reply Error(int status, string id, string message, string detail)
        {
            var subResults = new JArray();
            if (detail != null)
            {
                subResults.Add(new JObject { ["id"] = id, ["message"] = detail, ["type"] = "error" });
            }
            var body = new JObject { ["id"] = id, ["message"] = message, ["subResults"] = subResults };
            return new Reply { Status = status, ContentType = "application/json", Body = Encoding.UTF8.GetBytes(body.ToString(Formatting.None)) };
        }
    }

    internal class Reply
    {
        public int Status { get; set; }
        public string ContentType { get; set; }
        public byte[] Body { get; set; }
    }
}
