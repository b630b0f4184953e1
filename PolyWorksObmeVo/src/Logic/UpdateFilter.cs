/*
 * Decides whether a context belongs to an update, either by matching any project in a list of
 * sources or by matching one active context.
 */
using ExcelDna.Integration;
using Newtonsoft.Json;
using PWInspector.Common.Models;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic
{
    public class UpdateFilter
    {
        public List<Context> Sources { get; private set; }
        private Context ActiveContext { get; set; }

        public UpdateFilter(List<Context> projects)
        {
            this.Sources = projects ?? new List<Context>();
        }

        /// <summary>
        /// This constructor leaves Sources null, so Contains checks only the active context.
        /// </summary>
        public UpdateFilter(Context activeContex)
        {
            this.ActiveContext = activeContex;
        }

        public bool Contains(Context context)
        {
            var found = false;
            // A source match is by workspace and project only; the piece is ignored.
            if (Sources != null && Sources.Count > 0)
            {
                var wsp = context.WorkspaceIdOrName;
                var proj = context.ProjectIdOrName;
                foreach (var dsCtx in Sources)
                {
                    if (dsCtx.IsProjectContext(wsp, proj))
                    {
                        return true;
                    }
                }
            }

            if (ActiveContext != null)
            {
                // Without a piece, the active context must match at project level; with a piece,
                // the piece must match too.
                if (string.IsNullOrEmpty(context.PieceIdOrName))
                {
                    found = ActiveContext.IsProjectContext(context.WorkspaceIdOrName, context.ProjectIdOrName);
                }
                else
                {
                    found = ActiveContext.IsPieceContext(context.WorkspaceIdOrName, context.ProjectIdOrName, context.PieceIdOrName);
                }
            }

            return found;
        }
    }
}
