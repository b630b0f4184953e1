/*
 * Adapts an inspector project's command center to ICustomProject, so CustomIMInspect can run
 * scripts without knowing the module kind. The first constructor asks the workspace manager for
 * the module and takes the command center of its current project. If no inspector module is found,
 * the field stays null. Every member except ReturnValueIsSuccess then falls back to -1, an empty
 * string, or doing nothing.
 */
using IMInspectLib;

namespace PWInspectorCOM
{
    public class CustomInspectProject : ICustomProject
    {
        /// <summary>
        /// Null when the module lookup failed; set only by a constructor.
        /// </summary>
        private IIMCommandCenter m_imCommandCenter;

        public CustomInspectProject(IAllManagers localWorkspaceManager, string workspace, string project)
        {
            IMInspect module = localWorkspaceManager.Inspect_ModuleGet(workspace, project) as IMInspect;
            if (module != null)
            {
                IIMInspectProject inspectproject;
                module.ProjectGetCurrent(out inspectproject);
                inspectproject.CommandCenterCreate(out m_imCommandCenter);
            }
        }

        /// <summary>
        /// Wraps an existing command center directly, with no module lookup.
        /// </summary>
        public CustomInspectProject(IIMCommandCenter commandCenter)
        {
            m_imCommandCenter = commandCenter;
        }

        public int ScriptExecuteFromBuffer(string instruction, string parameters)
        {
            if (m_imCommandCenter != null)
            {
                return m_imCommandCenter.ScriptExecuteFromBuffer(instruction, parameters);
            }
            return -1;
        }

        public string ReturnValueGetAsString(int command)
        {
            if (m_imCommandCenter != null)
            {
                return m_imCommandCenter.ReturnValueGetAsString(command);
            }
            return "";
        }

        public void ScriptVariableGetValueAsString(string var, int value, out string port)
        {
            port = "";
            if (m_imCommandCenter != null)
            {
                m_imCommandCenter.ScriptVariableGetValueAsString(var, value, out port);
            }
        }

        /// <summary>
        /// Interactive mode is toggled by sending a plain command. CustomIMInspect calls
        /// DeactivateInteractiveMode before a script and this method after it.
        /// </summary>
        public void RestoreInteractiveMode()
        {
            if (m_imCommandCenter != null)
            {
                m_imCommandCenter.CommandExecute("WaitOnInteractiveModeOn");
            }
        }

        public void DeactivateInteractiveMode()
        {
            if (m_imCommandCenter != null)
            {
                m_imCommandCenter.CommandExecute("WaitOnInteractiveModeOff");
            }
        }

        public bool ReturnValueIsSuccess(int retCode_)
        {
            return m_imCommandCenter.ReturnValueIsSuccess(retCode_) == 1/*E_PW_IS_SUCCESS_YES*/;
        }
    }
}
