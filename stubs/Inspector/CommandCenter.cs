// Stand-in for the command centers of the inspection application's COM API (workspace manager,
// inspector and viewer modules): runs the script commands that PWInspectorCOM sends against the
// in-process application state and answers return codes, messages and script variables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using IMWorkspaceManagerLib;
using Newtonsoft.Json.Linq;

namespace InspectorStandIn
{
    /// <summary>
    /// Parses each script line into a command head and parenthesised arguments, runs the matching
    /// case against InspectorApplication's shared state under a lock on it, and writes results into
    /// variables that DECLARE created. A line failing with an argument or state error stops the
    /// script, and its message is kept under a new return code. Only the version and DECLARE lines
    /// and the commands in Execute's switch are understood; any other command fails as unknown.
    /// </summary>
    internal class CommandCenter : IMWorkspaceManagerLib.IIMCommandCenter, IMInspectLib.IIMCommandCenter, IMViewLib.IIMCommandCenter
    {
        private readonly Session session;
        private readonly Dictionary<string, string> variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, string> messages = new Dictionary<int, string>();

        /// <param name="session">The module whose project the commands work on; null for the workspace manager.</param>
        public CommandCenter(Session session)
        {
            this.session = session;
        }

        /// <summary>
        /// Runs the script line by line and stops at the first failing line: 0 on success, otherwise a
        /// code whose message ReturnValueGetAsString gives.
        /// </summary>
        public int ScriptExecuteFromBuffer(string script, string parameters)
        {
            var app = InspectorApplication.Current;
            lock (app)
            {
                try
                {
                    foreach (string line in (script ?? string.Empty).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
                    {
                        Execute(app, line);
                    }
                    return 0;
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException)
                {
                    int code = messages.Count + 1;
                    messages[code] = e.Message;
                    return code;
                }
            }
        }

        public int CommandExecute(string command)
        {
            if (command == "WaitOnInteractiveModeOn" || command == "WaitOnInteractiveModeOff")
            {
                return 0;
            }
            return ScriptExecuteFromBuffer(command, string.Empty);
        }

        public int ReturnValueIsSuccess(int returnCode)
        {
            return returnCode == 0 ? 1 : 0;
        }

        public string ReturnValueGetAsString(int returnCode)
        {
            return returnCode == 0 ? "Success" : messages.TryGetValue(returnCode, out string message) ? message : $"Unknown return code {returnCode}";
        }

        public void ScriptVariableGetValueAsString(string name, int index, out string value)
        {
            if (!variables.TryGetValue(name, out value))
            {
                throw new ArgumentException($"Script variable not declared: {name}");
            }
        }

        public void ScriptVariableGetValueAsInt(string name, int index, out int value)
        {
            ScriptVariableGetValueAsString(name, index, out string text);
            value = int.Parse(text, CultureInfo.InvariantCulture);
        }

        private void Execute(InspectorApplication app, string line)
        {
            int open = line.IndexOf('(');
            string head = string.Join(" ", (open < 0 ? line : line.Substring(0, open)).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            if (open >= 0 && !line.EndsWith(")"))
            {
                throw new ArgumentException($"Missing ')' in: {line}");
            }
            List<Argument> args = open < 0 ? new List<Argument>() : ParseArguments(line.Substring(open + 1, line.Length - open - 2));

            if (head.StartsWith("version "))
            {
                return;
            }
            if (head.StartsWith("DECLARE "))
            {
                variables[head.Substring(8).Split(' ')[0]] = string.Empty;
                return;
            }
            switch (head)
            {
                case "FILE OPEN_WORKSPACE":
                    app.OpenWorkspace = app.GetWorkspace(Input(args, 0));
                    break;
                case "TREEVIEW POLYWORKS_INSPECTOR_PROJECT COUNT GET":
                    Output(args, 0, Workspace(app).Projects.Count.ToString(CultureInfo.InvariantCulture));
                    break;
                case "TREEVIEW POLYWORKS_INSPECTOR_PROJECT NAME GET":
                    var projects = Workspace(app).Projects;
                    if (!int.TryParse(Input(args, 0), out int index) || index < 1 || index > projects.Count)
                    {
                        throw new ArgumentException($"Invalid project index: {Input(args, 0)}");
                    }
                    Output(args, 1, projects[index - 1].Name);
                    break;
                case "WORKSPACE PROPERTIES NAME GET":
                    Output(args, args.Count - 1, args.Count > 1 ? app.GetWorkspace(Input(args, 0)).Name : Workspace(app).Name);
                    break;
                case "HELP SOFTWARE VERSION GET":
                    Output(args, 0, app.Version);
                    break;
                case "MODULE POLYWORKS_INSPECTOR AVAILABLE GET":
                    Output(args, 0, app.MetrologySuite ? "1" : "0");
                    break;
                case "MODULE POLYWORKS_INSPECTOR START":
                    // A module started on no workspace takes this one; without such a module a new one starts.
                    var workspace = app.GetWorkspace(Input(args, 0));
                    var idle = app.Sessions.LastOrDefault(s => s.Type == EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT && s.Workspace == null)
                        ?? app.StartSession(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, null, Session.Untitled);
                    idle.Workspace = workspace;
                    Output(args, 1, idle.ProjectName);
                    break;
                case "MODULE POLYWORKS_REVIEWER START USING_OBJECTS":
                    var reviewed = app.GetWorkspace(Input(args, 0));
                    app.StartSession(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, reviewed, reviewed.GetProject(Input(args, 1)).Name);
                    break;
                case "FILE OPEN_PROJECT_IN_PWK":
                    OpenProject(app, Input(args, 0), Input(args, 1), Input(args, 2));
                    break;
                case "PIECE OPEN":
                    OpenPiece(app, Input(args, 0), false);
                    break;
                case "PIECE TEMPLATE OPEN":
                    OpenPiece(app, Input(args, 0), true);
                    break;
                case "FILE SAVE_PROJECT":
                    app.Save(Project());
                    break;
                case "PROJECT PROPERTIES STANDARD":
                    SetProperty(Project().Properties, Input(args, 0), Input(args, 1));
                    app.Modify(Project());
                    break;
                case "PIECE PROPERTIES STANDARD":
                    var piece = FindPiece(Input(args, 0), null) ?? throw new ArgumentException($"Piece not found: {Input(args, 0)}");
                    SetProperty(piece, Input(args, 1), Input(args, 2));
                    app.Modify(Project());
                    break;
                case "VIEW POSE Z_POS":
                    RequireSession().Pose = Input(args, 0);
                    break;
                case "MEASURE CONTROL_VIEW UPDATE":
                    // Captures the control view's snapshots again, in the pose set before.
                    var view = Project().ControlViews.FirstOrDefault(v => (string)v["Name"] == Input(args, 0)) ?? throw new ArgumentException($"Control view not found: {Input(args, 0)}");
                    foreach (var snapshot in view["Snapshots"])
                    {
                        snapshot["Pose"] = session.Pose;
                    }
                    app.Modify(Project());
                    break;
                case "MEASURE CONTROL CHARACTERISTIC_NUMBER":
                case "MEASURE CONTROL CHARACTERISTIC_NAME":
                case "MEASURE CONTROL NOTE":
                    var measured = Project().Objects.FirstOrDefault(o => (string)o["Name"] == Input(args, 2)) ?? throw new ArgumentException($"Object not found: {Input(args, 2)}");
                    var control = measured["Dimensions"].FirstOrDefault(d => (string)d["Control"] == Input(args, 0)) ?? throw new ArgumentException($"Control not found: {Input(args, 0)}");
                    control[head.EndsWith("NUMBER") ? "Char No." : head.EndsWith("NAME") ? "Char Name" : "Note"] = Input(args, 1);
                    app.Modify(Project());
                    break;
                case "REST_API SERVER START":
                    if (!int.TryParse(Input(args, 0), NumberStyles.None, CultureInfo.InvariantCulture, out int port) || port < 1 || port > 65535)
                    {
                        throw new ArgumentException($"Invalid port: {Input(args, 0)}");
                    }
                    Output(args, 1, app.StartServer(RequireSession(), port).ToString(CultureInfo.InvariantCulture));
                    break;
                default:
                    throw new ArgumentException($"Unknown command: {head}");
            }
        }

        /// <summary>
        /// Opens a project of a workspace file in this module, then the piece (or template) of that
        /// name when one is given.
        /// </summary>
        private void OpenProject(InspectorApplication app, string workspacePath, string projectName, string pieceName)
        {
            var module = RequireSession();
            var workspace = app.GetWorkspace(workspacePath);
            var project = workspace.GetProject(projectName);
            var holder = app.Sessions.FirstOrDefault(s => s.Project == project);
            if (holder != null && holder != module)
            {
                throw new InvalidOperationException($"Project {projectName} is already open in another module");
            }
            module.Workspace = workspace;
            module.ProjectName = project.Name;
            if (!string.IsNullOrEmpty(pieceName))
            {
                OpenPiece(app, pieceName, null);
            }
            else
            {
                app.Notify(project, RestServer.ProjectPieceChanged);
            }
        }

        private void OpenPiece(InspectorApplication app, string name, bool? template)
        {
            var piece = FindPiece(name, template) ?? throw new ArgumentException($"{(template == true ? "Piece template" : "Piece")} not found: {name}");
            app.OpenPiece(Project(), piece);
        }

        /// <summary>
        /// Sets a standard property of a project or piece; a name it does not have fails. The script
        /// names a few properties otherwise than the REST API shows them.
        /// </summary>
        private static void SetProperty(JObject owner, string name, string value)
        {
            string key = ScriptPropertyNames.TryGetValue(name, out string shown) ? shown : name;
            if (owner[key] == null)
            {
                throw new ArgumentException($"Property not found: {name}");
            }
            owner[key] = value;
        }

        private static readonly Dictionary<string, string> ScriptPropertyNames = new Dictionary<string, string>
        {
            ["Part Drawing Number"] = "Drawing Number",
            ["Operator Name"] = "Operator",
            ["E - Mail Address"] = "Email"
        };

        private JObject FindPiece(string name, bool? template)
        {
            return Project().Pieces.FirstOrDefault(p => ProjectData.PieceName(p) == name && (template == null || ProjectData.IsTemplate(p) == template));
        }

        private Session RequireSession()
        {
            return session ?? throw new InvalidOperationException("The workspace manager has no project: use a module's command center");
        }

        private ProjectData Project()
        {
            return RequireSession().Project ?? throw new InvalidOperationException("No project is open in this module");
        }

        private WorkspaceFile Workspace(InspectorApplication app)
        {
            return session?.Workspace ?? app.OpenWorkspace ?? throw new InvalidOperationException("No workspace is open");
        }

        private static string Input(List<Argument> args, int index)
        {
            if (index >= args.Count)
            {
                throw new ArgumentException($"Missing argument {index + 1}");
            }
            return args[index].Text;
        }

        private void Output(List<Argument> args, int index, string value)
        {
            string name = index < args.Count && !args[index].Quoted ? args[index].Text : null;
            if (name == null || !variables.ContainsKey(name))
            {
                throw new ArgumentException($"Argument {index + 1} must be a declared variable");
            }
            variables[name] = value;
        }

        /// <summary>
        /// Splits the text between the parentheses at the commas outside quotes. In a quoted string
        /// "${_dollar}" stands for "$".
        /// </summary>
        private static List<Argument> ParseArguments(string text)
        {
            var args = new List<Argument>();
            var current = new StringBuilder();
            bool quoted = false, inQuotes = false;
            foreach (char c in text + ",")
            {
                if (c == '"')
                {
                    inQuotes = !inQuotes;
                    quoted = true;
                }
                else if (c == ',' && !inQuotes)
                {
                    string value = quoted ? current.ToString().Replace("${_dollar}", "$") : current.ToString().Trim();
                    args.Add(new Argument { Text = value, Quoted = quoted });
                    current.Clear();
                    quoted = false;
                }
                else if (inQuotes || !char.IsWhiteSpace(c))
                {
                    current.Append(c);
                }
            }
            if (inQuotes)
            {
                throw new ArgumentException("Unterminated string");
            }
            return args;
        }

        private class Argument
        {
            public string Text { get; set; }
            public bool Quoted { get; set; }
        }
    }
}
