/*
 * Exercises the add-in's data-source layer against the InspectorApplication. It covers finding the
 * running instance and choosing its REST API version, and reading workspaces, projects, pieces,
 * objects, control views, report items and images. It also covers InspectorClient lookups by id or
 * name, the connection state in edit mode, and the save and change notifications. Every test
 * starts from AddinSession.RunningInstance(), whose DataSource it queries or wraps. The Collection
 * attribute keeps these tests from running in parallel with others in that collection, since tests
 * here change the application's Version, EditMode and data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using InspectorStandIn;
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Tests.Logic;
using Xunit;

namespace PolyWorksObmeVo.Tests.Polyworks
{
    /// <summary>
    /// The add-in's data-source layer as the add-in joins it (RoutingTable -> COM -> REST server of the
    /// stand-in application, DataSourceInspector, InspectorClient, the watch notifications), on the
    /// sample data.
    /// </summary>
    [Collection("InspectorApplication")]
    public class DataSourceTests
    {
        /// <summary>
        /// Path and ids of the sample data, compared with what the data source returns.
        /// </summary>
        private const string WorkspacePath = @"C:\Inspection\Bracket Line\Bracket Line.pwk";
        private const string WorkspaceId = "5e0d2c41-8b7a-4f36-a1c2-000100000001";
        private const string ProjectId = "5e0d2c41-8b7a-4f36-a1c2-010100000001";
        private const string Piece2Id = "5e0d2c41-8b7a-4f36-a1c2-020100000002";
        private const string CircleId = "5e0d2c41-8b7a-4f36-a1c2-030100000002";
        private const string OverviewId = "5e0d2c41-8b7a-4f36-a1c2-050100000001";
        /// <summary>
        /// The application is loaded again for each test instance. Tests change Version and
        /// EditMode on this object.
        /// </summary>
        private readonly InspectorApplication app = InspectorApplication.Load();

        [Fact]
        public async Task ConnectsToTheRunningProjectOverV1_1()
        {
            var data = await AddinSession.RunningInstance();

            Assert.Equal(("Bracket Line", WorkspaceId, WorkspacePath), (data.WorkspaceName, data.WorkspaceId, data.WorkspaceFullPath));
            Assert.Equal(("Bracket A", ProjectId), (data.ProjectName, data.ProjectId));
            Assert.Equal("2024.1.0", data.DataSource.GetVersion());
            // The URI base ending in /v1.1/ shows that the v1.1 API was chosen.
            Assert.EndsWith("/api/userdata/v1.1/", ((DataSourceRestApi)data.DataSource).URIBase.ToString());
        }

        [Fact]
        public async Task FallsBackToV1_0WhenV1_1IsNotServed()
        {
            // With this version the application does not serve v1.1, so the connection has to fall
            // back to v1.0.
            app.Version = "2020.5.2";

            var data = await AddinSession.RunningInstance();

            Assert.EndsWith("/api/userdata/v1.0/", ((DataSourceRestApi)data.DataSource).URIBase.ToString());
            Assert.Equal("Bracket A", data.ProjectName);
        }

        [Fact]
        public async Task ReadsWorkspacesProjectsPiecesAndTheActivePiece()
        {
            var ds = (await AddinSession.RunningInstance()).DataSource;

            Assert.Equal(new[] { "Bracket Line" }, (await ds.GetWorkspaces()).Select(w => w.Name));
            Assert.Equal(new[] { "Bracket A", "Bracket B" }, (await ds.GetProjects(WorkspaceId)).Select(p => p.Name));
            // Of the workspace's two projects, only Bracket A is active.
            Assert.Equal(new[] { "Bracket A" }, (await ds.GetActiveProjects(WorkspaceId)).Select(p => p.Name));
            Assert.Equal(new[] { "Piece 001", "Piece 002", "Piece 003" }, (await ds.GetPieces(WorkspaceId, ProjectId)).Select(p => p.PieceName));
            Assert.Equal("Template A", Assert.Single(await ds.GetPieceTemplates(WorkspaceId, ProjectId)).Name);
            Assert.Equal("SN-1002", (await ds.GetPiece(WorkspaceId, ProjectId, Piece2Id)).SerialNumber);
            Assert.Equal("Piece 002", (await ds.GetActivePiece(WorkspaceId, ProjectId)).BaseName);

            // OpenPieceCOM switches the active piece through COM, and the REST read right after
            // sees the change.
            Assert.True(ds.OpenPieceCOM(WorkspacePath, "Bracket A", "Piece 003"));
            Assert.Equal("Piece 003", (await ds.GetActivePiece(WorkspaceId, ProjectId)).BaseName);
        }

        [Fact]
        public async Task ReadsObjectsWithAFilterAndTheirDimensions()
        {
            var ds = (await AddinSession.RunningInstance()).DataSource;

            var all = await ds.GetMeasurementObjects(WorkspaceId, ProjectId, Piece2Id);
            // Objects come back as their concrete types, in the order Plane, Circle, Cylinder.
            Assert.Equal(new[] { typeof(Plane), typeof(Circle), typeof(Cylinder) }, all.Select(o => o.GetType()));
            var circle = Assert.IsType<Circle>(Assert.Single(await ds.GetMeasurementObjects(WorkspaceId, ProjectId, Piece2Id, QueryFilters.ByIdOrName("Circle 1"))));
            Assert.Equal("Mounting hole", circle.CustomProperties.Single().Value);

            var diameter = Assert.Single(await ds.GetMeasurementObjectDimensions(WorkspaceId, ProjectId, Piece2Id, CircleId, QueryFilters.ByDimensionIdOrName("Diameter")));
            // Dev is Meas minus Nom: 11.97 - 12.0 = -0.03.
            Assert.Equal((12.0, 11.97, -0.03, "Pass"), (diameter.Nom, diameter.Meas, diameter.Dev.Value, diameter.Test));
            Assert.Equal("Circle 1", diameter.ObjectName);
            var position = await ds.GetMeasurementObjectDimension(WorkspaceId, ProjectId, Piece2Id, CircleId, "5e0d2c41-8b7a-4f36-a1c2-040100000003");
            Assert.Equal(60, position.PercentTol);
            // Asking for this piece id's objects raises IMOpenAPI.RestException instead of
            // returning an empty list.
            await Assert.ThrowsAsync<IMOpenAPI.RestException>(() => ds.GetMeasurementObjects(WorkspaceId, ProjectId, "5e0d2c41-8b7a-4f36-a1c2-020100000001"));
        }

        [Fact]
        public async Task ReadsControlViewsWithTheirDimensionsAndSnapshotImages()
        {
            var ds = (await AddinSession.RunningInstance()).DataSource;

            Assert.Equal(new[] { "Overview", "Hole Detail" }, (await ds.GetControlViews(WorkspaceId, ProjectId, Piece2Id)).Select(v => v.Name));
            Assert.Equal("Overview", (await ds.GetControlView(WorkspaceId, ProjectId, Piece2Id, OverviewId)).Name);
            var controls = await ds.GetControlViewDimensions(WorkspaceId, ProjectId, Piece2Id, OverviewId);
            Assert.Equal(new[] { "Plane 1", "Circle 1", "Cylinder 1" }, controls.Select(d => d.ObjectName));
            var snapshot = Assert.Single(await ds.GetControlViewSnapshots(WorkspaceId, ProjectId, Piece2Id, OverviewId));
            // The image is disposed as soon as its size is read.
            using (var image = await ds.GetControlViewSnapshotImage(WorkspaceId, ProjectId, Piece2Id, OverviewId, snapshot.Id))
            {
                Assert.Equal((640, 400), (image.Width, image.Height));
            }
        }

        [Fact]
        public async Task ReadsReportItemTablesAndImages()
        {
            var ds = (await AddinSession.RunningInstance()).DataSource;

            var table = Assert.Single(await ds.GetReportItemTables(WorkspaceId, ProjectId, Piece2Id));
            Assert.Equal("Control Table", table.Name);
            // Content[2] is one table row as strings, numbers included.
            Assert.Equal(new[] { "Circle 1", "Diameter", "12", "11.97", "-0.03", "Pass" }, table.Content[2]);
            Assert.Equal("Control Table", (await ds.GetReportItemTable(WorkspaceId, ProjectId, Piece2Id, table.Id)).Name);
            Assert.Equal("Bracket A Report", Assert.Single(await ds.GetReports(WorkspaceId, ProjectId, Piece2Id)).Name);
            var snapshot = Assert.Single(await ds.GetReportItemSnapshot(WorkspaceId, ProjectId, Piece2Id));
            using (var image = await ds.GetReportItemSnapshotImage(WorkspaceId, ProjectId, Piece2Id, snapshot.Id))
            {
                Assert.Equal((800, 500), (image.Width, image.Height));
            }
        }

        [Fact]
        public async Task ClientFindsResourcesByIdOrName()
        {
            var client = new InspectorClient((await AddinSession.RunningInstance()).DataSource);

            var workspace = await client.GetWorkspaceAsync("Bracket Line");
            // A lookup by name and a lookup by id return the same instance.
            Assert.Same(workspace, await client.GetWorkspaceAsync(WorkspaceId));
            var project = await client.GetProjectAsync(workspace, "Bracket A");
            var piece = await client.GetPieceBaseAsync(workspace, project, "Piece 002");
            Assert.Equal(Piece2Id, piece.Id);
            var circle = await client.GetMeasurementObjectAsync(workspace, project, piece, CircleId);
            Assert.Equal("Circle 1", circle.Name);
            Assert.Equal(0.12, (await client.GetMeasurementObjectDimensionAsync(workspace, project, piece, circle, "Position")).Meas);
            var view = await client.GetControlViewAsync(workspace, project, piece, "Hole Detail");
            Assert.Equal(12.0, (await client.GetControlViewDimensionAsync(workspace, project, piece, view, "Diameter")).Nom);
            // Content has four rows; minus one leaves three.
            Assert.Equal(3, (await client.GetReportTableAsync(workspace, project, piece, "Control Table")).Content.Count - 1);
        }

        [Fact]
        public async Task MissingResourcesAreNotFound()
        {
            var client = new InspectorClient((await AddinSession.RunningInstance()).DataSource);
            var workspace = await client.GetWorkspaceAsync(WorkspaceId);
            var project = await client.GetProjectAsync(workspace, ProjectId);
            var piece = await client.GetPieceBaseAsync(workspace, project, Piece2Id);

            await Assert.ThrowsAsync<NotFoundException>(() => client.GetWorkspaceAsync("Other Line"));
            // Bracket B is one of the workspace's projects, yet the client does not find it,
            // unlike Bracket A, the active one.
            await Assert.ThrowsAsync<NotFoundException>(() => client.GetProjectAsync(workspace, "Bracket B"));
            await Assert.ThrowsAsync<NotFoundException>(() => client.GetMeasurementObjectAsync(workspace, project, piece, "Sphere 9"));
            await Assert.ThrowsAsync<NotFoundException>(() => client.GetReportTableAsync(workspace, project, piece, "Part Snapshot"));
        }

        [Fact]
        public async Task EditModeMakesTheConnectionUnstable()
        {
            var ds = (await AddinSession.RunningInstance()).DataSource;
            // The connection is OK before edit mode is switched on.
            Assert.Equal(ConnectionState.State.OK, (await ds.TestConnection()).Status);

            app.EditMode = true;

            var state = await ds.TestConnection();
            Assert.Equal(ConnectionState.State.Unstable, state.Status);
            Assert.Equal("The application is in edit mode", state.Msg);
        }

        [Fact]
        public async Task ListeningGetsTheStatusThenTheNotifications()
        {
            var ds = (await AddinSession.RunningInstance()).DataSource;
            var saved = new TaskCompletionSource<bool>();
            var changed = new TaskCompletionSource<bool>();
            // TrySetResult lets a handler fire more than once without throwing.
            ds.OnMessageSave += (s, e) => saved.TrySetResult(true);
            ds.OnMessageChange += (s, e) => changed.TrySetResult(true);

            await ds.StartListening();
            // Right after listening starts, the status reads Saved.
            Assert.Equal(SaveStatus.Saved, ds.GetSaveStatus());

            app.Modify(app.GetWorkspace(WorkspacePath).GetProject("Bracket A"));
            // The 5-second delay bounds the wait; Same fails if the delay finished first.
            Assert.Same(changed.Task, await Task.WhenAny(changed.Task, Task.Delay(5000)));
            Assert.Equal(SaveStatus.Unsaved, ds.GetSaveStatus());

            // Saving through the data source raises the save notification and sets the status back
            // to Saved.
            ds.SaveProject(WorkspacePath, "Bracket A");
            Assert.Same(saved.Task, await Task.WhenAny(saved.Task, Task.Delay(5000)));
            Assert.Equal(SaveStatus.Saved, ds.GetSaveStatus());
            await ds.StopListening();
        }
    }
}
