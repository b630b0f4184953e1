/*
 * Refreshes one PWSnap asynchronously; the returned Task must be awaited.
 */
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core
{
    public interface ISnapshotUpdater
    {
        Task Update(PWSnap update);
    }
}
