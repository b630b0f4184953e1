namespace PWInspectorCOM
{
    /// <summary>
    /// The control property that CVChangeCtrlProperty changes (the console menu's 0, 1, 2).
    /// </summary>
    public enum CVProperty
    {
        CharNo = 0,
        CharName = 1,
        Note = 2
    }
}
