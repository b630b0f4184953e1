/*
 * These tests drive InspectorCOM and MSCLWorkspaceManager against an InspectorApplication built by
 * Load(), then read the same application's workspace and sessions to check what each call changed.
 * xUnit creates a new class instance for each [Fact], so every test gets fresh app and inspector
 * fields. The Collection attribute puts the class in the "InspectorApplication" collection, and
 * the assembly-level setting in AddinSession turns off parallel test runs. In the loaded data only
 * Bracket A is running. One test starts the add-in's console menu as a separate process and reads
 * what it prints.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using InspectorStandIn;
using PWInspectorCOM;
using Xunit;

namespace PolyWorksObmeVo.Tests.COM
{
    /// <summary>
    /// PWInspectorCOM's InspectorCOM and MSCLWorkspaceManager as the add-in calls them, on the stand-in
    /// application loaded from its sample data.
    /// </summary>
    [Collection("InspectorApplication")]
    public class InspectorCOMTests
    {
        /// <summary>
        /// The same full path is the key passed to GetWorkspace and the WorkspaceName that
        /// InspectorCOM reports for an instance.
        /// </summary>
        private const string WorkspacePath = @"C:\Inspection\Bracket Line\Bracket Line.pwk";
        private readonly InspectorApplication app = InspectorApplication.Load();
        private readonly InspectorCOM inspector = new InspectorCOM();

        /// <summary>
        /// The project is looked up again on every call, so an assertion sees the state after the
        /// InspectorCOM call that came before it.
        /// </summary>
        private ProjectData Project(string name) => app.GetWorkspace(WorkspacePath).GetProject(name);

        [Fact]
        public void ListsRunningInstancesWithTheirVersion()
        {
            var instances = inspector.GetInspectorReviewerInstances();

            // Assert.Single fails unless exactly one instance is running, and the loaded data
            // starts only Bracket A.
            var instance = Assert.Single(instances);
            Assert.Equal(WorkspacePath, instance.WorkspaceName);
            Assert.Equal("Bracket A", instance.ProjectName);
            Assert.Equal("2024.1.0", instance.SourceVersion);
            Assert.True(inspector.IsMetrologySuiteAvailable());
            Assert.False(inspector.IsSDKActivationAvailable());
        }

        [Fact]
        public void StartsTheRestServerOnAFreePortFrom8080()
        {
            // Hold the first free port from 8080 on (the one PWInspectorCOM tries first unless it is taken meanwhile).
            TcpListener taken = null;
            // The loop probes ports from 8080 upward with no upper bound and stops at the first
            // listener whose Start succeeds.
            for (int port = 8080; taken == null; port++)
            {
                try
                {
                    taken = new TcpListener(IPAddress.Loopback, port);
                    taken.Start();
                }
                catch (SocketException)
                {
                    // Start threw because the port is in use, so taken is reset to null to keep
                    // the loop going.
                    taken = null;
                }
            }
            try
            {
                var instance = inspector.StartRESTServerInInstance(WorkspacePath, "Bracket A");

                Assert.True(instance.Port >= 8080);
                // If 8080 was free, the test now holds 8080, so the server has to report 8081 or a
                // higher port.
                Assert.NotEqual(((IPEndPoint)taken.LocalEndpoint).Port, instance.Port);
                Assert.Equal(instance.Port, app.Sessions.Single().Port);
                // Bracket B has no running session, so no server can be started for it and the
                // call returns null.
                Assert.Null(inspector.StartRESTServerInInstance(WorkspacePath, "Bracket B"));
            }
            finally
            {
                // The listener is stopped in finally so the held port is released even when an
                // assertion fails.
                taken.Stop();
            }
        }

        [Fact]
        public void SetsTheActivePieceOrTemplate()
        {
            Assert.True(inspector.SetActivePiece(WorkspacePath, "Bracket A", "Piece 003"));
            Assert.Equal("Piece 003", Project("Bracket A").ActivePiece);

            // With the flag set to true a template name is accepted. With false, the same name is
            // refused.
            Assert.True(inspector.SetActivePiece(WorkspacePath, "Bracket A", "Template A", true));
            Assert.Equal("Template A", Project("Bracket A").ActivePiece);

            Assert.False(inspector.SetActivePiece(WorkspacePath, "Bracket A", "Template A", false));
            Assert.False(inspector.SetActivePiece(WorkspacePath, "Bracket A", "Piece 999"));
            // Neither refused call changed the active piece.
            Assert.Equal("Template A", Project("Bracket A").ActivePiece);
        }

        [Fact]
        public void SavesTheProject()
        {
            // The project is modified first, so the Saved check comes after a real change.
            app.Modify(Project("Bracket A"));

            Assert.True(inspector.Save(WorkspacePath, "Bracket A"));
            Assert.True(Project("Bracket A").Saved);
            // Bracket B is not running here, so Save reports false.
            Assert.False(inspector.Save(WorkspacePath, "Bracket B"));
        }

        [Fact]
        public void LaunchesAnInspectorOnAProjectThatIsNotRunning()
        {
            Assert.True(inspector.LaunchInstance(WorkspacePath, "Bracket B", "Piece 001"));

            Assert.Equal(new[] { "Bracket A", "Bracket B" }, inspector.GetInspectorReviewerInstances().Select(i => i.ProjectName));
            Assert.True(inspector.SetActivePiece(WorkspacePath, "Bracket B", "Piece 001"));
            // An empty piece name on a project that is already running still returns true but adds
            // no second session for it, so the count stays at 2.
            Assert.True(inspector.LaunchInstance(WorkspacePath, "Bracket B", ""));
            Assert.Equal(2, app.Sessions.Count);
        }

        [Fact]
        public void LaunchesTheViewerWithoutTheMetrologySuite()
        {
            app.MetrologySuite = false;

            Assert.False(inspector.IsMetrologySuiteAvailable());
            Assert.True(inspector.LaunchInstance(WorkspacePath, "Bracket B", ""));
            // Without the metrology suite, the newly launched project is listed before Bracket A.
            Assert.Equal(new[] { "Bracket B", "Bracket A" }, inspector.GetInspectorReviewerInstances().Select(i => i.ProjectName));
        }

        [Fact]
        public void OpensAWorkspaceAndListsItsProjects()
        {
            var mscl = new MSCLWorkspaceManager();

            mscl.FILE.OPEN_WORKSPACE(WorkspacePath);

            Assert.Equal(2, mscl.TREEVIEW.POLYWORKS_INSPECTOR_PROJECT.COUNT.GET());
            // Names are read by zero-based index: index 1 is the second of the two projects, and
            // index 2 is past the end and throws.
            Assert.Equal("Bracket B", mscl.TREEVIEW.POLYWORKS_INSPECTOR_PROJECT.NAME.GET(1));
            Assert.Equal("Bracket Line", mscl.WORKSPACE.PROPERTIES.NAME.GET(WorkspacePath));
            Assert.Equal("2024.1.0", mscl.HELP.SOFTWARE.VERSION.GET());
            Assert.ThrowsAny<Exception>(() => mscl.FILE.OPEN_WORKSPACE(@"C:\Inspection\Missing.pwk"));
            Assert.ThrowsAny<Exception>(() => mscl.TREEVIEW.POLYWORKS_INSPECTOR_PROJECT.NAME.GET(2));
        }

        [Fact]
        public void AFailingScriptReportsItsMessage()
        {
            Assert.False(inspector.LoadConfig(@"C:\Inspection\config.cfg"));
            Assert.NotEmpty(inspector.LastErrorMsg);
        }

        [Fact]
        public void AccessDeniedBecomesPermissionException()
        {
            var managers = new DeniedManagers();
            // These are the same three collaborators the constructor takes, with DeniedManagers
            // shared by InspectorCOM and CustomIMInspect.
            var denied = new InspectorCOM(managers, new CustomIMInspect(managers), new SDKCapabilities());

            // The COMException thrown by RunningModulesGet reaches the caller as a
            // PermissionException.
            Assert.Throws<PermissionException>(() => denied.GetInspectorReviewerInstances());
        }

        /// <summary>
        /// Only RunningModulesGet fails. The module getters and CreateCommandCenter just return
        /// null.
        /// </summary>
        private class DeniedManagers : IAllManagers
        {
            public object Inspect_ModuleGet(string workspaceName, string project) => null;
            public object Review_ModuleGet(string workspaceName, string project) => null;
            public IMWorkspaceManagerLib.IIMCommandCenter CreateCommandCenter() => null;

            public void RunningModulesGet(int type, out Array workspaces, out Array projects)
            {
                // The unchecked cast is needed because 0x80080005 is larger than int.MaxValue, so
                // the literal is a uint.
                throw new COMException("Retrieving the COM class factory failed (Exception from HRESULT: 0x80080005 (CO_E_SERVER_EXEC_FAILURE))", unchecked((int)0x80080005));
            }
        }

        [Fact]
        public void TheConsoleMenuListsTheRunningInstances()
        {
            // This runs the assembly that holds InspectorCOM under mono. CodeBase is a URI, so it
            // is turned into a local path and quoted in case it contains spaces.
            var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + new Uri(typeof(InspectorCOM).Assembly.CodeBase).LocalPath + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var menu = System.Diagnostics.Process.Start(start))
            {
                // Option 3 is written to the menu's input before its output is read.
                menu.StandardInput.WriteLine("3");
                // Reading runs on a separate task so the wait can time out. Lines are skipped
                // until one starts with " Instance", and the task returns null if the output ends
                // first.
                var listed = System.Threading.Tasks.Task.Run(() =>
                {
                    string line;
                    while ((line = menu.StandardOutput.ReadLine()) != null && !line.StartsWith(" Instance"))
                    {
                    }
                    return line;
                });
                bool answered = listed.Wait(20000);
                // The menu is killed whether or not it answered within 20 seconds, so no process
                // is left waiting for input.
                menu.Kill();

                Assert.True(answered, "the menu did not answer");
                Assert.Equal(" Instance w[" + WorkspacePath + "] p[Bracket A]", listed.Result);
            }
        }
    }
}
