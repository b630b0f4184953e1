/*
 * Pairs a pending UDF's value with a notification count that starts at zero.
 */
namespace PolyWorksObmeVo.Logic.Core
{
    public class PendingUDF
    {
        public int NotificationsReceived { get; set; }
        public object Value { get; set; }

        public PendingUDF()
        {
            NotificationsReceived = 0;
        }
    }
}
