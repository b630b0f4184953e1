/*
 * Carries the workspace, project, an optional instance object and a port for one result. The
 * constructor always fills SourceName with a fixed label, while SourceVersion stays null until it
 * is set.
 */
using System;

namespace PWInspectorCOM
{
    public class ReturnInstance
    {
        public String WorkspaceName { get; set; }
        public String ProjectName { get; set; }
        public Object Instance { get; set; }
        public int Port { get; set; }

        public String SourceName { get; set; }

        public String SourceVersion { get; set; }

        public ReturnInstance(String w, String p, Object i = null, int port = 0)
        {
            WorkspaceName = w;
            ProjectName = p;
            Instance = i;
            Port = port;
            SourceName="Polyworks|Inspector";
        }
    }
}
