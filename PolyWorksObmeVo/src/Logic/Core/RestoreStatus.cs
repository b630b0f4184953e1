/*
 * Carries Restore's outcome: whether the workbook reconnected and whether the saved piece was
 * reopened.
 */
namespace PolyWorksObmeVo.Logic.Core
{
    public class RestoreStatus
    {
        public bool WasReconnected { get; set; }
        public bool PieceWasChanged { get; set; }

        public RestoreStatus()
        {
            WasReconnected = false;
            PieceWasChanged = false;
        }
    }
}
