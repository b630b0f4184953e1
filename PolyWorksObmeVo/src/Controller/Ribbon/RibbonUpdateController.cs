/*
 * Gives the update ribbon buttons their localized labels and runs the four update commands. Each
 * command wraps UpdateProcess with its update type and passes it to HandleUpdateError. That method
 * first refuses to run while the spreadsheet is in edit mode, then runs the work through ExcelTask
 * and turns failures into messages or log entries. One UpdateProcessController is kept across
 * clicks, so a click during a running update reaches the same instance.
 */
using System;
using System.Threading.Tasks;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using IMOpenAPI;
using PWInspectorCOM;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Controller.Ribbon
{
    public class RibbonUpdateController
    {
        /// <summary>
        /// Kept between clicks and replaced only when its update is no longer in progress.
        /// </summary>
        private UpdateProcessController UpdateProcessController { get; set; }
        private IExcelTask ExcelTask { get; set; }
        private IPolyMessageBox MessageBox { get; set; }
        private IControllersFactory UpdateFactory { get; set; }

        /// <summary>
        /// This constructor creates its own ExcelTask; the other constructor accepts one, so a
        /// substitute can be supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RibbonUpdateController(IControllersFactory factory, IPolyMessageBox messageBox)
        {
            ExcelTask = new ExcelTask();
            UpdateFactory = factory;
            MessageBox = messageBox;
        }

        public RibbonUpdateController(IControllersFactory factory, IExcelTask excelTask, IPolyMessageBox polyMessageBox)
        {
            ExcelTask = excelTask;
            UpdateFactory = factory;
            MessageBox = polyMessageBox;
        }

        public String GetUpdateWorkbookLabel()
        {
            return language.RL0004;
        }

        public String GetUpdateSheetLabel()
        {
            return language.RL0005;
        }

        public String GetUpdateCellsLabel()
        {
            return language.RL0006;
        }

        public String GetUpdateSnapshotLabel()
        {
            return language.RL0007;
        }

        public String GetUpdateLabel()
        {
            return language.RL0003;
        }

        public String GetErrorMsgWhenRestException()
        {
            return language.RL0126;
        }

        public String GetWarningWindowCaption()
        {
            return language.RL0037;
        }

        public String GetErrorMsgWhenPermissionException()
        {
            return language.RL0090;
        }

        public String GetMessageCaptionWhenPermissionException()
        {
            return language.RL0153;
        }

        public string GetExcelInEditModeMessage()
        {
            return language.RL0191;
        }

        public async Task UpdateCurrentSheetAsync(Func<bool> excelInEditMode)
        {
            // All four commands follow this pattern; only the update type and the log text differ.
            Func<Task> action = async delegate ()
            {
                await UpdateProcess(UpdateType.Sheet);
            };

            await HandleUpdateError(action, excelInEditMode, "Error OnUpdateSheetButton event in Ribbon");
        }

        public async Task UpdateSelectedCellsAsync(Func<bool> excelInEditMode)
        {
            Func<Task> action = async delegate ()
            {
                await UpdateProcess(UpdateType.SelectedCells);
            };

            await HandleUpdateError(action, excelInEditMode, "Error OnUpdateCellsButton event in Ribbon");
        }

        public async Task UpdateSelectedSnapshotsAsync(Func<bool> excelInEditMode)
        {
            Func<Task> action = async delegate ()
            {
                await UpdateProcess(UpdateType.SelectedSnapshots);
            };

            await HandleUpdateError(action, excelInEditMode, "Error OnUpdateSnapshotButton event in Ribbon");
        }

        public async Task UpdateWorkbookAsync(Func<bool> excelInEditMode)
        {
            Func<Task> action = async delegate ()
            {
                await UpdateProcess(UpdateType.Workbook);
            };

            await HandleUpdateError(action, excelInEditMode, "Error OnUpdateWorkbookButton event in Ribbon");
        }

        private async Task HandleUpdateError(Func<Task> updateFunc, Func<bool> excelInEditMode, string msgError)
        {
            try
            {
                // The edit-mode check runs before any work starts; when it returns true, only a
                // warning is shown.
                if (excelInEditMode.Invoke())
                {
                    MessageBox.Show(GetExcelInEditModeMessage(), GetWarningWindowCaption());
                    return;
                }

                // The update is awaited inside the try, so exceptions from the run, including
                // those rethrown by UpdateProcessController.Start, are caught below.
                await ExcelTask.Run(updateFunc);
            }
            catch (RestException restErr)
            {
                String restMsg;
                // Rest errors for which GetRestAPIMsg returns true show the generic rest message;
                // other rest errors are only logged. Permission errors show their own message, and
                // any other exception is logged with the command's text.
                if (RestApiMessage.GetRestAPIMsg(restErr, out restMsg))
                    MessageBox.Show(GetErrorMsgWhenRestException(), GetWarningWindowCaption());
                else
                    Log.LogEntry(restErr);
            }
            catch (PermissionException)
            {
                MessageBox.Show(GetErrorMsgWhenPermissionException(), GetMessageCaptionWhenPermissionException());
            }
            catch (Exception err)
            {
                Log.LogEntry(msgError, err);
            }
        }

        private async Task UpdateProcess(UpdateType t)
        {
            // The first click creates a controller and starts it. A second click while that update
            // runs reuses the controller, so Start only activates the open form. A click after the
            // update has finished gets a new controller.
            if (UpdateProcessController == null)
            {
                UpdateProcessController = CreateUpdateProcessController();
                await UpdateProcessController.Start(t);
            }
            else
            {
                if (!UpdateProcessController.IsInProgress)
                    UpdateProcessController = CreateUpdateProcessController();

                await UpdateProcessController.Start(t);
            }
        }

        private UpdateProcessController CreateUpdateProcessController()
        {
            return UpdateFactory.CreateUpdateProcess();
        }
    }
}
