/*
 * Declares a NotFoundException subtype whose constructor only forwards the message, leaving
 * ControlNameOrId null until a caller sets it.
 */
using LanroVel.Inspector;

namespace PolyWorksObmeVo.Polyworks
{
    internal class ControlNotFound : NotFoundException
    {
        public string ControlNameOrId { get; set; }
        public ControlNotFound(string msg) : base(msg)
        {
        }
    }
}
