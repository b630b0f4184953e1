/*
 * Drives inspector and reviewer modules by running script text. Each public operation picks a
 * module type, builds a new project command center wrapper for it, gets the script from
 * MSCLstringManager and runs it. A return code of 0 maps to true. Most public methods come in
 * Inspector/Reviewer pairs that hand a module type to a shared private worker. Workspace-level
 * actions such as starting modules, configuration and language use a command center from
 * WorkspaceManager instead. LoadProject and LaunchInstance also store a factory-made command
 * center in a field and overwrite it on each call.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;
using IMWorkspaceManagerLib;
using System.Collections.Generic;
using PWInspectorCOM.Factory;
using PWInspectorCOM.Util;
using IMInspectLib;
using IMViewLib;
using System.Diagnostics.CodeAnalysis;
using IIMCommandCenter = IMWorkspaceManagerLib.IIMCommandCenter;
using EPWModuleTypes = IMWorkspaceManagerLib.EPWModuleTypes;

namespace PWInspectorCOM
{
    public class CustomIMInspect : ICustomIMInspect
    {
        /// <summary>
        /// Builds the script text for every operation. Both constructors create it, and nothing
        /// else here replaces it.
        /// </summary>
        private MSCLCommands MSCLstringManager { get; set; }
        /// <summary>
        /// Supplies workspace-level command centers and module lookups. It is passed into every
        /// CustomInspectProject and CustomReviewerProject created here.
        /// </summary>
        private IAllManagers WorkspaceManager { get; set; }
        /// <summary>
        /// Makes the command centers used by LoadProject and LaunchInstance, either unscoped or
        /// scoped to a workspace, project and piece.
        /// </summary>
        private IFactoryICustomIMCommandCenter FactoryICustomIMCommandCenter { get; set; }
        /// <summary>
        /// Holds the last command center the factory made. It is overwritten at the start of
        /// LoadProject and LaunchInstance, and again in LaunchInstance's first-launch branch.
        /// </summary>
        private ICustomIMCommandCenter CustomIMCommandCenter { get; set; }

        /// <summary>
        /// Uses CustomIMCommandCenter itself as the factory. The other constructor takes the
        /// factory from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public CustomIMInspect(IAllManagers workspaceManager)
        {
            WorkspaceManager = workspaceManager;
            MSCLstringManager = new MSCLCommands();
            FactoryICustomIMCommandCenter = new CustomIMCommandCenter();
        }

        /// <summary>
        /// Same setup as the first constructor, except the command center factory comes from the
        /// caller.
        /// </summary>
        public CustomIMInspect(IAllManagers workspaceManager, IFactoryICustomIMCommandCenter factoryICustomIMCommandCenter)
        {
            WorkspaceManager = workspaceManager;
            MSCLstringManager = new MSCLCommands();
            FactoryICustomIMCommandCenter = factoryICustomIMCommandCenter;
        }

        /// <summary>
        /// Runtime type test used by CreateProjectCommandCenter(object, ...). A null argument gives
        /// false, because 'is' is false for null.
        /// </summary>
        public bool IsIMInspectInstance(object m_inspect)
        {
            if (m_inspect is IMInspect)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reviewer counterpart of IsIMInspectInstance. CreateProjectCommandCenter(object, ...)
        /// checks it only after the inspector test has failed.
        /// </summary>
        public bool IsIMReviewerInstance(object m_view)
        {
            if (m_view is IIMView)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each Inspector/Reviewer pair below differs only in the module type passed on. The
        /// private overload does the work and picks which project wrapper is built.
        /// </summary>
        public string StartRestAPIInspector(string workspaceName, string projectName)
        {
            // Returns the value the script leaves in its output variable once a port is accepted.
            return StartRestAPI(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspaceName, projectName);
        }

        /// <summary>
        /// Same port search as the inspector variant, run inside the reviewer module's wrapper.
        /// </summary>
        public string StartRestAPIReviewer(string workspaceName, string projectName)
        {
            return StartRestAPI(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspaceName, projectName);
        }

        /// <summary>
        /// isPieceTemplate is passed to MSCLstringManager.DeletePiece, which builds the script from
        /// it.
        /// </summary>
        public bool DeletePiece(string workspace, string project, string pieceName, bool isPieceTemplate)
        {
            return DeletePiece(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, pieceName, isPieceTemplate);
        }

        public bool DeletePiece_Reviewer(string workspace, string project, string pieceName, bool isPieceTemplate)
        {
            return DeletePiece(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, pieceName, isPieceTemplate);
        }

        /// <summary>
        /// isPieceTemplate defaults to false, which selects the ChangeActivePiece script rather
        /// than ChangeToPieceTemplate.
        /// </summary>
        public bool ChangeActivePiece(string workspace, string project, string pieceName, bool isPieceTemplate = false)
        {
            return ChangeActivePiece(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, pieceName, isPieceTemplate);
        }

        public bool ChangeActivePieceReviewer(string workspace, string project, string pieceName, bool isPieceTemplate = false)
        {
            return ChangeActivePiece(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, pieceName, isPieceTemplate);
        }

        /// <summary>
        /// Builds a command center scoped to the workspace, project and piece, then runs the load
        /// script through it. Returns true only for return code 0. Exceptions from the factory or
        /// the script run are rethrown.
        /// </summary>
        public bool LoadProject(string workspace, string project, string piece)
        {
            try
            {
                // Replaces any command center an earlier LoadProject or LaunchInstance stored in
                // the field.
                CustomIMCommandCenter = FactoryICustomIMCommandCenter.Create(workspace, project, piece);
                string load_script = MSCLstringManager.LoadProject(workspace, project, piece);
                if (CustomIMCommandCenter.ScriptExecuteFromBuffer(load_script, "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Linear search for an entry whose workspace and project names both match exactly, with
        /// case-sensitive equality. The loop condition stops at the first hit, and an empty list
        /// gives false. For example, entries (W1,P1),(W1,P2) searched for (W1,P2) match at index 1.
        /// </summary>
        public bool IsACurrentInstance(List<ReturnInstance> listInstances, string workspaceSearch, string projectSearch)
        {
            bool workspaceProjectMatch = false;
            for (int i = 0; i < listInstances.Count && (workspaceProjectMatch) == false; i++)
            {
                if (listInstances[i].WorkspaceName == workspaceSearch && listInstances[i].ProjectName == projectSearch)
                {
                    workspaceProjectMatch = true;
                }
            }
            return workspaceProjectMatch;
        }

        /// <summary>
        /// There are three outcomes. A listed workspace/project returns true at once. With no
        /// listed instances, the inspector is initialised and the project loaded. Otherwise a new
        /// instance is started and the inspector module is launched for the workspace. Only that
        /// last path sets newInstance to true, and it does not load the project or piece.
        /// </summary>
        public bool LaunchInstance(string workspace, string project, string piece, List<ReturnInstance> listInstances, out bool newInstance)
        {
            newInstance = false;

            try
            {
                newInstance = false;
                // Unscoped command center. It is used for InitInspector in the empty-list branch
                // and for StartNewInstance in the other-instances branch.
                CustomIMCommandCenter = FactoryICustomIMCommandCenter.Create();

                // A match means the workspace/project is already listed, so nothing is launched
                // and newInstance stays false.
                if (IsACurrentInstance(listInstances, workspace, project))
                {
                    return true;
                }
                else
                {
                    // No instances at all: the inspector is initialised first, and only then is a
                    // scoped command center created to load the project.
                    if (listInstances.Count < 1)
                    {
                        IComExecution comExecution = new ComExecution();
                        // The value returned by ExecuteWithFilter is not read here. The outcome of
                        // this branch depends on the load script's return code below.
                        comExecution.ExecuteWithFilter(() =>
                        {
                            //Init Inspector
                            return CustomIMCommandCenter.InitInspector();
                        });
                        // Re-created after initialisation, scoped to the workspace, project and
                        // piece, and replacing the unscoped one in the field.
                        CustomIMCommandCenter = FactoryICustomIMCommandCenter.Create(workspace, project, piece);
                        string load_script = MSCLstringManager.LoadProject(workspace, project, piece);
                        if (CustomIMCommandCenter.ScriptExecuteFromBuffer(load_script, "") == 0)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // Other instances exist but none for this workspace/project. A fresh
                        // instance is started, then a workspace-level command center starts the
                        // inspector module for the workspace.
                        if (CustomIMCommandCenter.StartNewInstance())
                        {
                            IIMCommandCenter commandCenter = WorkspaceManager.CreateCommandCenter();
                            if (commandCenter.ScriptExecuteFromBuffer(MSCLstringManager.StartInspectorModule(workspace), "") == 0)
                            {
                                // This is the only path that reports a new instance. The project
                                // and piece are not loaded here.
                                newInstance = true;
                                return true;
                            }
                        }
                    }
                }
                // Reached when the load script or the module start returns non-zero, or when
                // StartNewInstance returns false.
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Inspector only; there is no reviewer variant of SetMode.
        /// </summary>
        public bool SetMode(string workspace, string project)
        {
            return SetMode(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project);
        }

        /// <summary>
        /// Sets a project property by name; the private worker gives true only for a zero return
        /// code.
        /// </summary>
        public bool ChangeProjectProp(string workspace, string project, string property, string value)
        {
            return ChangeProjectProp(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, property, value);
        }

        public bool ChangeProjectProp_Reviewer(string workspace, string project, string property, string value)
        {
            return ChangeProjectProp(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, property, value);
        }

        /// <summary>
        /// Same as ChangeProjectProp but for a named piece; the piece name, property and value all
        /// go into one script.
        /// </summary>
        public bool ChangePieceProp(string workspace, string project, string piece, string property, string value)
        {
            return ChangePieceProp(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, piece, property, value);
        }

        public bool ChangePieceProp_Reviewer(string workspace, string project, string piece, string property, string value)
        {
            return ChangePieceProp(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, piece, property, value);
        }

        /// <summary>
        /// Saving runs with interactive mode switched off; see the private worker.
        /// </summary>
        public bool Save(string workspace, string project)
        {
            return Save(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project);
        }

        public bool SaveReviewer(string workspace, string project)
        {
            return Save(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project);
        }

        /// <summary>
        /// propertyVal selects CVChangeCharName, CVChangeCharNo or CVChangeNote to build the
        /// script.
        /// </summary>
        public bool CVChangeCtrlProperty(string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal)
        {
            return CVChangeCtrlProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, controlName, newValue, objectName, propertyVal);
        }

        public bool CVChangeCtrlProperty_Reviewer(string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal)
        {
            return CVChangeCtrlProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, controlName, newValue, objectName, propertyVal);
        }

        public bool UpdateReportItemSnapshot(string workspace, string project, string reportItemSnapName, string axisPose)
        {
            return UpdateReportItemSnapshot(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, reportItemSnapName, axisPose);
        }

        public bool UpdateReportItemSnapshots_Reviewer(string workspace, string project, string reportItemSnapName, string axisPose)
        {
            return UpdateReportItemSnapshot(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, reportItemSnapName, axisPose);
        }

        /// <summary>
        /// cvName and axisPose go into the UpdateCVSnapshots script unchanged.
        /// </summary>
        public bool UpdateSnapshots(string workspace, string project, string cvName, string axisPose)
        {
            return UpdateSnapshots(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, cvName, axisPose);
        }

        public bool UpdateSnapshots_Reviewer(string workspace, string project, string cvName, string axisPose)
        {
            return UpdateSnapshots(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, cvName, axisPose);
        }

        public bool ChangeFeatureProperty(string workspace, string project, string featureName, string property, string newValue)
        {
            return ChangeFeatureProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, WorkspaceManager, workspace, project, featureName, property, newValue);
        }

        public bool ChangeFeatureProperty_Reviewer(string workspace, string project, string featureName, string property, string newValue)
        {
            return ChangeFeatureProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, WorkspaceManager, workspace, project, featureName, property, newValue);
        }

        public bool ChangeObjFeatPropertieDatum(string workspace, string project, string objectName, string newValue)
        {
            return ChangeObjFeatPropertieDatum(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, objectName, newValue);
        }

        public bool ChangeObjFeatPropertieDatum_Reviewer(string workspace, string project, string objectName, string newValue)
        {
            return ChangeObjFeatPropertieDatum(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, objectName, newValue);
        }

        /// <summary>
        /// Works at workspace level, not through a project wrapper: it opens the workspace, then
        /// starts the reviewer module on the workspace and project. The open command's return code
        /// is ignored. Only the module start's code decides the result, with 0 giving true.
        /// </summary>
        public bool OpenSpecificProjectInReviewer(string workspace, string project)
        {
            try
            {
                IIMCommandCenter workspacecommandCenter = WorkspaceManager.CreateCommandCenter();
                // Names are inserted between double quotes directly into the command text. For
                // example, workspace W gives FILE OPEN_WORKSPACE("W").
                workspacecommandCenter.CommandExecute("FILE OPEN_WORKSPACE(\"" + workspace + "\")");
                if (workspacecommandCenter.CommandExecute("MODULE POLYWORKS_REVIEWER START USING_OBJECTS( \"" + workspace + "\", \"" + project + "\")") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Object, property and value are forwarded to the worker, which reorders them for the
        /// script builder.
        /// </summary>
        public bool ChangeObjectCustomProperty(string workspace, string project, string objectName, string customProperty, string newValue)
        {
            return ChangeObjectCustomProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, objectName, customProperty, newValue);
        }

        public bool ChangeObjectCustomProperty_Reviewer(string workspace, string project, string objectName, string customProperty, string newValue)
        {
            return ChangeObjectCustomProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, objectName, customProperty, newValue);
        }

        public bool ChangePieceCustomProperty(string workspace, string project, string pieceName, string customProperty, string newValue)
        {
            return ChangePieceCustomProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, pieceName, customProperty, newValue);
        }

        public bool ChangePieceCustomProperty_Reviewer(string workspace, string project, string pieceName, string customProperty, string newValue)
        {
            return ChangePieceCustomProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, pieceName, customProperty, newValue);
        }

        /// <summary>
        /// Sets a custom property on the project itself, so no object or piece name is needed.
        /// </summary>
        public bool ChangeProjectCustomProperty(string workspace, string project, string customProperty, string newValue)
        {
            return ChangeProjectCustomProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, customProperty, newValue);
        }

        public bool ChangeProjectCustomProperty_Reviewer(string workspace, string project, string customProperty, string newValue)
        {
            return ChangeProjectCustomProperty(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, customProperty, newValue);
        }        

        /// <summary>
        /// Piece creation runs with interactive mode switched off; see the private worker.
        /// </summary>
        public bool NewPiece(string workspace, string project, string pieceName)
        {
            return NewPiece(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspace, project, pieceName);
        }

        public bool NewPiece_Reviewer(string workspace, string project, string pieceName)
        {
            return NewPiece(EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project, pieceName);
        }

        /// <summary>
        /// module is tested at run time. An IMInspect gets an inspector wrapper, an IIMView gets a
        /// reviewer wrapper, and anything else throws. The script writes the version into the
        /// variable outversion, which is read back at index 1. A non-zero script code and an empty
        /// value both throw.
        /// </summary>
        public string GetVersion(object module, string workspace, string project)
        {
            ICustomProject projectCommandCenter = CreateProjectCommandCenter(module, workspace, project);
            string script = MSCLstringManager.GetVersion("outversion");

            if (projectCommandCenter.ScriptExecuteFromBuffer(script, "") != 0)
                throw new Exception("Error getting inspector version");

            string retVal = string.Empty;
            // If the wrapper has no command center, the out value stays empty, and the next check
            // turns that into an exception.
            projectCommandCenter.ScriptVariableGetValueAsString("outversion", 1, out retVal);

            if (string.IsNullOrEmpty(retVal))
                throw new Exception("Error getting inspector version");

            return retVal;

        }

        /// <summary>
        /// Starts another inspector module for the workspace and loads the project and piece into
        /// it. The new module's project name is found by comparing the running-module lists taken
        /// before and after the start. Any exception, including a failed start or load, is caught
        /// and reported as false.
        /// </summary>
        public bool LaunchInNewInstance(string workspace, string project, string piece)
        {
            try
            {
                IAllManagers localWorkspaceManager = WorkspaceManager;
                System.Array oldworkspaces;
                System.Array oldprojects;
                // Snapshot taken before the start. The second snapshot uses the same type code so
                // the two lists are comparable.
                localWorkspaceManager.RunningModulesGet(2, out oldworkspaces, out oldprojects);
                IIMCommandCenter workspacecommandCenter = localWorkspaceManager.CreateCommandCenter();
                int retcode = workspacecommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.StartInspectorModule(workspace), "");
                // Unlike most methods here, success is judged by ReturnValueIsSuccess == 1, and
                // the text for the return code becomes the exception message.
                if (workspacecommandCenter.ReturnValueIsSuccess(retcode) != 1)
                {
                    throw new Exception(workspacecommandCenter.ReturnValueGetAsString(retcode));
                }
                System.Array newworkspaces;
                System.Array newprojects;
                localWorkspaceManager.RunningModulesGet(2, out newworkspaces, out newprojects);
                // A null array or one with another element type falls back to empty, so the
                // comparison still runs.
                string[] oldprojects2 = oldprojects as string[] ?? new string[0];
                string[] newprojects2 = newprojects as string[] ?? new string[0];

                //find the new project name;
                string newproject = FindNewProject(oldprojects2, newprojects2);
                // The new module is looked up in the same workspace. If the lookup yields null,
                // ProjectGetCurrent throws and the catch returns false.
                IIMInspectProject inspectproject;
                ((IMInspect)localWorkspaceManager.Inspect_ModuleGet(workspace, newproject)).ProjectGetCurrent(out inspectproject);
                // This is the inspector library's command center type, obtained from the new
                // module's current project, so the load script runs inside that module.
                IMInspectLib.IIMCommandCenter cc;
                inspectproject.CommandCenterCreate(out cc);
                retcode = cc.ScriptExecuteFromBuffer(MSCLstringManager.LoadProject(workspace, project, piece), "");
                if (cc.ReturnValueIsSuccess(retcode) != 1)
                {
                    throw new Exception(cc.ReturnValueGetAsString(retcode));
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The three configuration methods run at workspace level through ExecuteScript. They
        /// report failure by throwing instead of returning a bool.
        /// </summary>
        public void LoadConfig(string configFile)
        {
            string script = MSCLstringManager.ChangeConfig(configFile);
            ExecuteScript(script);
        }

        public void RestoreConfig()
        {
            string script = MSCLstringManager.RestoreDefaultConfig();
            ExecuteScript(script);
        }

        public void ExportConfig(string file)
        {
            string script = MSCLstringManager.ExportConfig(file);
            ExecuteScript(script);
        }

        /// <summary>
        /// Uses a fresh workspace-level command center on each call. A return code that
        /// ReturnValueIsSuccess does not rate as 1 becomes an exception carrying its text.
        /// </summary>
        private void ExecuteScript(string command)
        {
            IIMCommandCenter commandcenter = WorkspaceManager.CreateCommandCenter();
            int retcode = commandcenter.ScriptExecuteFromBuffer(command, "");
            if (commandcenter.ReturnValueIsSuccess(retcode) != 1)
            {
                throw new Exception(commandcenter.ReturnValueGetAsString(retcode));
            }
        }

        /// <summary>
        /// Same read-back pattern as GetVersion but at workspace level. The script stores the
        /// language in outlanguage, which is read at index 1; a failed script or an empty value
        /// throws.
        /// </summary>
        public string GetMSLanguage()
        {
            IIMCommandCenter commandcenter = WorkspaceManager.CreateCommandCenter();
            string script = MSCLstringManager.GetMSLanguage("outlanguage");

            if (commandcenter.ScriptExecuteFromBuffer(script, "") != 0)
                throw new Exception("Error getting language");

            string retVal = string.Empty;
            commandcenter.ScriptVariableGetValueAsString("outlanguage", 1, out retVal);

            if (string.IsNullOrEmpty(retVal))
                throw new Exception("Error getting language");

            return retVal;

        }

        /// <summary>
        /// The private workers from here on share one shape: build a new project wrapper for the
        /// module type, run one script, and return true only for code 0. If the module is not
        /// found, the wrapper has no command center and returns -1, giving false rather than an
        /// exception. An unsupported module type throws.
        /// </summary>
        private bool DeletePiece(EPWModuleTypes type, string workspace, string project, string pieceName, bool isPieceTemplate)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                string deletePiece = MSCLstringManager.DeletePiece(pieceName, isPieceTemplate);
                if (projectCommandCenter.ScriptExecuteFromBuffer(deletePiece, "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool UpdateReportItemSnapshot(EPWModuleTypes type, string workspace, string project, string reportItemSnapName, string axisPose)
        {
            try
            {
                // Each call gets its own wrapper; no command center is kept between operations.
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                string script = MSCLstringManager.UpdateReportItemSnapshot(reportItemSnapName, axisPose);
                if (projectCommandCenter.ScriptExecuteFromBuffer(script, "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool UpdateSnapshots(EPWModuleTypes type, string workspace, string project, string cvName, string axisPose)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                string script = MSCLstringManager.UpdateCVSnapshots(cvName, axisPose);
                if (projectCommandCenter.ScriptExecuteFromBuffer(script, "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool CVChangeCtrlProperty(EPWModuleTypes type, string workspace, string project, string controlName, string newValue, string objectName, CVProperty propertyVal)
        {
            try
            {
                string script = string.Empty;
                // Each CVProperty value maps to one MSCLstringManager builder taking the same
                // three arguments in the same order.
                switch (propertyVal)
                {
                    case CVProperty.CharName:
                        script = MSCLstringManager.CVChangeCharName(controlName, newValue, objectName);
                        break;
                    case CVProperty.CharNo:
                        script = MSCLstringManager.CVChangeCharNo(controlName, newValue, objectName);
                        break;
                    case CVProperty.Note:
                        script = MSCLstringManager.CVChangeNote(controlName, newValue, objectName);
                        break;
                    default:
                        break;
                }

                // The wrapper is created only after the script text is chosen.
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);

                if (projectCommandCenter.ScriptExecuteFromBuffer(script, "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Interactive mode is turned off around the save script and back on before the return code
        /// is checked, so it is restored whether the code is 0 or not.
        /// </summary>
        private bool Save(EPWModuleTypes type, string workspace, string project)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                projectCommandCenter.DeactivateInteractiveMode();
                int retcode = projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.Save(), "");
                projectCommandCenter.RestoreInteractiveMode();
                if (retcode == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool ChangeObjFeatPropertieDatum(EPWModuleTypes type, string workspace, string project, string objectName, string newValue)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                // Passes 0 as the third argument of ChangeObjFeatProperty; only objectName and
                // newValue come from the caller.
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangeObjFeatProperty(objectName, newValue, 0), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool ChangeObjectCustomProperty(EPWModuleTypes type, string workspace, string project, string objectName, string customProperty, string newValue)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                // The builder takes property, value, then object name, which is a different order
                // from this method's parameters.
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangeObjectCustomProperty(customProperty, newValue, objectName), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool ChangeProjectCustomProperty(EPWModuleTypes type, string workspace, string project, string customProperty, string newValue)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                // Only the property name and value are needed; the project is already selected by
                // the wrapper.
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangeProjectCustomProperty(customProperty, newValue), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool ChangePieceCustomProperty(EPWModuleTypes type, string workspace, string project, string pieceName, string customProperty, string newValue)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                // The builder takes property, value, then piece name, which is a different order
                // from this method's parameters.
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangePieceCustomProperty(customProperty, newValue, pieceName), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool SetMode(EPWModuleTypes type, string workspace, string project)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                // The SetMode script takes no arguments; workspace and project only select the
                // wrapper.
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.SetMode(), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool ChangeProjectProp(EPWModuleTypes type, string workspace, string project, string property, string value)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangeProjectProp(property, value), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Public, unlike the other workers, so callers can pass the module type directly; the two
        /// wrappers above fix it.
        /// </summary>
        public bool ChangePieceProp(EPWModuleTypes type, string workspace, string project, string piece, string property, string value)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangePieceProp(piece, property, value), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Each attempt uses a new project command center. Any non-zero return code is taken as a
        /// port in use and the port is raised by one; once the highest valid port also fails, an
        /// exception is thrown.
        /// </summary>
        private string StartRestAPI(EPWModuleTypes type, string workspace, string project)
        {
            try
            {
                // Ports are tried from 8080 upward to 65535, at most 57456 attempts. For example,
                // if 8080 and 8081 return non-zero and 8082 returns 0, the output read on the 8082
                // attempt is returned.
                int port = 8080;
                string retval = "";

                bool portProblem = false;

                while (!portProblem)
                {
                    retval = "";
                    ICustomProject commandCenter = CreateProjectCommandCenter(type, workspace, project);
                    int retcode = commandCenter.ScriptExecuteFromBuffer(MSCLstringManager.StartRestAPIInspector(port), "");
                    commandCenter.ReturnValueGetAsString(retcode);
                    // The script's output variable is read after every attempt, but only the value
                    // from the successful attempt is returned.
                    commandCenter.ScriptVariableGetValueAsString("output", 1, out retval);
                    if (retcode == 0)
                    {
                        // portProblem turning true is the success case that ends the loop.
                        portProblem = true;
                    }
                    else if (port < 65535)
                    {
                        port++;
                    }
                    else
                    {
                        throw new Exception("Error starting REST API");
                    }
                }

                return retval;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Unlike the other workers, this one turns exceptions into false, and it takes success
        /// from ReturnValueIsSuccess rather than from a zero return code.
        /// </summary>
        private bool ChangeActivePiece(EPWModuleTypes type, string workspace, string project, string pieceName, bool isPieceTemplate = false)
        {
            try
            {
                // Each '$' in the piece name becomes '${_dollar}' before the name goes into the
                // script. For example, "P$1" becomes "P${_dollar}1". No other method here rewrites
                // names.
                string newname = pieceName.Replace("$", "${_dollar}");
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                // Interactive mode is switched off for the script and restored before the result
                // is read.
                projectCommandCenter.DeactivateInteractiveMode();
                int retcode = projectCommandCenter.ScriptExecuteFromBuffer(isPieceTemplate ? MSCLstringManager.ChangeToPieceTemplate(newname) : MSCLstringManager.ChangeActivePiece(newname), "");
                projectCommandCenter.RestoreInteractiveMode();
                bool isSuccess = projectCommandCenter.ReturnValueIsSuccess(retcode);
                projectCommandCenter.ReturnValueGetAsString(retcode);
                return isSuccess;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool ChangeFeatureProperty(EPWModuleTypes type, IAllManagers localWorkspaceManager, string workspace, string project, string featureName, string property, string newValue)
        {
            try
            {
                // Feature name, property and value go to the builder in the same order as this
                // method's parameters.
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                if (projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.ChangeFeatureProperty(featureName, property, newValue), "") == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Chooses the wrapper by the module object's runtime type, testing the inspector type
        /// first. Anything else, including null, throws.
        /// </summary>
        private ICustomProject CreateProjectCommandCenter(object module, string workspace, string project)
        {
            if (IsIMInspectInstance(module))
            {
                return new CustomInspectProject(WorkspaceManager, workspace, project);
            }
            else if (IsIMReviewerInstance(module))
            {
                return new CustomReviewerProject(WorkspaceManager, workspace, project);
            }
            throw new Exception("Not supported type ");
        }

        /// <summary>
        /// Enum-based twin used by the private workers. Only the inspector and viewer module types
        /// are accepted.
        /// </summary>
        private ICustomProject CreateProjectCommandCenter(EPWModuleTypes type, string workspace, string project)
        {
            if (type == EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT)
            {
                return new CustomInspectProject(WorkspaceManager, workspace, project);
            }
            else if (type == EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW)
            {
                return new CustomReviewerProject(WorkspaceManager, workspace, project);
            }
            throw new Exception("Not supported type ");
        }

        /// <summary>
        /// Wrapped in interactive mode off/on like Save, with the restore done before the return
        /// code is checked.
        /// </summary>
        private bool NewPiece(EPWModuleTypes type, string workspace, string project, string pieceName)
        {
            try
            {
                ICustomProject projectCommandCenter = CreateProjectCommandCenter(type, workspace, project);
                projectCommandCenter.DeactivateInteractiveMode();
                int retcode = projectCommandCenter.ScriptExecuteFromBuffer(MSCLstringManager.NewPiece(pieceName), "");
                projectCommandCenter.RestoreInteractiveMode();
                if (retcode == 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the first name in the new list that has no equal in the old list, or null if
        /// every name was already there. For example, old {A, B} and new {A, B, C} gives C. The
        /// cost is the product of the two list lengths.
        /// </summary>
        private static string FindNewProject(string[] oldprojects, string[] newprojects2)
        {
            foreach (string project in newprojects2)
            {
                var found = false;
                foreach (var oldproject in oldprojects)
                {
                    if (project == oldproject)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return project;
            }
            return null;
        }
    }
}
