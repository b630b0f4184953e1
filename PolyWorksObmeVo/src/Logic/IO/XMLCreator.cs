/*
 * Builds the XML text fragments that ReportIO joins under the ObmeVo root: the add-in version, a
 * fixed data version, the snapshot list and the project data, plus a migration flag element. Each
 * method returns a string built by concatenation. Text values pass through SecurityElement.Escape,
 * so markup characters in names and paths don't break the document. Element names match the ones
 * CustomXMLData reads back, so renaming one here needs the same change on the reading side.
 */
using System.Collections.Generic;
using System.Security;
using PolyWorksObmeVo.Logic.Core;
using LanroVel.Inspector;

namespace PolyWorksObmeVo.Logic.IO
{
    public class XMLCreator
    {
        public XMLCreator()
        {

        }

        /// <summary>
        /// Always 1.0 whatever the data; GetDocumentDataVersion reads these attributes back as the
        /// string 1.0.
        /// </summary>
        public string CreateDataVersionNode()
        {
            return "<DataVersion major=\"1\" minor=\"0\"> </DataVersion>";
        }

        /// <summary>
        /// The attributes are plain integers that GetAddinVersion parses back with int.Parse;
        /// version must be non-null, since its fields are read directly.
        /// </summary>
        public string CreateAddinVersionNode(RLVersion version)
        {
            int yearValue = version.Year;
            int majorValue = version.Major;
            int minorValue = version.Minor;
            int buildValue = version.Build;
            return $"<AddInVersion year=\"{yearValue.ToString()}\" major=\"{majorValue.ToString()}\" minor=\"{minorValue.ToString()}\" build=\"{buildValue.ToString()}\"></AddInVersion>";
        }

        /// <summary>
        /// version is inserted unescaped, so it must already be valid XML text, and ReportIO passes
        /// 1. With no snaps the result is just Snapshots wrapping a Version element that holds 1.
        /// </summary>
        public string CreateSnapshotsNode(string version, List<PWSnap> snaps)
        {
            string xml = "<Snapshots>" +
                $"<Version>{version}</Version>";
            foreach (PWSnap snap in snaps)
            {
                // SecurityElement.Escape returns null for null, which interpolation writes as
                // empty text, so a missing context field gives an empty element.
                xml +=
                    "<Image>" +

                        "<Workspace>" +
                        $"{SecurityElement.Escape(snap.Context.Workspace)}" +
                        "</Workspace>" +

                        "<Project>" +
                        $"{SecurityElement.Escape(snap.Context.Project)}" +
                        "</Project>" +

                        "<Piece>" +
                        $"{SecurityElement.Escape(snap.Context.Piece)}" +
                        "</Piece>" +

                        "<Report>" +
                        $"{SecurityElement.Escape(snap.Context.Report)}" +
                        "</Report>" +

                        "<ControlView>" +
                        $"{SecurityElement.Escape(snap.Context.ControlView)}" +
                        "</ControlView>" +

                        "<ControlViewName>" +
                        $"{SecurityElement.Escape(snap.Context.ControlViewName)}" +
                        "</ControlViewName>" +

                        "<ControlViewSnapshot>" +
                        $"{SecurityElement.Escape(snap.Context.ControlViewSnapshot)}" +
                        "</ControlViewSnapshot>" +

                        "<ReportItems>" +
                        $"{SecurityElement.Escape(snap.Context.ReportItems)}" +
                        "</ReportItems>" +

                        "<ReportItemSnapshot>" +
                        $"{SecurityElement.Escape(snap.Context.ReportItemSnapshot)}" +
                        "</ReportItemSnapshot>" +

                        "<ReportItemSnapshotName>" +
                        $"{SecurityElement.Escape(snap.Context.ReportItemSnapshotName)}" +
                        "</ReportItemSnapshotName>" +

                        "<RI>" +
                        $"{snap.RI.ToString()}" +
                        "</RI>" +

                        "<ID>" +
                        $"{SecurityElement.Escape(snap.Id)}" +
                        "</ID>" +

                    "</Image>";
            }

            xml += "</Snapshots>";

            return xml;
        }

        /// <summary>
        /// Nests each Project inside Projects inside a Workspace inside Workspaces, the same path
        /// GetProjectData walks; the version and every path, name and id are escaped.
        /// </summary>
        public string CreateProjectData(PWProjectData projectData)
        {
            string xml = string.Empty;
            xml = $"<ProjectData><Version>{SecurityElement.Escape(projectData.Version)}</Version><Workspaces>";
            foreach (var workspace in projectData.Workspaces)
            {
                xml += $"<Workspace><FullPath>{SecurityElement.Escape(workspace.Fullpath)}</FullPath><Id>{SecurityElement.Escape(workspace.Id)}</Id><Projects>";
                foreach (PWProject project in workspace.Project)
                {
                    xml += $"<Project> <Name>{SecurityElement.Escape(project.Name)}</Name><Id>{SecurityElement.Escape(project.Id)}</Id><SourceVersion>{SecurityElement.Escape(project.SourceVersion)}</SourceVersion></Project>";
                }
                xml += $"</Projects></Workspace>";
            }
            xml += "</Workspaces></ProjectData>";
            return xml;
        }


        /// <summary>
        /// Writes the flag as lowercase true or false.
        /// </summary>
        public string CreateMigrationLanguageFlag(bool flag)
        {
            return $"<MigrationLanguageDone>{(flag ? "true" : "false")}</MigrationLanguageDone>";
        }
    }
}
