namespace PolyWorksObmeVo.UI.TaskPane
{
    /// <summary>
    /// Short messages shown beside the task pane, such as the edit-mode error.
    /// </summary>
    public interface IPolyToolTip
    {
        /// <summary>
        /// delay is the display time in milliseconds.
        /// </summary>
        void Show(string msg, int delay = 3000);
    }
}
