/*
 * Outcome codes in which OK is 1 and ERROR is -1, so a zero value matches neither.
 */
namespace PolyWorksObmeVo.Server
{
    enum Status
    {
        OK = 1,
        ERROR = -1
    }
}
