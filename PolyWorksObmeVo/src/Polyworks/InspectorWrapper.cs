/*
 * Runs single Inspector COM operations, either switching the active piece or saving a project,
 * each on a fresh COM object from the factory that is disposed when the call ends. Every operation
 * goes through ComExecution.ExecuteWithFilter, and the second constructor lets both collaborators
 * be replaced.
 */
using System;


using PWInspectorCOM;
using PWInspectorCOM.Util;

namespace PolyWorksObmeVo.Polyworks
{
    internal class InspectorWrapper
    {
        private IComExecution ComExecution { get; set; }
        private IInspectorFactory Factory { get; set; }

        public InspectorWrapper()
        {
            ComExecution = new ComExecution();
            Factory = new InspectorFactory();

        }

        public InspectorWrapper(IComExecution comExecution, IInspectorFactory factory)
        {
            ComExecution = comExecution;
            Factory = factory;
        }

        public bool ChangePiece(string workspace, string project, string piece, bool isPieceTemplate = false)
        {
            using (IInspectorCOM inspector = Factory.Create())
            {
                // Only exceptions thrown inside the filtered call become false; a failure in
                // Factory.Create above is outside this try and propagates.
                try
                {
                    return ComExecution.ExecuteWithFilter(() => inspector.SetActivePiece(workspace, project, piece, isPieceTemplate));
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public void SaveProject(string workspacePath, string projectName)
        {
            using (IInspectorCOM inspector = Factory.Create())
            {
                // Unlike ChangePiece, a false result here is raised as an exception naming the
                // project and workspace.
                if (!SaveProject(workspacePath, projectName, inspector))
                {
                    throw new Exception($"Could not save project {projectName} in workspace {workspacePath}");
                }
            }
        }

        private bool SaveProject(string workspace, string projectName, IInspectorCOM inspector) => ComExecution.ExecuteWithFilter(() => inspector.Save(workspace, projectName));

    }
}
