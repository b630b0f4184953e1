using System;
using System.Collections.Generic;

namespace PWInspectorCOM
{
    /// <summary>
    /// The COM wrapper as the add-in uses it; each user creates one and disposes it.
    /// </summary>
    public interface IInspectorCOM : IDisposable
    {
        bool IsMetrologySuiteAvailable();
        bool IsSDKActivationAvailable();
        List<ReturnInstance> GetInspectorReviewerInstances();
        ReturnInstance StartRESTServerInInstance(string workspaceName, string projectName);
        bool LaunchInstance(string workspace, string project, string piece);
        bool SetActivePiece(string workspaceName, string projectName, string pieceName, bool isPieceTemplate = false);
        bool Save(string workspaceName, string projectName);
    }
}
