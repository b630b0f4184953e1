using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Makes sure report objects have a running instance, trying each source of a project file in
    /// turn.
    /// </summary>
    public class LaunchInstancesController : ILaunchInstancesController
    {
        private ILauncher Launcher { get; set; }

        private ILaunchInstancesDialog Dialog { get; set; }

        public LaunchInstancesController(IReportWorkbook workbook, ILaunchInstancesDialog dialog)
        {
            Launcher = new Launcher(workbook);
            Dialog = dialog;
        }

        public LaunchInstancesController(ILauncher launcher, ILaunchInstancesDialog dialog)
        {
            Launcher = launcher;
            Dialog = dialog;
        }

        public async Task<bool> LaunchInstances(UpdateType t, CancellationToken token = default(CancellationToken))
        {
            // identifies what objects are not initialized. We have different strategies based on actions selected
            List<IReportObject> unkownObjects = await GetUnkownObjects(t, token);

            // Nothing unknown means no launch is needed, which counts as success.
            if (unkownObjects.Count > 0)
            {
                List<string> pathsPkwFiles = new List<string>();
                // first search on pwk files inside the user data folder
                pathsPkwFiles = Launcher.SearchPwkUserData();
                // Only the first file found is launched; any others are ignored.
                if (pathsPkwFiles.Count > 0)
                {
                    // if pwk files are found, the first one is launched
                    await Launcher.Launch(pathsPkwFiles.First(), unkownObjects, token);
                    return true;
                }

                // Search on xml report file to find a pwk file
                pathsPkwFiles = Launcher.SearchPwkInXml();
                if (pathsPkwFiles.Count > 0)
                {
                    await Launcher.Launch(pathsPkwFiles.First(), unkownObjects, token);
                    return true;
                }

                // if pkw file was not found, we open the file dialog, if the user select a file we get the response 
                if (Dialog.ShowDialog())
                {
                    await Launcher.Launch(Dialog.SelectedFile, unkownObjects, token);
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the object scan matching the update scope; any other type scans the whole
        /// workbook. A cancelled token yields an empty list, which LaunchInstances treats as
        /// success.
        /// </summary>
        private async Task<List<IReportObject>> GetUnkownObjects(UpdateType t, CancellationToken token = default(CancellationToken))
        {
            List<IReportObject> unkownObjects = new List<IReportObject>();
            if (token.IsCancellationRequested)
            {
                return unkownObjects;
            }
            if (t == UpdateType.Sheet)
            {
                unkownObjects = await Launcher.GetUnkownObjectsFromSelectedSheet(token);
            }
            else if (t == UpdateType.SelectedCells)
            {
                unkownObjects = await Launcher.GetUnkownObjectsFromSelectedCells(token);
            }
            else if (t == UpdateType.SelectedSnapshots)
            {
                unkownObjects = await Launcher.GetUnkownObjectsFromSelectedSnaps(token);
            }
            else
            {
                unkownObjects = await Launcher.GetUnkownObjects(token);
            }
            return unkownObjects;
        }
    }
}
