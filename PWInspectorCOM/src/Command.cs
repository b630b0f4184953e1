/*
 * Models macro commands as chains of keyword nodes linked to a parent, and runs scripts against a
 * COM command center. GetComposedCommand follows the parent links to build the keyword path, for
 * example "TREEVIEW POLYWORKS_INSPECTOR_PROJECT COUNT" for the count leaf. Subclasses pass a
 * callback to ExecuteCommand, which runs it inside the activator's context. A workspace manager
 * and command center are created for that call and released afterwards.
 */
using System;
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;

namespace PWInspectorCOM
{
    public abstract class Command
    {
        /// <summary>
        /// Each node creates its own factory, activator and releaser, so a tree of nodes holds one
        /// set per level.
        /// </summary>
        public Command(String name, Command parent)
        {
            Parent = parent;
            CommandName = name;
            IMFactory = new IMFactory();
            Activator = ActivationFactory.Create();
            Releaser = new ReleaseCom();
        }
        protected Command Parent { get; set; }
        protected String CommandName { get; set; }
        public IIMFactory IMFactory { get; set; }
        public IActivation Activator { get; set; }

        public IReleaseCom Releaser { get; set; }

        public String GetComposedCommand()
        {
            if (Parent != null)
            {
                return Parent.GetComposedCommand()+" "+CommandName;
            }else
            {
                return CommandName;
            }
        }

        protected void ExecuteCommand(Action<IIMCommandCenter> func)
        {
            try
            {
                Activator.WithContextDo(() =>
                {
                    ExecuteCommand_(func);
                    return true;
                });
                
            }
            catch (Exception e)
            {
                // The exception text is matched for this HRESULT, which becomes a
                // PermissionException; any other exception is rethrown.
                if (e.ToString().Contains("HRESULT: 0x80080005"))
                {
                    throw new PermissionException(e.ToString());
                }
                throw e;
            }
            
        }

        private void ExecuteCommand_(Action<IIMCommandCenter> func)
        {
            IIMWorkspaceManager2 manager=null;
            IIMCommandCenter commandCenter=null;
            try
            {
                manager = IMFactory.CreateWorkspaceManager();
                manager.CommandCenterCreate(out commandCenter);
                // Without a command center the callback is skipped silently, so callers return
                // their initial result.
                if (commandCenter != null)
                {
                    func(commandCenter);
                }                
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {                
                // Runs even when the callback throws, releasing the command center before the
                // manager that created it.
                if (commandCenter != null)
                {
                    Releaser.Release(commandCenter);
                }            
                if (manager != null)
                {
                    Releaser.Release(manager);
                }
                
            }   
        }
    }
}
