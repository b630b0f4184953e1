/*
 * Wraps a workspace manager and a CustomIMInspect helper so callers can find running inspector and
 * reviewer modules, start REST servers in them, launch or open projects, edit pieces and manage
 * configuration. Most public methods hand a private worker, named with a trailing underscore, to
 * Activation.WithContextDo and return what that call returns. The workers then talk to
 * LocalWorkspaceManager and CustomIMInspect. Discovery goes through GetInstances, which pairs
 * running workspace and project names, probes each pair's module and builds ReturnInstance records
 * that later steps look up, start or compare. Several paths turn exceptions whose text holds one
 * specific HRESULT into PermissionException, while the configuration and language workers store
 * the error in LastErrorMsg and return false or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using IMViewLib;
using IMWorkspaceManagerLib;
using PWInspectorCOM.Util;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    /// <summary>
    /// Dispose has an empty body, so disposing an instance releases nothing held by this class.
    /// </summary>
    public class InspectorCOM : IInspectorCOM , IDisposable
    {
        #region Public Properties
        /// <summary>
        /// Used by every discovery and module lookup below. The parameterless constructor also
        /// hands this same instance to CustomIMInspect.
        /// </summary>
        public  IAllManagers LocalWorkspaceManager { get; set; }
        public  ICustomIMInspect CustomIMInspect { get; set; }
        public ISDKCapabilities SDKCapabilities { get; set; }
        /// <summary>
        /// Not public, so only the two constructors set it: one uses a factory-made value, the
        /// other a DummyActivation.
        /// </summary>
        IActivation Activation { get; set; }
        /// <summary>
        /// Written only by the configuration and language workers. They clear it at the start of
        /// each call and store the exception message on failure.
        /// </summary>
        public string LastErrorMsg { get; set; }
        #endregion

        #region Constructors, Destructors, and Cleaners
        /// <summary>
        /// Builds the real collaborators. CustomIMInspect is given the same workspace manager
        /// object, so both look at the same running modules.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InspectorCOM()
        {
            LocalWorkspaceManager = new WorkspaceManager();
            CustomIMInspect = new CustomIMInspect(LocalWorkspaceManager);
            Activation = ActivationFactory.Create();
            SDKCapabilities = new SDKCapabilities();
        }

        /// <summary>
        /// Takes injected collaborators but always uses DummyActivation, so ActivationFactory is
        /// not called on this path.
        /// </summary>
        public InspectorCOM(IAllManagers wksManager, ICustomIMInspect iminspect, ISDKCapabilities sdkcap)
        {
            LocalWorkspaceManager = wksManager;
            CustomIMInspect = iminspect;
            Activation = new DummyActivation();
            SDKCapabilities = sdkcap;
        }
        [ExcludeFromCodeCoverage]
        public void Dispose()
        {
        }
        #endregion

        #region Public Member Functions

        /// <summary>
        /// Calls SDKCapabilities directly, without Activation.WithContextDo. LaunchInstance_ calls
        /// this to choose between the inspector and reviewer launch paths.
        /// </summary>
        public bool IsMetrologySuiteAvailable()
        {
            try
            {
               return SDKCapabilities.IsMetrologySuiteAvailable();                
            }
            catch (Exception e)
            {
                // Exception.ToString includes inner exceptions, so the HRESULT text is matched
                // anywhere in the chain. Only matching exceptions become PermissionException; all
                // others are rethrown.
                if (e.ToString().Contains("HRESULT: 0x80080005"))
                {
                    throw new PermissionException(e.ToString());
                }
                throw e;
            }
        }

        /// <summary>
        /// Checks the static ActivationContext rather than the Activation property, so the result
        /// does not depend on which constructor ran.
        /// </summary>
        public bool IsSDKActivationAvailable()
        {
            try
            {
                return ActivationContext.IsActivationAvailable();
            }
            catch (Exception e)
            {
                if (e.ToString().Contains("HRESULT: 0x80080005"))
                {
                    throw new PermissionException(e.ToString());
                }
                throw e;
            }
        }

        /// <summary>
        /// Both catch clauses rethrow the caught exception, so a PermissionException raised by the
        /// worker reaches the caller still as that type.
        /// </summary>
        public List<ReturnInstance> StartRESTServerInAllInstances()
        {
            try
            {
                return Activation.WithContextDo(StartRESTServerInAllInstances_);
            }
            catch (PermissionException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Appends to the caller's list and returns it. Entries already present are kept, and pairs
        /// already listed are not added again.
        /// </summary>
        public List<ReturnInstance> GetInspectorInstances(List<ReturnInstance> listInstances)
        {
            try
            {
                return Activation.WithContextDo(() => GetInspectorInstances_(listInstances));
            }
            catch (PermissionException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds one fresh list: reviewers first, then inspectors.
        /// </summary>
        public List<ReturnInstance> GetInspectorReviewerInstances()
        {
            try
            {
                return Activation.WithContextDo(() => GetInspectorReviewerInstances_());
            }
            catch (PermissionException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region Instance Operations
        public bool GetInspectorInstance(out string outWorkspace, out string outProject)
        {
            // C# lambdas cannot capture out parameters, so the worker writes into these locals,
            // which are copied to the outputs after the call.
            string workspace = null;
            string project = null;
            bool result = Activation.WithContextDo(() => GetInspectorInstance_(out workspace, out project));
            outWorkspace = workspace;
            outProject = project;
            return result;
        }

        public bool Startup()
        {
            string workspace, project;
            // Reports only whether an inspector module was found; the found names are discarded.
            return GetInspectorInstance(out workspace, out project);
        }

        //Note that this post expects the workspace and project to have already been loaded
        //It's not supposed to load the project or workspace
        //If it doesn't we return an error
        public bool SetActivePiece(string workspaceName, string projectName, string pieceName, bool isPieceTemplate = false)
        {
            // The worker probes the inspector module first and only then the reviewer module. It
            // returns false when neither matches.
            return Activation.WithContextDo(() => SetActivePiece_(workspaceName, projectName, pieceName, isPieceTemplate));
        }

        public bool Save(string workspaceName, string projectName)
        {
            // Same order as SetActivePiece: when the inspector check passes, the reviewer save is
            // never tried.
            return Activation.WithContextDo(() => Save_(workspaceName, projectName));
        }

        public ReturnInstance StartRESTServerInInstance(string workspaceName, string projectName)
        {
            try
            {
                // Returns null when no running inspector or reviewer matches the workspace and
                // project.
                return Activation.WithContextDo(() => StartRESTServerInInstance_(workspaceName, projectName));
            }
            catch (PermissionException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool LoadProject(string workspace, string project, string piece)
        {
            return Activation.WithContextDo(() => LoadProject_(workspace, project, piece));
        }



        public bool LaunchInstance(string workspace, string project, string piece)
        {
            // The worker takes the inspector path when IsMetrologySuiteAvailable is true, and the
            // reviewer path otherwise.
            return Activation.WithContextDo(() => LaunchInstance_(workspace, project, piece));
        }

        public void GetNewInstanceValues(List<ReturnInstance> prevInstances, List<ReturnInstance> curInstances, out string workspace, out string project)
        {
            string workspaceTmp = null;
            string projectTmp = null;
            // The lambda returns true only to fit WithContextDo's result type. It uses the same
            // out-parameter workaround as GetInspectorInstance.
            Activation.WithContextDo(() =>
            {
                GetNewInstanceValues_(prevInstances, curInstances, out workspaceTmp, out projectTmp);
                return true;
            });
            workspace = workspaceTmp;
            project = projectTmp;
        }

        public bool UpdateCVSnapShot(string workspace, string project, string cvName, string axisPose)
        {
            return Activation.WithContextDo(() => UpdateCVSnapShot_(workspace, project, cvName, axisPose));
        }

        public bool UpdateReportItemSnapShot(string workspace, string project, string reportItemSnapName, string axisPose)
        {
            return Activation.WithContextDo(() => UpdateReportItemSnapShot_(workspace, project, reportItemSnapName, axisPose));
        }


        public bool OpenSpecificProjectInReviewer(string workspace, string project)
        {
            return Activation.WithContextDo(() => OpenSpecificProjectInReviewer_(workspace, project));
        }
        #endregion

        #region Configuration
        public bool LaunchInNewInstance(string workspace, string project, string piece)
        {
            return Activation.WithContextDo(() => LaunchInNewInstance_(workspace, project, piece));
        }

        /// <summary>
        /// Load configuration file provided.
        /// </summary>
        /// <param name="config"></param>
        /// <returns> Returns false if any error occurs, the description of the error could be get 
        /// trough LastErrorMsg
        /// </returns>
        public bool LoadConfig(string config)
        {
            return Activation.WithContextDo(()=>LoadConfig_(config));
        }

        /// <summary>
        /// Restore configuration to the original values before a Load
        /// </summary>
        /// <returns> Returns false if any error occurs, the description of the error could be get 
        /// trough LastErrorMsg
        /// </returns>
        public bool RestoreConfig()
        {
            return Activation.WithContextDo(()=>RestoreConfig_());
        }

        /// <summary>
        /// Export the current configuration to the file provided.
        /// </summary>
        /// <returns>Returns false if any error occurs, the description of the error could be get 
        /// trough LastErrorMsg
        /// </returns>
        public bool ExportConfig(string file)
        {
            return Activation.WithContextDo(()=>ExportConfig_(file));
        }

        public string GetMSLanguage()
        {
            // Returns an empty string on failure, with the reason left in LastErrorMsg.
            return Activation.WithContextDo(() => GetMSLanguage_());
        }
        #endregion

        #region Private Member Functions
        /// <summary>
        /// Lists the running modules of one type and asks each to start its REST API. Only
        /// instances whose reply parses as an integer come back, with Port set. Example: replies
        /// "8080", "" and "8081" yield two instances, on ports 8080 and 8081.
        /// </summary>
        List<ReturnInstance> StartInstances(IMWorkspaceManagerLib.EPWModuleTypes type)
        {
            List<ReturnInstance> globalInstances = new List<ReturnInstance>();
            globalInstances = GetInstances(type, globalInstances);

            List<ReturnInstance> listSuccessInstances = new List<ReturnInstance>();


            foreach (var instance in globalInstances)
            {
                int port = 0;
                if (StartRestApi(type, CustomIMInspect, instance.WorkspaceName, instance.ProjectName, out port))
                {
                    instance.Port = port;
                    listSuccessInstances.Add(instance);
                }
            }

            return listSuccessInstances;
        }

        List<ReturnInstance> StartRESTServerInAllInstances_()
        {
            try
            {
                // Each type gets its own list and the two are only concatenated, so nothing is
                // deduplicated across reviewers and inspectors; reviewers come first.
                List<ReturnInstance> reviewersSuccessInstances = StartInstances(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW);
                List<ReturnInstance> inspectorsSuccessInstances = StartInstances(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT);

                List<ReturnInstance> listSuccessInstances = new List<ReturnInstance>();
                listSuccessInstances.AddRange(reviewersSuccessInstances);
                listSuccessInstances.AddRange(inspectorsSuccessInstances);

                return listSuccessInstances;

            }
            catch (Exception e)
            {
                // StartInstances does not catch, so conversion happens here. A PermissionException
                // coming from GetInstances still carries the HRESULT text, so it comes out again
                // as a PermissionException.
                if (e.ToString().Contains("HRESULT: 0x80080005"))
                {
                    throw new PermissionException(e.ToString());
                }
                throw e;
            }
           
        }

        /// <summary>
        /// Fills listInstances in place and returns it. Every distinct workspace is paired with
        /// every project, not index by index: workspaces [W1, W1, W2] and projects [P1, P2] probe
        /// W1/P1, W1/P2, W2/P1 and W2/P2. A pair is kept only if its module passes the type check
        /// and the pair is not yet listed. Each kept entry records the module's version.
        /// </summary>
        List<ReturnInstance> GetInstances(IMWorkspaceManagerLib.EPWModuleTypes type, List<ReturnInstance> listInstances)
        {
            try
            {
                Array workspaces, projects;

                LocalWorkspaceManager.RunningModulesGet((int)type, out workspaces, out projects);
                //workspaces and projects are empty some times.
                if (workspaces == null ||  projects == null)
                {
                    // The caller's list is returned unchanged, so earlier entries survive even
                    // when nothing is running.
                    return listInstances;
                }

                string[] workspaceList = workspaces as string[];
                string[] projectList = projects as string[];

                // RemoveDuplicates avoids probing the same workspace twice. Projects are not
                // deduplicated, but Exists stops a repeated pair from being added.
                foreach (string workspaceName in RemoveDuplicates(workspaceList))
                {
                    foreach (string project in projectList)
                    {
                        object module = GetModule(type, LocalWorkspaceManager, workspaceName, project);
                        if (IsModuleType(type, CustomIMInspect, module) && !Exists(listInstances, new ReturnInstance(workspaceName, project)))
                        {
                            var execution = new ComExecution();
                            // The version query runs through ComExecution's filtered execution and
                            // is stored as SourceVersion.
                            string version = execution.ExecuteWithFilterIfNeeded(() => CustomIMInspect.GetVersion(module, workspaceName, project));
                            listInstances.Add(new ReturnInstance(workspaceName, project) { SourceVersion = version });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e.ToString().Contains("HRESULT: 0x80080005"))
                {
                    throw new PermissionException(e.ToString());
                }
                throw e;
            }
            return listInstances;
        }

        List<ReturnInstance> GetInspectorInstances_(List<ReturnInstance> listInstances)
        {
            return GetInstances(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, listInstances);
        }

        List<ReturnInstance> GetInspectorReviewerInstances_()
        {
            List<ReturnInstance> listInstances = new List<ReturnInstance>();
            // Reviewers are gathered first. An inspector with the same workspace and project as a
            // listed reviewer is then skipped by Exists.
            listInstances = GetInstances(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, listInstances);
            listInstances = GetInstances(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, listInstances);
            return listInstances;
        }

        /// <summary>
        /// Matches on workspace and project names only; Port and SourceVersion are not compared.
        /// </summary>
        bool Exists(List<ReturnInstance> items, ReturnInstance item)
        {

            for (int index = 0; index < items.Count; index++)
            {
                if (items[index].ProjectName == item.ProjectName && items[index].WorkspaceName == item.WorkspaceName)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Uses ordinal string equality; null matches only null.
        /// </summary>
        bool Exists(List<string> items, string item)
        {

            for (int index = 0; index < items.Count; index++)
            {
                if (items[index] == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the first occurrence of each value in its original order, so [A, B, A] becomes [A,
        /// B]. Each check scans the list built so far.
        /// </summary>
        List<string> RemoveDuplicates(string[] items)
        {

            List<string> retList = new List<string>();
            foreach (string item in items)
            {
                if (!Exists(retList, item))
                {
                    retList.Add(item);
                }
            }

            return retList;

        }

        //We're assuming there's only one inspector instance running
        bool GetInspectorInstance_(out string outWorkspace, out string outProject)
        {
            // Outputs start as empty strings, so callers get empty rather than null when no
            // inspector is found or an error occurs.
            bool result = false;
            outWorkspace = String.Empty;
            outProject = String.Empty;
            try
            {
                List<ReturnInstance> listInstances = new List<ReturnInstance>();
                listInstances = GetInstances(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, listInstances);

                //Now retrieving the first inspector
                if (listInstances.Count > 0)
                {
                    // Takes the first listed inspector. With several running, which one that is
                    // follows the order RunningModulesGet returned.
                    outWorkspace = listInstances[0].WorkspaceName;
                    outProject = listInstances[0].ProjectName;
                    result = true;
                }
            }
            catch (Exception e)
            {
                // Unlike most workers, any failure here, including the HRESULT case, is printed to
                // the console and reported as false rather than thrown.
                Console.WriteLine(e.ToString());
                return false;
            }

            return result;
        }

        //Expects the workspace to be already opened in CMM, and also the project.  
        //Also, this post expects the pieces be opened already...If not returns error.
        bool SetActivePiece_(string workspaceName, string projectName, string pieceName, bool isPieceTemplate = false)
        {
            // The reviewer module is fetched only when the inspector check fails.
            if (CustomIMInspect.IsIMInspectInstance(LocalWorkspaceManager.Inspect_ModuleGet(workspaceName, projectName)))
            {
                return CustomIMInspect.ChangeActivePiece(workspaceName, projectName, pieceName, isPieceTemplate);
            }
            else if (CustomIMInspect.IsIMReviewerInstance(LocalWorkspaceManager.Review_ModuleGet(workspaceName, projectName)))
            {
                return CustomIMInspect.ChangeActivePieceReviewer(workspaceName, projectName, pieceName, isPieceTemplate);
            }
            // Neither module type matched the workspace and project.
            return false;
        }

        bool Save_(string workspaceName, string projectName)
        {
            // Uses the same inspector-first, then reviewer order as SetActivePiece_.
            if (CustomIMInspect.IsIMInspectInstance(LocalWorkspaceManager.Inspect_ModuleGet(workspaceName, projectName)))
            {
                return CustomIMInspect.Save(workspaceName, projectName);
            }
            else if (CustomIMInspect.IsIMReviewerInstance(LocalWorkspaceManager.Review_ModuleGet(workspaceName, projectName)))
            {
                return CustomIMInspect.SaveReviewer(workspaceName, projectName);
            }
            return false;
        }
        bool LaunchInNewInstance_(string workspace, string project,string piece)
        {
            return CustomIMInspect.LaunchInNewInstance(workspace, project, piece);
        }

        /// <summary>
        /// Rebuilds the full list for the type on every call. Returns the first exact name match,
        /// or null.
        /// </summary>
        ReturnInstance FindInstance(IMWorkspaceManagerLib.EPWModuleTypes type, string workspaceName, string projectName)
        {
            List<ReturnInstance> listInstances = new List<ReturnInstance>();
            listInstances = GetInstances(type, listInstances);

            return listInstances.FirstOrDefault(item => item.WorkspaceName == workspaceName && item.ProjectName == projectName);
        }

        ReturnInstance StartRESTServerInInstance_(string workspaceName, string projectName)
        {
            ReturnInstance ret = null;
            try
            {

                //First inspectors
                ret = FindInstance(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, workspaceName, projectName);
                if (ret != null)
                {
                    // The inspector's reply goes straight to Int32.Parse, which throws
                    // FormatException on empty or non-numeric text. That exception is rethrown by
                    // the catch below.
                    String port = CustomIMInspect.StartRestAPIInspector(workspaceName, projectName);
                    ret.Port = Int32.Parse(port);
                }
                else
                {
                    //Second, reviewers
                    ret = FindInstance(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspaceName, projectName);
                    if (ret != null)
                    {
                        var execution = new ComExecution();
                        // Only the reviewer call runs through ComExecution's filtered execution.
                        String port = execution.ExecuteWithFilterIfNeeded(() => CustomIMInspect.StartRestAPIReviewer(workspaceName, projectName));
                        ret.Port = Int32.Parse(port);
                    }
                }

                // Null when neither type lists the pair.
                return ret;

            }
            catch (Exception e)
            {
                if (e.ToString().Contains("HRESULT: 0x80080005"))
                {
                    throw new PermissionException(e.ToString());
                }
                throw e;
            }
        }
        bool LoadProject_(string workspace, string project,string piece)
        {
            try
            {
                return CustomIMInspect.LoadProject(workspace, project, piece);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Finds the one entry in curInstances that prevInstances lacks. Example: prev [W/A] and
        /// cur [W/A, W/B] give counts 1 + 1 = 2; W/A is removed from the copy and W/B is returned.
        /// Outputs stay empty when the counts do not differ by exactly one, or when more than one
        /// entry is left unmatched.
        /// </summary>
        private void GetNewInstanceValues_(List<ReturnInstance> prevInstances, List<ReturnInstance> curInstances, out string workspace, out string project)
        {
            bool found = false;
            workspace = project = String.Empty;

            if (prevInstances.Count + 1 != curInstances.Count)
            {
                return;
            }

            List<ReturnInstance> diffList = new List<ReturnInstance>(curInstances);
            foreach (ReturnInstance instancePrev in prevInstances)
            {
                found = false;
                // found ends the inner loop at the first match, so each previous entry removes at
                // most one current entry.
                for (int instanceCurIdx = 0; instanceCurIdx < curInstances.Count && !found; instanceCurIdx++)
                {
                    if (instancePrev.WorkspaceName == curInstances[instanceCurIdx].WorkspaceName &&
                        instancePrev.ProjectName == curInstances[instanceCurIdx].ProjectName)
                    {
                        diffList.Remove(curInstances[instanceCurIdx]);
                        found = true;
                    }
                }
            }

            if (diffList.Count == 1)
            {
                workspace = diffList[0].WorkspaceName;
                project = diffList[0].ProjectName;
            }
        }

        bool LaunchInstance_(string workspace, string project, string piece)
        {
            // Calls the public method, so its HRESULT conversion applies here too.
            if (IsMetrologySuiteAvailable())
            {
                return LaunchInstanceInspector_(workspace, project, piece);
            }
            else
            {
                return LaunchInstanceReviewer_(workspace, project, piece);
            }
        }

        bool LaunchInstanceInspector_(string workspace, string project, string piece)
        {
            try
            {
                // The snapshot includes both reviewers and inspectors, and so does the later
                // list, so GetNewInstanceValues_ compares lists of the same scope.
                List<ReturnInstance> prevInstances = GetInspectorReviewerInstances();
                bool launchOk;
                bool launchRequired;
                // The previous snapshot is passed along. launchRequired reports whether a new
                // instance was started, and only then is the new instance located and told to open
                // the project.
                launchOk = CustomIMInspect.LaunchInstance(workspace, project, piece, prevInstances,out launchRequired);
                if (launchOk && launchRequired)
                {
                    List<ReturnInstance> curInstances = GetInspectorReviewerInstances();
                    string workspaceName, projectName;
                    // Goes through the public wrapper, which calls Activation.WithContextDo again
                    // from within this worker.
                    GetNewInstanceValues(prevInstances, curInstances, out workspaceName, out projectName);
                    // If the new instance cannot be singled out, control falls through and
                    // launchOk is returned.
                    if (workspaceName != String.Empty && projectName != String.Empty)
                    {
                        CustomInspectProject customInspProj = new CustomInspectProject(LocalWorkspaceManager, workspaceName, projectName);
                        // The three values are pasted inside quoted script arguments, so a quote,
                        // carriage return or line feed in any of them makes the method return
                        // false before the script is built.
                        if (HasScriptDelimiters(workspace) || HasScriptDelimiters(project) || HasScriptDelimiters(piece))
                        {
                            return false;
                        }
                        // A return value of 0 from ScriptExecuteFromBuffer is treated as success;
                        // any other value gives false.
                        if (customInspProj.ScriptExecuteFromBuffer("version \"5.0\"\nFILE OPEN_PROJECT_IN_PWK(\"" + workspace + "\" , \"" + project + "\",\"" + piece + "\")", "") == 0)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return launchOk;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Null counts as having no delimiters.
        /// </summary>
        static bool HasScriptDelimiters(string value)
        {
            return value != null && value.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0;
        }

        bool LaunchInstanceReviewer_(string workspace, string project, string piece)
        {
            List<ReturnInstance> prevInstances = GetInspectorReviewerInstances();

            // If the pair is already running as a reviewer or an inspector, nothing is started and
            // the method returns true.
            if (prevInstances.Exists(it => it.WorkspaceName == workspace && it.ProjectName == project))
            {
                return true;
            }

            MSCLCommands commands = new MSCLCommands();

            if (prevInstances.Count() > 0)
            {
                // Starts a reviewer module through a new workspace manager from IMFactory, not
                // through LocalWorkspaceManager.
                IIMWorkspaceManager2 localManager = new IMFactory().CreateWorkspaceManager();
                IIMView view = localManager.ModuleStart(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project);
            }
            else
            {
                IIMWorkspaceManager2 localManager = new IMFactory().CreateWorkspaceManager();
                IIMView view = localManager.ModuleStart(IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW, workspace, project);
            }
            // Returns true whenever ModuleStart returns without throwing.
            return true;
        }


        bool UpdateCVSnapShot_(string workspace, string project, string cvName, string axisPose)
        {
            try
            {
                return CustomIMInspect.UpdateSnapshots(workspace, project, cvName, axisPose);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        bool UpdateReportItemSnapShot_(string workspace, string project, string reportItemSnapName, string axisPose)
        {
            return CustomIMInspect.UpdateReportItemSnapshot(workspace, project, reportItemSnapName, axisPose);
        }
        bool OpenSpecificProjectInReviewer_(string workspace, string project)
        {
            try
            {
                return CustomIMInspect.OpenSpecificProjectInReviewer(workspace, project);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Handles only the reviewer and inspector types; any other type throws.
        /// </summary>
        object GetModule(IMWorkspaceManagerLib.EPWModuleTypes type, IAllManagers manager, string workspaceName, string localProject)
        {
            if (type == IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW)
            {
                return manager.Review_ModuleGet(workspaceName, localProject);
            }
            else if (type == IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT)
            {
                return manager.Inspect_ModuleGet(workspaceName, localProject);
            }
            throw new Exception("Not supported type " + type.ToString());
        }

        /// <summary>
        /// Uses the same two types as GetModule, so the module passed in should come from GetModule
        /// with the same type.
        /// </summary>
        bool IsModuleType(IMWorkspaceManagerLib.EPWModuleTypes type, ICustomIMInspect manager, object module)
        {
            if (type == IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW)
            {
                return manager.IsIMReviewerInstance(module);
            }
            else if (type == IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT)
            {
                return manager.IsIMInspectInstance(module);
            }
            throw new Exception("Not supported type " + type.ToString());
        }

        /// <summary>
        /// When the reply does not parse, port is 0 and the method returns false, so StartInstances
        /// drops that instance.
        /// </summary>
        bool StartRestApi(IMWorkspaceManagerLib.EPWModuleTypes type, ICustomIMInspect customIM, string workspace, string project, out int port)
        {
            string stringPort = string.Empty;
            if (type == IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMVIEW)
            {
                stringPort = customIM.StartRestAPIReviewer(workspace, project);
            }
            else if (type == IMWorkspaceManagerLib.EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT)
            {
                stringPort = customIM.StartRestAPIInspector(workspace, project);
            }
            else
            {
                throw new Exception("Not supported type " + type.ToString());
            }

            return int.TryParse(stringPort, out port);
        }

        /// <summary>
        /// Clearing LastErrorMsg first means a success leaves it empty. Any exception becomes its
        /// message and a false result.
        /// </summary>
        bool LoadConfig_(string configFile)
        {
            LastErrorMsg = string.Empty;

            try
            {
                CustomIMInspect.LoadConfig(configFile);
            }
            catch (Exception ex)
            {
                LastErrorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same error handling as LoadConfig_.
        /// </summary>
        bool RestoreConfig_()
        {
            LastErrorMsg = string.Empty;

            try
            {
                CustomIMInspect.RestoreConfig();
            }
            catch (Exception ex)
            {
                LastErrorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same error handling as LoadConfig_; the target file is passed through unchanged.
        /// </summary>
        bool ExportConfig_(string file)
        {
            LastErrorMsg = string.Empty;

            try
            {
                CustomIMInspect.ExportConfig(file);
            }
            catch (Exception ex)
            {
                LastErrorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string on failure. A successful call returns whatever GetMSLanguage
        /// gives, which may itself be empty, so LastErrorMsg tells the two cases apart.
        /// </summary>
        string GetMSLanguage_()
        {
            LastErrorMsg = string.Empty;
            string ret = "";
            try
            {
                ret = CustomIMInspect.GetMSLanguage();
            }
            catch (Exception e)
            {
                LastErrorMsg = e.Message;
                return "";
            }
            return ret;
        }
        #endregion
    }
}
