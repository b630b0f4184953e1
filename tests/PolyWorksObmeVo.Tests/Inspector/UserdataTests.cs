/*
 * These tests run Userdata through IMOpenAPI.Client against an HttpListener on a free loopback
 * port. Serve strips the API base path from each request, unescapes it, and looks up the reply
 * that the test stored in replies under that relative path and query. Any path with no stored
 * reply gets a 404 with a JSON message. Each test fills replies before calling Userdata, and
 * Dispose closes the listener, which ends Serve.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using IMOpenAPI;
using LanroVel.Inspector;
using Xunit;

namespace PolyWorksObmeVo.Tests.Inspector
{
    /// <summary>
    /// LanroVel.Inspector's Userdata over IMOpenAPI.Client against a small HTTP listener that answers fixed replies by path.
    /// </summary>
    public class UserdataTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, (int status, string body)> replies = new Dictionary<string, (int, string)>();
        private readonly Userdata userdata;

        public UserdataTests()
        {
            // FreePort binds port 0 so the system picks a port, reads the port, and releases it
            // for the HttpListener.
            int port = FreePort();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Serve is not awaited. It runs until Close makes GetContextAsync throw, then returns.
            Task.Run(Serve);
            // The base address ends with a slash, so relative request paths are appended after
            // "v1.1/".
            var client = new Client { BaseAddress = new Uri($"http://127.0.0.1:{port}/api/userdata/v1.1/") };
            userdata = new Userdata(client);
        }

        private static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { return; }
                // For example, "/api/userdata/v1.1/Workspaces" becomes the key "Workspaces".
                string path = ctx.Request.Url.PathAndQuery.Substring("/api/userdata/v1.1/".Length);
                // Unescaping lets keys with spaces and quotes, such as the filter query below,
                // match the percent-encoded request.
                var (status, body) = replies.TryGetValue(Uri.UnescapeDataString(path), out var r) ? r : (404, "{\"id\":\"nf\",\"message\":\"not found\"}");
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // The response is sent only when Close is called.
                ctx.Response.Close();
            }
        }

        public void Dispose() => listener.Close();

        [Fact]
        public async Task ListsWorkspaces()
        {
            replies["Workspaces"] = (200, "[{\"Id\":\"w1\",\"Name\":\"Plant\",\"schemaType\":\"workspace\"},{\"Id\":\"w2\",\"Name\":\"Lab\",\"schemaType\":\"workspace\"}]");
            var workspaces = await userdata.WorkspacesGet();
            Assert.Equal(new[] { "Plant", "Lab" }, workspaces.ConvertAll(w => w.Name));
            Assert.Equal("w2", workspaces[1].Id);
        }

        [Fact]
        public async Task MeasurementObjectsArriveAsTheirFeatureTypes()
        {
            // The key includes the query string because Serve looks replies up by PathAndQuery.
            replies["Workspaces/w1/Projects/p1/Pieces/k1/MeasurementObjects?filter=Name eq 'x'"] = (200,
                "[{\"Id\":\"o1\",\"Name\":\"Plane 1\",\"schemaType\":\"plane\",\"Fit Type\":\"Best-Fit\"}," +
                "{\"Id\":\"o2\",\"Name\":\"Cylinder 1\",\"schemaType\":\"cylinder\"}," +
                "{\"Id\":\"o3\",\"Name\":\"Hem 1\",\"schemaType\":\"hemmedEdgeComparisonPoint\"}]");
            var objects = await userdata.WorkspacesProjectsPiecesMeasurementObjectsGet("w1", "p1", "k1", "Name eq 'x'");
            var plane = Assert.IsType<Plane>(objects[0]);
            Assert.Equal("Best-Fit", plane.FitType);
            Assert.IsType<Cylinder>(objects[1]);
            Assert.Equal("Cylinder 1", objects[1].Name);
            Assert.IsType<HemmedEdgeComparisonPoint>(objects[2]);
        }

        [Fact]
        public async Task NonSuccessReplyRaisesRestException()
        {
            // No reply is stored for "missing", so the server's 404 reply is what Userdata
            // receives.
            var e = await Assert.ThrowsAsync<RestException>(() => userdata.WorkspacesWorkspaceIdGet("missing"));
            Assert.Equal(HttpStatusCode.NotFound, e.StatusCode);
            Assert.Contains("not found", e.Content);
        }

        [Fact]
        public void QuerySkipsNullsAndRefusesMissingRequired()
        {
            // "b" is dropped because its value is null and it is not required, while "a" and "c"
            // keep their order, giving "?a=1&c=x".
            Assert.Equal("?a=1&c=x", QueryParam.ConstructQuery(new QueryParam("a", 1, false), new QueryParam("b", null, false), new QueryParam("c", "x", true)));
            Assert.Equal("", QueryParam.ConstructQuery());
            // A required parameter with a null value is refused rather than skipped.
            Assert.Throws<ArgumentException>(() => QueryParam.ConstructQuery(new QueryParam("id", null, true)));
        }
    }
}
