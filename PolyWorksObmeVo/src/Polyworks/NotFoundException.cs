using System;

namespace PolyWorksObmeVo.Polyworks
{
    /// <summary>
    /// A workspace, project, piece, object, control or report item that the data source does not have.
    /// </summary>
    public class NotFoundException : Exception
    {
        public NotFoundException()
        {
        }

        public NotFoundException(string msg) : base(msg)
        {
        }
    }
}
