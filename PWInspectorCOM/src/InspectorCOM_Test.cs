/*
 * Extends InspectorCOM with editing, property, save and close operations that call CustomIMInspect
 * or a command center directly, without Activation.WithContextDo. It declares no constructor, so
 * it is built through the base parameterless constructor with the real workspace manager and
 * activation. Overloads without workspace and project arguments first ask GetInspectorInstance for
 * the first running inspector. Except for Save, they ignore whether one was found and pass on
 * whatever names it left. Methods ending in _Reviewer forward to the matching reviewer-side call
 * on CustomIMInspect.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace PWInspectorCOM
{
    [ExcludeFromCodeCoverage]
    public class InspectorCOM_Test : InspectorCOM
    {
        /// <summary>
        /// Works on the first running inspector. The found flag is not checked before SetMode is
        /// called.
        /// </summary>
        internal bool EditMode()
        {
            string workspace, project;

            GetInspectorInstance(out workspace, out project);
            return CustomIMInspect.SetMode(workspace, project);
        }
        public bool DeletePiece(string workspace, string project, string pieceName, bool isPieceTemplate)
        {
            return CustomIMInspect.DeletePiece(workspace, project, pieceName, isPieceTemplate);
        }
        public bool DeletePiece_Reviewer(string workspace, string project, string pieceName, bool isPieceTemplate)
        {
            return CustomIMInspect.DeletePiece_Reviewer(workspace, project, pieceName, isPieceTemplate);
        }

        /// <summary>
        /// Inserts the workspace name into the command text unquoted and returns the command
        /// center's integer result. A new command center is created for each call.
        /// </summary>
        public int CloseWorkspace(string workspace)
        {
            return LocalWorkspaceManager.CreateCommandCenter().CommandExecute("FILE CLOSE_WORKSPACE(" + workspace + ")");
        }

        public int CloseWorkspaceManager()
        {
            // Sends the exit command through a command center created for this call and returns
            // its integer result.
            return LocalWorkspaceManager.CreateCommandCenter().CommandExecute("FILE EXIT");
        }

        //We're assuming project is open
        public bool ChangeProjectProp(string property, string value)
        {
            string workspace, project;

            // Resolves the target project through the first running inspector before forwarding.
            GetInspectorInstance(out workspace, out project);
            return CustomIMInspect.ChangeProjectProp(workspace, project, property, value);
        }

        //Assuming project is open
        public bool ChangeProjectProp(string workspace, string project, string property, string value)
        {
            return CustomIMInspect.ChangeProjectProp(workspace, project, property, value);
        }
        public bool ChangeProjectProp_Reviewer(string workspace, string project, string property, string value)
        {
            return CustomIMInspect.ChangeProjectProp_Reviewer(workspace, project, property, value);
        }
        
        //assuming project is open
        public bool ChangePieceProp(string piecename, string property, string value)
        {
            string workspace, project;

            // Like ChangeProjectProp, resolves the first running inspector, then forwards the
            // piece name unchanged.
            GetInspectorInstance(out workspace, out project);
            return CustomIMInspect.ChangePieceProp(workspace, project, piecename, property, value);
        }

        //assuming project is open
        public bool ChangePieceProp(string workspace, string project, string pieceName, string property, string value)
        {
            return CustomIMInspect.ChangePieceProp(workspace, project, pieceName, property, value);
        }
        public bool ChangePieceProp_Reviewer(string workspace, string project, string pieceName, string property, string value)
        {
            return CustomIMInspect.ChangePieceProp_Reviewer(workspace, project, pieceName, property, value);
        }
        /// <summary>
        /// Saves the first inspector if one is running. Otherwise it saves the first entry of the
        /// combined list, which lists reviewers before inspectors.
        /// </summary>
        public bool Save()
        {
            string workspace, project;

            if (!GetInspectorInstance(out workspace, out project))
            {
                List<ReturnInstance> instReviewers = GetInspectorReviewerInstances();

                return CustomIMInspect.SaveReviewer(instReviewers[0].WorkspaceName,instReviewers[0].ProjectName);
            }
            else
            {
                return CustomIMInspect.Save(workspace, project);
            }
        }

        /// <summary>
        /// Has the same signature as the base Save, so through an InspectorCOM_Test reference this
        /// method runs. It calls CustomIMInspect.Save directly, with no reviewer check and no
        /// activation wrapper.
        /// </summary>
        public bool Save(string workspace, string project)
        {
            return CustomIMInspect.Save(workspace, project);
        }

        //We're assuming project and piecename is open
        public bool CVChangeCtrlProperty(string controlName, string newValue, string objectName, CVProperty propertyVal)
        {
            string workspace, project;

            // Resolves the first running inspector, then forwards the control change with the same
            // arguments.
            GetInspectorInstance(out workspace, out project);
            return CustomIMInspect.CVChangeCtrlProperty(workspace, project, controlName, newValue, objectName, propertyVal);
        }

        //We're assuming project and piecename is open
        public bool UpdateSnapshots(string workspace, string project, string cvName, string newValue, string objectName, string axisPose)
        {
            return CustomIMInspect.UpdateSnapshots(workspace, project, cvName, axisPose);
        }

        //We're assuming project and piecename is open
        public bool UpdateSnapshots_Reviewer(string workspace, string project, string cvName, string newValue, string objectName, string axisPose)
        {
            return CustomIMInspect.UpdateSnapshots_Reviewer(workspace, project, cvName, axisPose);
        }

        //We're assuming project and piecename is open
        public bool CVChangeCtrlProperty(string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal)
        {
            return CustomIMInspect.CVChangeCtrlProperty(workspace, project, controlName, newValue, objectName, propertyVal);
        }
        public bool CVChangeCtrlProperty_Reviewer(string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal)
        {
            return CustomIMInspect.CVChangeCtrlProperty_Reviewer(workspace, project, controlName, newValue, objectName, propertyVal);
        }

        //assuming project and pieces are open
        public bool ChangeObjectFeaturePorpertieDatumLabel(string workspace, string project, string objectName, string newValue)
        {
            return CustomIMInspect.ChangeObjFeatPropertieDatum(workspace, project, objectName, newValue);
        }

        //assuming project and pieces are open
        public bool ChangeObjectFeaturePorpertieDatumLabel_Reviewer(string workspace, string project, string objectName, string newValue)
        {
            return CustomIMInspect.ChangeObjFeatPropertieDatum_Reviewer(workspace, project, objectName, newValue);
        }

        public bool ChangeObjectCustomProperty(string workspace, string project, string objectName, string customProperty, string newValue)
        {
            return CustomIMInspect.ChangeObjectCustomProperty(workspace, project, objectName, customProperty, newValue);
        }

        public bool ChangeObjectCustomProperty_Reviewer(string workspace, string project, string objectName, string customProperty, string newValue)
        {
            return CustomIMInspect.ChangeObjectCustomProperty_Reviewer(workspace, project, objectName, customProperty, newValue);
        }

        public bool ChangePieceCustomProperty(string workspace, string project, string pieceName, string customProperty, string newValue)
        {
            return CustomIMInspect.ChangePieceCustomProperty(workspace, project, pieceName, customProperty, newValue);
        }
        public bool ChangePieceCustomProperty_Reviewer(string workspace, string project, string pieceName, string customProperty, string newValue)
        {
            return CustomIMInspect.ChangePieceCustomProperty_Reviewer(workspace, project, pieceName, customProperty, newValue);
        }

        public bool ChangeProjectCustomProperty(string workspace, string project, string customProperty, string newValue)
        {
            return CustomIMInspect.ChangeProjectCustomProperty(workspace, project, customProperty, newValue);
        }
        public bool ChangeProjectCustomProperty_Reviewer(string workspace, string project, string customProperty, string newValue)
        {
            return CustomIMInspect.ChangeProjectCustomProperty_Reviewer(workspace, project, customProperty, newValue);
        }

        /// <summary>
        /// Host Properties (Optional arguments)
        ///  "SizeMinXMM" 
        ///  "SizeMaxXMM" 
        ///  "SizeMinYMM"
        ///  "SizeMaxYMM" 
        ///  "SizeMinZMM" 
        ///  "SizeMaxZMM" 
        /// Feature Properties
        ///  "Name"
        ///  "Label"
        ///  "Type"
        ///  "WorkingBasisLabel"
        ///  "NominalAlignmentID"
        /// DIM and FORM Properties
        ///  "TypeName" -> ByName(objectName).Nominals.Type = property
        ///  "Value"
        ///  "UpperTol"
        ///  "LowerTol"
        ///  "DimensionalBasicness"
        /// Position Properties
        ///   "DatumTolerance"
        ///   "DatumLabels" -> delimited by comma
        ///   "PositionReferenceFrame" -> "Basic" or ""
        /// Surface Properties
        ///   "DatumLabels" -> delimited by comma
        /// Profile Properties
        ///   "DatumLabels" -> delimited by comma
        ///   "DatumTolerance"
        ///   "DimensionalBasicness"
        ///   "ProfileTolType" -> "Total" indicate Yes, empty string indicates no
        /// RunOut Properties
        ///   "DatumBasicness"
        ///   "DatumTolType" -> "BETWEEN_GEOMETRIES_LESS_THAN" indicates Yes, empty string indicates No
        ///   "DatumTolerance"
        ///   "DatumLabels" -> delimited by comma
        /// Orientation Properties
        ///   "DatumLabels" -> delimited by comma
        ///   "DimensionalBasicness"
        ///   "OrientReferenceFrame" -> "Basic" or ""
        /// AssemblyConstraint Properties
        ///   "Nominal"
        ///   "UpperTol"
        ///   "LowerTol"
        ///   "DimensionalBasicness"
        /// </summary>
        public bool ChangeFeatureProperty(string workspace, string project, string objectName, string property, string newValue)
        {
            // Property names and value formats are handled by
            // CustomIMInspect.ChangeFeatureProperty; this method only forwards them.
            return CustomIMInspect.ChangeFeatureProperty(workspace, project, objectName, property, newValue);
        }
        public bool ChangeFeatureProperty_Reviewer(string workspace, string project, string objectName, string property, string newValue)
        {
            return CustomIMInspect.ChangeFeatureProperty_Reviewer(workspace, project, objectName, property, newValue);
        }
    }
}
