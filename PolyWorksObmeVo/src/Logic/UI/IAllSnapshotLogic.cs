/*
 * Inserts a new snapshot image for the given PWSnap asynchronously.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.UI
{
    public interface IAllSnapshotLogic 
    {
        Task InserNewImageASync(PWSnap tempPW);
    }
}
