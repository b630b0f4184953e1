/*
 * Implements IAllManagers over one native workspace manager, created through IMFactory on first
 * use and reused by every later call. Module lookups return the native module cast to the
 * inspector or reviewer type, so a module of the other kind comes back as null.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using IMInspectLib;
using IMViewLib;

namespace PWInspectorCOM
{
    public class WorkspaceManager : IAllManagers 
    {
        private IIMFactory IMFactory { get; set; }
        private IIMWorkspaceManager2 WorkspaceNative { get; set; }

        /// <summary>
        /// Uses a default IMFactory; the other constructor takes the factory from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public WorkspaceManager()
        {
            IMFactory = new IMFactory();
        }
        public WorkspaceManager(IIMFactory factory)
        {
            IMFactory = factory;
        }

        public object Inspect_ModuleGet(string workspaceName, string project)
        {
            return CreateWorkspace().ModuleGet(workspaceName, project) as IMInspect;
        }

        public object Review_ModuleGet(string workspaceName, string project)
        {
            return CreateWorkspace().ModuleGet(workspaceName, project) as IIMView;
        }

        /// <summary>
        /// The int type code is cast straight to the native module-type enum.
        /// </summary>
        public void RunningModulesGet(int type, out Array workspaces, out Array projects)
        {
            CreateWorkspace().RunningModulesGet((IMWorkspaceManagerLib.EPWModuleTypes)type, out workspaces, out projects);
        }

        public IMWorkspaceManagerLib.IIMCommandCenter CreateCommandCenter()
        {
            IMWorkspaceManagerLib.IIMCommandCenter commandCenter;
            CreateWorkspace().CommandCenterCreate(out commandCenter);
            return commandCenter;
        }

        /// <summary>
        /// Lazy creation: the factory runs only while the field is null, so every lookup and
        /// command center comes from the same manager.
        /// </summary>
        private IIMWorkspaceManager2 CreateWorkspace()
        {
            if (WorkspaceNative == null)
            {
                WorkspaceNative = IMFactory.CreateWorkspaceManager();
            }
            return WorkspaceNative;
        }
    }
}
