/*
 * Reads and writes the add-in's data kept in the workbook's custom XML parts under an ObmeVo root:
 * an add-in version, a data version, a list of snapshots, and project data holding workspaces and
 * their projects. ReportIO is the entry point, and each Read or Write makes a fresh CustomXMLData
 * on the same workbook. Reading scans every non-built-in part for each section. Writing first
 * stores one XML string per section through XMLCreator, then SaveAllXMLNodes replaces the existing
 * ObmeVo parts with a single part joining them. The setters must therefore run before
 * SaveAllXMLNodes, and a section that was not set is written as empty text.
 */
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Util;
using LanroVel.Inspector;
using System;

namespace PolyWorksObmeVo.Logic.IO
{
    /// <summary>
    /// Version, snapshots and project data as read from the workbook or as they are to be written
    /// to it.
    /// </summary>
    public class ReportXmlData
    {
        public RLVersion AddinVersion { get; set; }
        public Version DataDocumentVersion { get; set; }
        public List<PWSnap> Snaps { get; set; }
        public PWProjectData Project { get; set; }

        public ReportXmlData()
        {
            // Starts as an empty list because Write's snapshot builder iterates it and would throw
            // on null.
            Snaps = new List<PWSnap>();
        }
    }

    public class ReportIO : IReportIO
    {
        private Workbook Workbook { get; set; }

        public ReportIO(Workbook wb)
        {
            Workbook = wb;
        }

        /// <summary>
        /// Reads the sections in a fixed order. Version errors can throw out of here, while
        /// snapshot and project data errors are logged inside their readers and give partial or
        /// empty results.
        /// </summary>
        public ReportXmlData Read()
        {
            var customXmlData = new CustomXMLData(Workbook);
            // new Version needs at least major.minor. The 1.0 fallback for a workbook without
            // DataVersion parses, but the empty string returned after a logged read error makes
            // this constructor throw.
            var documentVersion = new Version(customXmlData.GetDocumentDataVersion());
            var addinVersion = customXmlData.GetAddinVersion();
            string version = "0"; // We have version of snapshots in here too...
            var snapshots = customXmlData.GetSnapshots(out version);
            var projectData = customXmlData.GetProjectData();
            return new ReportXmlData()
            {
                AddinVersion = addinVersion,
                DataDocumentVersion = documentVersion,
                Project = projectData,
                Snaps = snapshots
            };
        }

        /// <summary>
        /// DataDocumentVersion is not passed on, because the stored data version always comes from
        /// CreateDataVersionNode. AddinVersion must be non-null, since its fields are read to build
        /// the node.
        /// </summary>
        public void Write(ReportXmlData report)
        {
            var customXmlData = new CustomXMLData(Workbook);
            customXmlData.SetVersion(report.AddinVersion);
            // The snapshot version is always written as 1.
            customXmlData.SetSnapshots("1", report.Snaps);
            customXmlData.SetProjectData(report.Project);
            // Must come last, because it writes whatever the three setters above stored.
            customXmlData.SaveAllXMLNodes();
        }
    }

    /// <summary>
    /// Holds one XML string per section until SaveAllXMLNodes writes them, and reads sections back
    /// by querying the workbook's custom XML parts directly.
    /// </summary>
    internal class CustomXMLData
    {
        private string XmlVersion { get; set; }
        private string XmlSnapshot { get; set; }
        private string XmlProjectData { get; set; }
        private Workbook Workbook { get; set; }
        private XMLCreator XMLCreator { get; set; }

        public CustomXMLData(Workbook wb)
        {
            // Empty until the matching setter runs, so an unset section contributes nothing to the
            // saved part.
            XmlVersion = string.Empty;
            XmlSnapshot = string.Empty;
            XmlProjectData = string.Empty;
            Workbook = wb;
            XMLCreator = new XMLCreator();
        }

        /// <summary>
        /// Deletes every existing custom part whose XML starts with &lt;ObmeVo&gt; before
        /// adding the new one, so only one remains; a part with an XML declaration or leading
        /// whitespace would not match and would stay.
        /// </summary>
        public void SaveAllXMLNodes()
        {
            var enumXml = Workbook.CustomXMLParts.GetEnumerator();
            enumXml.Reset();
            while (enumXml.MoveNext())
            {
                var customXmlPart = (CustomXMLPart)enumXml.Current;
                // Only non-built-in parts are examined, here and in every reader below.
                if (customXmlPart.BuiltIn == false)
                {
                    if (customXmlPart.XML.StartsWith("<ObmeVo>"))
                    {
                        customXmlPart.Delete();
                    }
                }
            }
            // The new part is the three stored strings joined inside the root: the AddInVersion
            // and DataVersion elements, then Snapshots, then ProjectData, then the closing tag.
            Workbook.CustomXMLParts.Add("<ObmeVo>" + XmlVersion + XmlSnapshot + XmlProjectData + "</ObmeVo>", Type.Missing);
        }

        /// <summary>
        /// Adds one stored section as a part of its own, without the ObmeVo root and without
        /// removing earlier parts; an unknown value adds nothing.
        /// </summary>
        public void SaveXMLNodeData(XMLDataNode type)
        {
            switch (type)
            {
                case XMLDataNode.Version:
                    Workbook.CustomXMLParts.Add(XmlVersion, Type.Missing);
                    break;
                case XMLDataNode.Snapshot:
                    Workbook.CustomXMLParts.Add(XmlSnapshot, Type.Missing);
                    break;
                case XMLDataNode.ProjectData:
                    Workbook.CustomXMLParts.Add(XmlProjectData, Type.Missing);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns the major and minor attributes of the first DataVersion found as major.minor,
        /// 1.0 when no part has one, and an empty string after logging any error, such as a missing
        /// attribute.
        /// </summary>
        public string GetDocumentDataVersion()
        {
            try
            {
                var enumXml = Workbook.CustomXMLParts.GetEnumerator();
                enumXml.Reset();
                while (enumXml.MoveNext())
                {
                    var customXmlPart = (CustomXMLPart)enumXml.Current;
                    if (customXmlPart.BuiltIn == false)
                    {
                        var nodeVersion = customXmlPart.SelectSingleNode("//ObmeVo/DataVersion");
                        if (nodeVersion != null)
                        {
                            var xmlDoc = new System.Xml.XmlDocument();
                            xmlDoc.LoadXml(nodeVersion.XML);
                            // FirstChild is the DataVersion element itself, because the document
                            // was loaded from that node's XML alone; major 1 and minor 0 give 1.0.
                            var majorApp = xmlDoc.FirstChild.Attributes["major"].Value;
                            var minorApp = xmlDoc.FirstChild.Attributes["minor"].Value;
                            return $"{majorApp}.{minorApp}";
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Log.LogEntry(error);
                return string.Empty;
            }
            return "1.0";
        }

        /// <summary>
        /// Returns null when no part has AddInVersion. The four attributes go through int.Parse
        /// without a guard, so a missing attribute or non-numeric text throws to the caller.
        /// </summary>
        public RLVersion GetAddinVersion()
        {
            RLVersion version = null;
            var xmlDoc = Find("/ObmeVo/AddInVersion");
            if (xmlDoc != null)
            {
                string minorValue = xmlDoc.FirstChild.Attributes["minor"].Value;
                string majorValue = xmlDoc.FirstChild.Attributes["major"].Value;
                string yearValue = xmlDoc.FirstChild.Attributes["year"].Value;
                string buildValue = xmlDoc.FirstChild.Attributes["build"].Value;
                version = new RLVersion
                {
                    Minor = int.Parse(minorValue),
                    Major = int.Parse(majorValue),
                    Build = int.Parse(buildValue),
                    Year = int.Parse(yearValue)
                };
            }
            return version;
        }

        /// <summary>
        /// Collects an entry for every Image under Snapshots in every part, so images from several
        /// parts are combined. version ends as the text of the last Version element seen, or 0 if
        /// there is none.
        /// </summary>
        public List<PWSnap> GetSnapshots(out string version)
        {
            version = "0";
            bool isReport = false;
            string id = string.Empty;
            var readSnaps = new List<PWSnap>();

            try
            {
                var enumXml = Workbook.CustomXMLParts.GetEnumerator();
                enumXml.Reset();
                while (enumXml.MoveNext())
                {
                    var customXmlPart = (CustomXMLPart)enumXml.Current;
                    if (customXmlPart.BuiltIn == false)
                    {
                        var snapsections = customXmlPart.SelectSingleNode("//ObmeVo/Snapshots");
                        if (snapsections != null)
                        {
                            var versionToUpdate = customXmlPart.SelectSingleNode("//ObmeVo/Snapshots/Version");
                            if (versionToUpdate != null)
                            {
                                version = versionToUpdate.Text;
                            }

                            var nodes = customXmlPart.SelectNodes("//ObmeVo/Snapshots/Image");
                            if (nodes != null)
                            {
                                
                                int numNodes = nodes.Count;
                                // Each image is read in its own try, so a failing image is logged
                                // and skipped while the rest are still read.
                                foreach (CustomXMLNode node in nodes)
                                {
                                    try
                                    {
                                        string nodeValue = node.NodeValue;
                                        var childs = node.ChildNodes;
                                        var context = new PWInspector.Common.Models.Context();
                                        foreach (CustomXMLNode child in childs)
                                        {
                                            // Children are matched by local name and unknown names
                                            // are ignored; a field with no element keeps the value
                                            // a new Context gives it.
                                            switch (child.BaseName)
                                            {
                                                case "Workspace":
                                                    context.Workspace = child.Text;
                                                    break;
                                                case "Project":
                                                    context.Project = child.Text;
                                                    break;
                                                case "Piece":
                                                    context.Piece = child.Text;
                                                    break;
                                                case "Report":
                                                    context.Report = child.Text;
                                                    break;
                                                case "ControlView":
                                                    context.ControlView = child.Text;
                                                    break;
                                                case "ControlViewName":
                                                    context.ControlViewName = child.Text;
                                                    break;
                                                case "ControlViewSnapshot":
                                                    context.ControlViewSnapshot = child.Text;
                                                    break;
                                                case "ReportItems":
                                                    context.ReportItems = child.Text;
                                                    break;
                                                case "ReportItemSnapshot":
                                                    context.ReportItemSnapshot = child.Text;
                                                    break;
                                                case "ReportItemSnapshotName":
                                                    context.ReportItemSnapshotName = child.Text;
                                                    break;
                                                case "RI":
                                                    // Only the exact text True sets the flag; any other
                                                    // text, lowercase true included, clears it.
                                                    if (child.Text == "True")
                                                        isReport = true;
                                                    else
                                                        isReport = false;
                                                    break;
                                                case "ID":
                                                    id = child.Text;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        readSnaps.Add(new PWSnap(id, context, isReport));
                                    }
                                    catch (Exception error)
                                    {
                                        Log.LogEntry(error);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // An error outside a single image, such as while enumerating parts, is logged, and
                // the images read so far are returned.
                Log.LogEntry(error);
            }
            return readSnaps;

        }

        /// <summary>
        /// Builds project data from every ProjectData section in the parts, adding all their
        /// workspaces to one list, while Version takes the last one found. The object created at
        /// the start is returned even when nothing is found or reading fails early.
        /// </summary>
        public PWProjectData GetProjectData()
        {
            PWProjectData projectData = new PWProjectData();

            try
            {
                var enumXml = Workbook.CustomXMLParts.GetEnumerator();
                enumXml.Reset();
                while (enumXml.MoveNext())
                {
                    var customXmlPart = (CustomXMLPart)enumXml.Current;
                    if (customXmlPart.BuiltIn == false)
                    {
                        var projectdatasection = customXmlPart.SelectSingleNode("//ObmeVo/ProjectData");
                        if (projectdatasection != null)
                        {
                            var projectVersion = customXmlPart.SelectSingleNode("//ObmeVo/ProjectData/Version");
                            if (projectVersion != null)
                            {
                                projectData.Version = projectVersion.Text;
                            }

                            // Each Workspaces element is read in its own try. An error drops that
                            // element's workspaces not yet added, and reading goes on with the
                            // next element.
                            var workspaceNodes = customXmlPart.SelectNodes("//ObmeVo/ProjectData/Workspaces");
                            if (workspaceNodes != null)
                            {
                                int numNodes = workspaceNodes.Count;
                                foreach (CustomXMLNode WorkSpacesNode in workspaceNodes)
                                {
                                    try
                                    {
                                        // Every child of Workspaces becomes a PWWorkspace whatever
                                        // its name; within it FullPath, Id and Projects are
                                        // recognized and anything else is ignored.
                                        foreach (CustomXMLNode workspacenode in WorkSpacesNode.ChildNodes)
                                        {
                                            PWWorkspace workSpaceToAdd = new PWWorkspace();
                                            foreach (CustomXMLNode workspaceChildNode in workspacenode.ChildNodes)
                                            {
                                                string nodeName = workspaceChildNode.BaseName;
                                                switch (nodeName)
                                                {
                                                    case "FullPath":
                                                        workSpaceToAdd.Fullpath = workspaceChildNode.Text;
                                                        break;
                                                    case "Id":
                                                        workSpaceToAdd.Id = workspaceChildNode.Text;
                                                        break;
                                                    case "Projects":
                                                        // Each child of Projects becomes a PWProject, with
                                                        // Name, Id and SourceVersion taken from matching
                                                        // children; other children are ignored.
                                                        foreach (CustomXMLNode projectNode in workspaceChildNode.ChildNodes)
                                                        {
                                                            PWProject project = new PWProject();
                                                            foreach (CustomXMLNode childNode in projectNode.ChildNodes)
                                                            {
                                                                switch (childNode.BaseName)
                                                                {
                                                                    case "Name":
                                                                        project.Name = childNode.Text;
                                                                        break;
                                                                    case "Id":
                                                                        project.Id = childNode.Text;
                                                                        break;
                                                                    case "SourceVersion":
                                                                        project.SourceVersion = childNode.Text;
                                                                        break;
                                                                }
                                                            }
                                                            workSpaceToAdd.Project.Add(project);
                                                        }
                                                        break;
                                                    default:
                                                        break;

                                                }
                                            }
                                            projectData.Workspaces.Add(workSpaceToAdd);
                                        }
                                    }
                                    catch (Exception error)
                                    {
                                        Log.LogEntry(error);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Log.LogEntry(error);
            }
            return projectData;
        }

        /// <summary>
        /// Stores the add-in version element followed by the fixed data version element, and
        /// SaveAllXMLNodes writes them in that order.
        /// </summary>
        public void SetVersion(RLVersion version)
        {
            XmlVersion = XMLCreator.CreateAddinVersionNode(version) + 
                XMLCreator.CreateDataVersionNode();
        }

        /// <summary>
        /// These setters only store the built string; nothing reaches the workbook until
        /// SaveAllXMLNodes runs.
        /// </summary>
        public void SetSnapshots(string version, List<PWSnap> listSnap)
        {
            XmlSnapshot = XMLCreator.CreateSnapshotsNode(version, listSnap);
        }

        public void SetProjectData(PWProjectData projectData)
        {
            XmlProjectData = XMLCreator.CreateProjectData(projectData);
        }

        /// <summary>
        /// Loads the matching node from the first part that has it into an XmlDocument of its own,
        /// so FirstChild is that node; returns null when no part matches. Unlike the other readers,
        /// it catches nothing.
        /// </summary>
        private System.Xml.XmlDocument Find(string nodeRoute)
        {
            var enumXml = Workbook.CustomXMLParts.GetEnumerator();
            enumXml.Reset();
            while (enumXml.MoveNext())
            {
                var customXmlPart = (CustomXMLPart)enumXml.Current;
                if (customXmlPart.BuiltIn == false)
                {
                    var node = customXmlPart.SelectSingleNode(nodeRoute);
                    if (node != null)
                    {
                        var xmlDoc = new System.Xml.XmlDocument();
                        xmlDoc.LoadXml(node.XML);
                        return xmlDoc;
                    }
                }
            }
            return null;
        }
    }
}
