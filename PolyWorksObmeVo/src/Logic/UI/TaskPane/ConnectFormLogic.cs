/*
 * Turns returned instances into ConnectSource entries that carry workspace and project names, and
 * keeps them in one list that both methods return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PWInspectorCOM;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    public class ConnectFormLogic
    {
        private List<ConnectSource> DataSources;

        public ConnectFormLogic()
        {
            DataSources = new List<ConnectSource>();
        }

        /// <summary>
        /// Appends to the existing list rather than replacing it, so a second call with the same
        /// input adds the entries again. The list returned is the internal one.
        /// </summary>
        public List<ConnectSource> SetDataSources(List<ReturnInstance> dataSources)
        {
            foreach (var returnInstance in dataSources)
            {
                var source= new ConnectSource()
                {
                    WorkspaceName = returnInstance.WorkspaceName,
                    ProjectName = returnInstance.ProjectName
                };
                DataSources.Add(source);
            }
            return DataSources;
        }
        public List<ConnectSource> GetSourcelist()
        {
            return DataSources;
        }
    }

    public class ConnectSource
    {
        public string WorkspaceName { get; set; }

        public string ProjectName { get; set; }

        /// <summary>
        /// Default label, kept when SetInstance receives null or an empty string.
        /// </summary>
        public string InstanceName { get; protected set; } = "PolyWorks | Inspector";

        public void SetInstance(string name)
        {
            if(!string.IsNullOrEmpty(name))
                InstanceName = name;
        }

        /// <summary>
        /// Shows the project name followed by the workspace's file name in brackets; for example,
        /// project P with workspace dir/ws1 gives "P (ws1)". If Path.GetFileName throws, only the
        /// project name is returned.
        /// </summary>
        public override string ToString()
        {
            var text = ProjectName;
            try
            {
                text += " (" + Path.GetFileName(WorkspaceName)+")";
            }
            catch (Exception e)
            {}
            return text;
        }
    }
    
}
