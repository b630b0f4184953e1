/*
 * Searches every workspace and its active projects, in the order the data source returns them, for
 * the first project reporting an active piece. It returns that piece with its workspace and
 * project, or null when none is found.
 */
using PolyWorksObmeVo.Polyworks;
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.UI.Util
{
    public static class ActivePieceUtil
    {

        public static async Task<ActivePiece> GetActivePiece(IPolyworksDataSource ds)
        {

            ActivePiece activePiece = null;
            try
            {
                var Workspaces = await ds.GetWorkspaces();

                foreach (var item in Workspaces)
                {
                    var ActiveProjects = await ds.GetActiveProjects(item.Id);

                    foreach (var item1 in ActiveProjects)
                    {
                        // A failure for one project is swallowed so the search moves on to the
                        // next project.
                        try
                        {
                            var ActivePiece = await ds.GetActivePiece(item.Id, item1.Id);

                            if (ActivePiece != null)
                            {
                                activePiece = new ActivePiece(item.Id, item.Name, item1.Id, item1.Name, ActivePiece.Id, ActivePiece.BaseName);
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            // do nothing
                        }
                    }

                    // A piece with an empty Id does not stop the outer loop, so a later
                    // workspace's match can replace it.
                    if (activePiece != null && !string.IsNullOrEmpty(activePiece.Id))
                    {
                        break;
                    }
                }

                return activePiece;
            }
            catch (Exception)
            {
                return activePiece;
            }
        }
    }
}
