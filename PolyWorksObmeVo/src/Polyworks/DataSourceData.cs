/*
 * Carries the names, full path and ids of one workspace project, together with the data source to
 * load it from.
 */
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Polyworks
{
    // A data structure that holds basic data needed to load a workspace database
    public class DataSourceData
    {
        public string WorkspaceName { get; set; }
        public string WorkspaceFullPath { get; set; }
        public string ProjectName { get; set; }

        public string WorkspaceId { get; set; }
        public string ProjectId { get; set; }

        public IPolyworksDataSource DataSource { get; set; }

        /// <summary>
        /// A new Context is built from the current property values on every read, so later changes
        /// to the properties show up in the next read.
        /// </summary>
        public Context Context => new Context
        {
            Workspace = WorkspaceId,
            Project = ProjectId,
            WorkspaceName = WorkspaceName,
            ProjectName = ProjectName,
            WorkspaceFullPath = WorkspaceFullPath
        };
    }
}
