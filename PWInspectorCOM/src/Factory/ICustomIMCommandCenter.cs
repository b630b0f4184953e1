namespace PWInspectorCOM.Factory
{
    /// <summary>
    /// A command center on the current project of a running (or newly started) inspector module.
    /// </summary>
    public interface ICustomIMCommandCenter
    {
        int ScriptExecuteFromBuffer(string command, string parameter);
        bool InitInspector();
        bool StartNewInstance();
    }

    public interface IFactoryICustomIMCommandCenter
    {
        ICustomIMCommandCenter Create();
        ICustomIMCommandCenter Create(string workspace, string project, string piece);
    }
}
