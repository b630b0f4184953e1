namespace PWInspectorCOM
{
    /// <summary>
    /// A command center on the current project of an inspector or viewer module.
    /// </summary>
    public interface ICustomProject
    {
        int ScriptExecuteFromBuffer(string instruction, string parameters);
        string ReturnValueGetAsString(int command);
        void ScriptVariableGetValueAsString(string var, int value, out string port);
        void RestoreInteractiveMode();
        void DeactivateInteractiveMode();
        bool ReturnValueIsSuccess(int retCode_);
    }
}
