/*
 * Declares the operations a script uses to drive an inspector module and a reviewer module, each
 * addressed by workspace and project name rather than by a held handle. Many operations come in
 * pairs: one for the inspector and a twin whose name ends in _Reviewer or Reviewer. Most members
 * return a bool for success. The two Start methods and GetVersion return strings, and the three
 * config members return nothing. The interface holds no state, so ordering is left to callers;
 * InspectorCOM_Test's comments, for instance, assume the project is already open before properties
 * change.
 */
using System.Collections.Generic;

namespace PWInspectorCOM
{
    /// <summary>
    /// Script-level operations on the inspector and viewer modules.
    /// </summary>
    public interface ICustomIMInspect
    {
        /// <summary>
        /// Both checks take a plain object, so the type test happens in the implementation rather
        /// than at compile time.
        /// </summary>
        bool IsIMInspectInstance(object m_inspect);
        bool IsIMReviewerInstance(object m_view);
        string StartRestAPIInspector(string workspaceName, string projectName);
        string StartRestAPIReviewer(string workspaceName, string projectName);
        bool DeletePiece(string workspace, string project, string pieceName, bool isPieceTemplate);
        bool DeletePiece_Reviewer(string workspace, string project, string pieceName, bool isPieceTemplate);
        /// <summary>
        /// isPieceTemplate defaults to false here and in the reviewer twin, unlike the DeletePiece
        /// pair, where callers must pass it.
        /// </summary>
        bool ChangeActivePiece(string workspace, string project, string pieceName, bool isPieceTemplate = false);
        bool ChangeActivePieceReviewer(string workspace, string project, string pieceName, bool isPieceTemplate = false);
        bool LoadProject(string workspace, string project, string piece);
        /// <summary>
        /// Besides the bool result, newInstance comes back through an out parameter, so callers
        /// must declare a variable for it. The instance list is supplied by the caller rather than
        /// looked up here.
        /// </summary>
        bool LaunchInstance(string workspace, string project, string piece, List<ReturnInstance> listInstances, out bool newInstance);
        bool SetMode(string workspace, string project);
        bool ChangeProjectProp(string workspace, string project, string property, string value);
        bool ChangeProjectProp_Reviewer(string workspace, string project, string property, string value);
        bool ChangePieceProp(string workspace, string project, string piece, string property, string value);
        bool ChangePieceProp_Reviewer(string workspace, string project, string piece, string property, string value);
        bool Save(string workspace, string project);
        bool SaveReviewer(string workspace, string project);
        bool CVChangeCtrlProperty(string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal);
        bool CVChangeCtrlProperty_Reviewer(string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal);
        /// <summary>
        /// Among the snapshot updates, only this report-item variant has no reviewer counterpart.
        /// </summary>
        bool UpdateReportItemSnapshot(string workspace, string project, string reportItemSnapName, string axisPose);
        bool UpdateSnapshots(string workspace, string project, string cvName, string axisPose);
        bool UpdateSnapshots_Reviewer(string workspace, string project, string cvName, string axisPose);
        bool ChangeFeatureProperty(string workspace, string project, string featureName, string property, string newValue);
        bool ChangeFeatureProperty_Reviewer(string workspace, string project, string featureName, string property, string newValue);
        bool ChangeObjFeatPropertieDatum(string workspace, string project, string objectName, string newValue);
        bool ChangeObjFeatPropertieDatum_Reviewer(string workspace, string project, string objectName, string newValue);
        bool OpenSpecificProjectInReviewer(string workspace, string project);
        bool ChangeObjectCustomProperty(string workspace, string project, string objectName, string customProperty, string newValue);
        bool ChangeObjectCustomProperty_Reviewer(string workspace, string project, string objectName, string customProperty, string newValue);
        bool ChangePieceCustomProperty(string workspace, string project, string pieceName, string customProperty, string newValue);
        bool ChangePieceCustomProperty_Reviewer(string workspace, string project, string pieceName, string customProperty, string newValue);
        bool ChangeProjectCustomProperty(string workspace, string project, string customProperty, string newValue);
        bool ChangeProjectCustomProperty_Reviewer(string workspace, string project, string customProperty, string newValue);
        /// <summary>
        /// The module is passed as object, like the instance checks, together with the workspace
        /// and project names.
        /// </summary>
        string GetVersion(object module, string workspace, string project);
        bool LaunchInNewInstance(string workspace, string project, string piece);
        /// <summary>
        /// The three config members return void, so unlike the rest they cannot report failure
        /// through a return value.
        /// </summary>
        void LoadConfig(string configFile);
        void RestoreConfig();
        void ExportConfig(string file);
        string GetMSLanguage();
    }
}
