// Stand-in for the inspection application itself: one small in-process application state (its
// workspace files, projects, pieces, measurement objects, control views and reports, the running
// modules and the saved flags), loaded from SampleData.json. The COM stand-ins and the REST server
// read and change it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IMWorkspaceManagerLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace InspectorStandIn
{
    /// <summary>
    /// The application state. Callers lock the instance while they read or change it.
    /// </summary>
    public class InspectorApplication
    {
        private static InspectorApplication current;

        /// <summary>
        /// The state the COM objects and servers of this process work on; the sample data until
        /// <see cref="Load"/> replaces it.
        /// </summary>
        public static InspectorApplication Current
        {
            get
            {
                lock (typeof(InspectorApplication))
                {
                    return current ?? (current = Read(null));
                }
            }
        }

        /// <summary>
        /// (Re)loads the state from a data file, or from the sample data when path is null, and makes
        /// it current; the modules and servers of the previous state end.
        /// </summary>
        public static InspectorApplication Load(string path = null)
        {
            var state = Read(path);
            lock (typeof(InspectorApplication))
            {
                current?.Close();
                current = state;
            }
            return state;
        }

        private static InspectorApplication Read(string path)
        {
            string json;
            if (path == null)
            {
                using (var stream = typeof(InspectorApplication).Assembly.GetManifestResourceStream("InspectorStandIn.SampleData.json"))
                using (var reader = new StreamReader(stream))
                {
                    json = reader.ReadToEnd();
                }
            }
            else
            {
                json = File.ReadAllText(path);
            }
            var state = JsonConvert.DeserializeObject<InspectorApplication>(json);
            foreach (var workspace in state.Workspaces)
            {
                foreach (var project in workspace.Projects.Where(p => p.Running != null))
                {
                    state.StartSession(project.Running == "view" ? EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW : EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project.Name);
                }
            }
            return state;
        }

        /// <summary>
        /// The software version ("major.minor.patch").
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Whether the inspector module (the metrology suite) is installed; without it only the viewer runs.
        /// </summary>
        public bool MetrologySuite { get; set; }

        public List<WorkspaceFile> Workspaces { get; set; }

        /// <summary>
        /// While true the REST API refuses requests with the edit-mode error.
        /// </summary>
        [JsonIgnore]
        public bool EditMode { get; set; }

        /// <summary>
        /// The running modules, in the order they started.
        /// </summary>
        [JsonIgnore]
        public List<Session> Sessions { get; } = new List<Session>();

        /// <summary>
        /// The workspace file open in the workspace manager (FILE OPEN_WORKSPACE).
        /// </summary>
        [JsonIgnore]
        public WorkspaceFile OpenWorkspace { get; set; }

        internal Session FindSession(string workspacePath, string projectName)
        {
            return Sessions.FirstOrDefault(s => (s.Workspace?.IsAt(workspacePath) ?? workspacePath == string.Empty) && s.ProjectName == projectName);
        }

        internal Session StartSession(EPWModuleTypes type, WorkspaceFile workspace, string projectName, object module = null)
        {
            if (type == EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT && !MetrologySuite)
            {
                throw new InvalidOperationException("The inspector module is not installed");
            }
            var session = new Session { Type = type, Workspace = workspace, ProjectName = projectName };
            session.Module = module ?? (type == EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT ? (object)new IMInspectLib.IMInspectClass(session) : new IMViewLib.IMViewClass(session));
            Sessions.Add(session);
            return session;
        }

        /// <summary>
        /// The workspace file at a path (or with a name); throws when there is none. A file of this
        /// machine with a workspace's file name is that workspace, which then answers at both paths.
        /// </summary>
        public WorkspaceFile GetWorkspace(string pathOrName)
        {
            var workspace = Workspaces.FirstOrDefault(w => w.IsAt(pathOrName) || w.Name == pathOrName);
            if (workspace == null && File.Exists(pathOrName))
            {
                workspace = Workspaces.FirstOrDefault(w => w.Path.Split('\\', '/').Last() == Path.GetFileName(pathOrName));
                if (workspace != null)
                {
                    workspace.LocalPath = pathOrName;
                }
            }
            return workspace ?? throw new ArgumentException($"Workspace file not found: {pathOrName}");
        }

        /// <summary>
        /// Marks the project saved, as FILE SAVE_PROJECT does.
        /// </summary>
        public void Save(ProjectData project)
        {
            lock (this)
            {
                project.Saved = true;
                Notify(project, RestServer.ProjectSaved);
            }
        }

        /// <summary>
        /// Marks the project changed since its last save, as an edit does.
        /// </summary>
        public void Modify(ProjectData project)
        {
            lock (this)
            {
                project.Saved = false;
                Notify(project, RestServer.ProjectModified);
            }
        }

        internal void OpenPiece(ProjectData project, JObject piece)
        {
            project.ActivePiece = ProjectData.PieceName(piece);
            Notify(project, RestServer.ProjectPieceChanged);
        }

        /// <summary>
        /// Sends a notification to the watchers of the servers of the modules holding the project.
        /// </summary>
        internal void Notify(ProjectData project, string id)
        {
            foreach (var session in Sessions.Where(s => s.Server != null))
            {
                session.Server.Notify(project, id);
            }
        }

        /// <summary>
        /// Starts the REST server of a module on a port and answers the port it listens on; a module
        /// whose server runs already answers its port. A port in use fails.
        /// </summary>
        internal int StartServer(Session session, int port)
        {
            if (session.Port == 0)
            {
                session.Server = new RestServer(this, session, port);
                session.Port = port;
            }
            return session.Port;
        }

        private void Close()
        {
            lock (this)
            {
                foreach (var session in Sessions.Where(s => s.Server != null))
                {
                    session.Server.Stop();
                }
                Sessions.Clear();
            }
        }
    }

    /// <summary>
    /// A workspace file and its projects.
    /// </summary>
    public class WorkspaceFile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public List<ProjectData> Projects { get; set; }

        internal JObject Resource => new JObject { ["Id"] = Id, ["Name"] = Name };

        /// <summary>
        /// The file of this machine with this workspace's file name that was opened for it, if any;
        /// the running modules are listed at that path.
        /// </summary>
        [JsonIgnore]
        public string LocalPath { get; set; }

        /// <summary>
        /// Whether a path names this workspace file: its own path or its local one.
        /// </summary>
        internal bool IsAt(string path)
        {
            return string.Equals(Path, path, StringComparison.OrdinalIgnoreCase) || string.Equals(LocalPath, path, StringComparison.OrdinalIgnoreCase);
        }

        public ProjectData GetProject(string name)
        {
            return Projects.FirstOrDefault(p => p.Name == name) ?? throw new ArgumentException($"Project not found: {name}");
        }
    }

    /// <summary>
    /// A project of a workspace: its own fields, its pieces (and piece templates), which piece is
    /// active and whether its changes are saved.
    /// </summary>
    public class ProjectData
    {
        public string Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The module the sample data starts on this project ("inspect" or "view"), or null.
        /// </summary>
        public string Running { get; set; }

        public bool Saved { get; set; }

        /// <summary>
        /// The name of the active piece or piece template.
        /// </summary>
        public string ActivePiece { get; set; }

        /// <summary>
        /// The project's properties as the REST API shows them ("Part Number", "Custom Properties", ...).
        /// </summary>
        public JObject Properties { get; set; }

        /// <summary>
        /// Pieces (schemaType "Piece", named by "Piece Name") and piece templates (schemaType
        /// "PieceTemplate", named by "Name").
        /// </summary>
        public List<JObject> Pieces { get; set; }

        /// <summary>
        /// Measurement objects with their "Dimensions" (controls); a control's "Meas" holds the
        /// measured value of each piece by piece name.
        /// </summary>
        public List<JObject> Objects { get; set; }

        /// <summary>
        /// Control views: "Dimensions" lists the ids of their controls, "Snapshots" their snapshots.
        /// </summary>
        public List<JObject> ControlViews { get; set; }

        public List<JObject> Reports { get; set; }

        /// <summary>
        /// Report items: tables ("ControlView" names the view whose controls they list) and snapshots.
        /// </summary>
        public List<JObject> ReportItems { get; set; }

        internal JObject Resource => new JObject { ["Id"] = Id, ["Name"] = Name, ["Properties"] = Properties };

        public static string PieceName(JObject piece)
        {
            return (string)(piece["Piece Name"] ?? piece["Name"]);
        }

        public static bool IsTemplate(JObject piece)
        {
            return (string)piece["schemaType"] == "PieceTemplate";
        }
    }

    /// <summary>
    /// A running module (inspector or viewer) and the project it holds.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// The project a newly started inspector holds until a project is opened in it.
        /// </summary>
        public const string Untitled = "Untitled";

        public EPWModuleTypes Type { get; set; }

        /// <summary>
        /// The workspace file; null for a module started on no workspace.
        /// </summary>
        public WorkspaceFile Workspace { get; set; }

        public string WorkspacePath => Workspace?.LocalPath ?? Workspace?.Path ?? string.Empty;
        public string ProjectName { get; set; }

        /// <summary>
        /// The COM module object (IMInspectClass or IMViewClass).
        /// </summary>
        public object Module { get; set; }

        /// <summary>
        /// The port of the REST server started in this module, 0 when none.
        /// </summary>
        public int Port { get; set; }

        internal RestServer Server { get; set; }

        /// <summary>
        /// The view pose set by VIEW POSE Z_POS, used by the next snapshot capture.
        /// </summary>
        internal string Pose { get; set; }

        /// <summary>
        /// The project data, or null for the untitled project.
        /// </summary>
        public ProjectData Project => Workspace?.Projects.FirstOrDefault(p => p.Name == ProjectName);
    }
}
