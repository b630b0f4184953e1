// Stand-in for the inspection application's REST API (see RestServer.cs): the resources under
// Workspaces/..., built from the application state as the module that serves them sees it. Its
// workspace and its open project are there; below a piece, only the active piece's data is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace InspectorStandIn
{
    internal class Resources
    {
        private readonly Session session;
        private readonly ProjectData project;
        private string href;

        public Resources(InspectorApplication app, Session session)
        {
            this.session = session;
            project = session.Project;
        }

        /// <summary>
        /// The resource at the path below the API root: a list of resources, one resource, or a PNG
        /// image. Throws KeyNotFoundException when there is none.
        /// </summary>
        public object Walk(List<string> path)
        {
            Expect(path, 0, "Workspaces");
            var workspaces = session.Workspace == null ? new JObject[0] : new[] { session.Workspace.Resource };
            return Collection(path, 1, workspaces, Workspace, (p, at) =>
            {
                Expect(path, at, "Projects");
                if (path.Count > at + 1 && path[at + 1] != project?.Id)
                {
                    throw new KeyNotFoundException($"Project {path[at + 1]} is not open");
                }
                return Collection(path, at + 1, session.Workspace.Projects.Select(d => d.Resource), Project, (q, below) =>
                {
                    Expect(path, below, "Pieces");
                    return Collection(path, below + 1, project.Pieces, Piece, PieceData);
                });
            });
        }

        private object PieceData(List<string> path, int at)
        {
            var piece = project.Pieces.First(p => (string)p["Id"] == path[at - 1]);
            if (ProjectData.PieceName(piece) != project.ActivePiece)
            {
                throw new KeyNotFoundException($"Piece {ProjectData.PieceName(piece)} is not open");
            }
            href = string.Join("/", path.Take(at));
            switch (path.Count > at ? path[at] : null)
            {
                case "MeasurementObjects":
                    return Collection(path, at + 1, project.Objects, MeasurementObject, (p, below) =>
                    {
                        var measured = project.Objects.First(o => (string)o["Id"] == path[below - 1]);
                        Expect(path, below, "Dimensions");
                        return Collection(path, below + 1, measured["Dimensions"].Cast<JObject>(), d => Dimension(measured, d), null);
                    });
                case "ControlViews":
                    return Collection(path, at + 1, project.ControlViews, ControlView, (p, below) =>
                    {
                        var view = project.ControlViews.First(v => (string)v["Id"] == path[below - 1]);
                        switch (path[below])
                        {
                            case "Dimensions":
                                var ids = view["Dimensions"].Select(t => (string)t).ToList();
                                return Collection(path, below + 1, AllDimensions().Where(d => ids.Contains((string)d["Id"])), d => d, null);
                            case "ControlViewSnapshots":
                                return Collection(path, below + 1, view["Snapshots"].Cast<JObject>(), Snapshot, (q, image) =>
                                {
                                    Expect(path, image, "Image");
                                    var snapshot = view["Snapshots"].Cast<JObject>().First(s => (string)s["Id"] == path[image - 1]);
                                    return SnapshotImage.Draw(snapshot, ProjectData.PieceName(piece), Dimensions(view));
                                });
                        }
                        throw new KeyNotFoundException($"No resource {path[below]}");
                    });
                case "ReportItems":
                    return Collection(path, at + 1, project.ReportItems, ReportItem, (p, below) =>
                    {
                        var item = project.ReportItems.First(r => (string)r["Id"] == path[below - 1]);
                        Expect(path, below, "Image");
                        if ((string)item["schemaType"] != "ReportItemSnapshot")
                        {
                            throw new KeyNotFoundException($"Report item {item["Name"]} has no image");
                        }
                        return SnapshotImage.Draw(item, ProjectData.PieceName(piece), AllDimensions().ToList());
                    });
                case "Reports":
                    return Collection(path, at + 1, project.Reports, r => Typed(new JObject { ["Id"] = r["Id"], ["Name"] = r["Name"] }, "Report"), null);
            }
            throw new KeyNotFoundException($"No resource {string.Join("/", path)}");
        }

        /// <summary>
        /// path[at - 1] names a collection: the whole list when the path ends there, else the item
        /// with the id at path[at], or what lies below it.
        /// </summary>
        private static object Collection(List<string> path, int at, IEnumerable<JObject> items, Func<JObject, JObject> resource, Func<List<string>, int, object> below)
        {
            if (path.Count == at)
            {
                return items.Select(resource).ToList();
            }
            var item = items.FirstOrDefault(i => (string)i["Id"] == path[at]) ?? throw new KeyNotFoundException($"{path[at - 1]}: no item with id {path[at]}");
            if (path.Count == at + 1)
            {
                return resource(item);
            }
            if (below == null)
            {
                throw new KeyNotFoundException($"No resource {path[at + 1]}");
            }
            return below(path, at + 1);
        }

        private static void Expect(List<string> path, int at, string name)
        {
            if (path.Count <= at || path[at] != name)
            {
                throw new KeyNotFoundException($"No resource {(path.Count > at ? path[at] : "")}");
            }
        }

        private static JObject Workspace(JObject workspace)
        {
            return Typed(new JObject { ["Id"] = workspace["Id"], ["Name"] = workspace["Name"] }, "Workspace");
        }

        private static JObject Project(JObject data)
        {
            var resource = new JObject { ["Id"] = data["Id"], ["Name"] = data["Name"] };
            resource.Merge(data["Properties"]);
            return Typed(resource, "Project");
        }

        private static JObject Piece(JObject piece)
        {
            return Typed((JObject)piece.DeepClone(), "PieceBase", (string)piece["schemaType"]);
        }

        private JObject MeasurementObject(JObject measured)
        {
            var resource = (JObject)measured.DeepClone();
            resource["Dimensions"] = new JArray(measured["Dimensions"].Select(d => $"{href}/MeasurementObjects/{measured["Id"]}/Dimensions/{d["Id"]}"));
            return Typed(resource, "MeasurementObject", "Feature", (string)measured["schemaType"]);
        }

        private static JObject ControlView(JObject view)
        {
            return Typed(new JObject { ["Id"] = view["Id"], ["Name"] = view["Name"] }, "ControlView");
        }

        private JObject Snapshot(JObject snapshot)
        {
            string image = project.ReportItems.Contains(snapshot)
                ? $"{href}/ReportItems/{snapshot["Id"]}/Image"
                : $"{href}/ControlViews/{project.ControlViews.First(v => v["Snapshots"].Contains(snapshot))["Id"]}/ControlViewSnapshots/{snapshot["Id"]}/Image";
            return Typed(new JObject
            {
                ["Id"] = snapshot["Id"],
                ["Name"] = snapshot["Name"],
                ["Width"] = snapshot["Width"],
                ["Height"] = snapshot["Height"],
                ["Medias"] = new JArray(new JObject { ["Href"] = image, ["Rel"] = "image" })
            }, "ReportItem", "ReportItemSnapshot");
        }

        /// <summary>
        /// A table item lists the controls of its control view with their values on the active piece.
        /// </summary>
        private JObject ReportItem(JObject item)
        {
            if ((string)item["schemaType"] != "ReportItemTable")
            {
                return Snapshot(item);
            }
            var content = new JArray { new JArray("Object", "Control", "Nom", "Meas", "Dev", "Test") };
            var view = project.ControlViews.FirstOrDefault(v => (string)v["Name"] == (string)item["ControlView"]);
            foreach (var d in view == null ? new List<JObject>() : Dimensions(view))
            {
                content.Add(new JArray(d["Object Name"], d["Control"], Text(d["Nom"]), Text(d["Meas"]), Text(d["Dev"]?["Value"]), Text(d["Test"])));
            }
            return Typed(new JObject { ["Id"] = item["Id"], ["Name"] = item["Name"], ["Content"] = content }, "ReportItem", "ReportItemTable");
        }

        private static string Text(JToken value)
        {
            return value == null || value.Type == JTokenType.Null ? "" : value.Type == JTokenType.Float || value.Type == JTokenType.Integer
                ? ((double)value).ToString("0.###", CultureInfo.InvariantCulture) : (string)value;
        }

        private List<JObject> Dimensions(JObject view)
        {
            var ids = view["Dimensions"].Select(t => (string)t).ToList();
            return AllDimensions().Where(d => ids.Contains((string)d["Id"])).OrderBy(d => ids.IndexOf((string)d["Id"])).ToList();
        }

        private IEnumerable<JObject> AllDimensions()
        {
            return project.Objects.SelectMany(o => o["Dimensions"].Cast<JObject>().Select(d => Dimension(o, d)));
        }

        /// <summary>
        /// A control with its values on the active piece: measured value, deviation from nominal,
        /// out-of-tolerance amount, share of the tolerance used and pass/fail.
        /// </summary>
        private JObject Dimension(JObject measured, JObject control)
        {
            var resource = (JObject)control.DeepClone();
            double? meas = (double?)control["Meas"]?[project.ActivePiece];
            double? nom = (double?)control["Nom"];
            double up = (double?)control["Tol"]?["Up"] ?? 0, lo = (double?)control["Tol"]?["Lo"] ?? 0;
            resource["Meas"] = meas;
            resource["Object Name"] = measured["Name"];
            if (meas.HasValue && nom.HasValue)
            {
                double dev = Math.Round(meas.Value - nom.Value, 6);
                double outTol = Math.Round(dev > up ? dev - up : dev < lo ? dev - lo : 0, 6);
                double limit = dev >= 0 ? up : lo;
                resource["Dev"] = new JObject { ["Value"] = dev };
                resource["Out Tol"] = outTol;
                resource["% Tol"] = limit == 0 ? 0 : (int)Math.Round(100 * dev / limit);
                resource["Test"] = outTol == 0 ? "Pass" : "Fail";
            }
            return Typed(resource, "Dimension");
        }

        /// <summary>
        /// Sets the schema type (the last name, as the add-in reads it) and the type hierarchy, from the type itself up
        /// to Resource (the tree groups objects by the entry three from the end: Feature, ComparisonPoint, ...).
        /// </summary>
        private static JObject Typed(JObject resource, params string[] hierarchy)
        {
            resource["schemaType"] = hierarchy.Last();
            resource["SchemaTypeHierarchy"] = new JArray(hierarchy.Reverse().Concat(new[] { "Resource" }));
            return resource;
        }
    }
}
