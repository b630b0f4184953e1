/*
 * Builds the controller objects that ribbon commands use, wiring each one to its forms, dialogs
 * and helper objects. Most methods create new form and ViewFactory objects on each call. Methods
 * that need a workbook read ObmeVoApp.App.ActiveWorkbook when they run, so the bound workbook is
 * whichever one is active at that moment. The factory passes itself into UpdateProcessController
 * and MigrationManagerController, so those controllers can request further controllers through the
 * same wiring.
 */
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller;
using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Controller.Forms.Migration;
using PolyWorksObmeVo.UI.Forms;
using PolyWorksObmeVo.UI.Forms.Migration;
using PolyWorksObmeVo.UI.Forms.Premigration;

using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Ribbon.Polyworks
{
    public class ControllersFactory : IControllersFactory
    {
        public UpdateProcessController CreateUpdateProcess()
        {
            // This single ViewFactory goes to both VerifyProjectController and
            // UpdateSaveController, so the verify and save steps share it.
            ViewFactory form = new ViewFactory();
            // Built directly with a new LaunchInstancesDialog rather than through
            // CreateLaunchInstances, which takes its dialog from a ViewFactory instead.
            var laucnchInstanceCtrl = new LaunchInstancesController(
              PolyWorksObmeVo.Logic.Core.ObmeVoApp.App.ActiveWorkbook,
              new LaunchInstancesDialog());
            // The same logic instance goes to UpdateProcessController and UpdateSaveController, so
            // any state it holds is seen by both.
            var logic = new PolyWorksObmeVo.Logic.UI.Forms.UpdateProcessLogic(PolyWorksObmeVo.Logic.Core.ObmeVoApp.App.ActiveWorkbook);

            VerifyProjectController verifyCtrl = new VerifyProjectController(
                                                 PolyWorksObmeVo.Logic.Core.ObmeVoApp.App.ActiveWorkbook,
                                                 laucnchInstanceCtrl,
                                                 form);


            // Passing this lets the update process obtain further controllers from this factory.
            return new UpdateProcessController(
                    logic,
                    this,
                    verifyCtrl,
                    new PolyMessageBox(),
                    new PolyDialogManager(),
                    new UpdateSaveController(logic, form)
                );

        }

        /// <summary>
        /// Takes the workbook and update type from the caller rather than reading the active
        /// workbook, so a specific report workbook can be targeted.
        /// </summary>
        public IUpdateFormController CreateUpdateFormController(PolyWorksObmeVo.Logic.Core.IReportWorkbook w, PolyWorksObmeVo.Logic.UpdateType p)
        {
            return new UpdateFormController(new UpdateForm(), w, p);
        }

        public MultiPieceReportSheetsController CreateMultiPieceReportSheet()
        {
            return new MultiPieceReportSheetsController(new ViewFactory());
        }


        public MultiPieceReportController CreateMultiPieceReport()
        {
            return new MultiPieceReportController(new ViewFactory());
        }

        public MultiPieceReportWorkbookController CreateMultiPieceReportWorkbook()
        {
            return new MultiPieceReportWorkbookController(new ViewFactory());
        }

        public IMigrationLegacyController CreateMigrationLegacyController()
        {
            // Goes through the parameterless CreateLaunchInstances, so the launch controller is
            // bound to the workbook active at this call.
            var launchInstance =  CreateLaunchInstances();
            return new MigrationLegacyController(
                    new MigrationLegacyForm(),
                    new MigrationDialog(),
                     launchInstance
                    ) ;
        }

        public IMigrationController CreateMigrationController()
        {
            ViewFactory view = new ViewFactory();
            var launchInstances = CreateLaunchInstances();
            return new MigrationController(
                    PolyWorksObmeVo.Logic.Core.ObmeVoApp.App.ActiveWorkbook,
                    new MigrationIdsForm(),
                    new MigrationIdsDialog(),
                    new MigrationErrorHandler( new MigrationDialog()),
                    launchInstances,
                    new SnapPreviewForm(),
                    view.CreateClipBoard()
                    );
        }

        public IMigrationManagerController CreateMigrationManagerController()
        {
            return new MigrationManagerController(this);
        }

        /// <summary>
        /// Overload for an explicit workbook. The parameterless overload below forwards the active
        /// workbook here, so both paths build the dialog the same way.
        /// </summary>
        public ILaunchInstancesController CreateLaunchInstances(PolyWorksObmeVo.Logic.Core.IReportWorkbook wb)
        {
            ViewFactory view = new ViewFactory();
            return new LaunchInstancesController(wb,
                         view.CreateLaunchInstancesDialog()
                         );

        }

        public ILaunchInstancesController CreateLaunchInstances()
        {
            return CreateLaunchInstances(PolyWorksObmeVo.Logic.Core.ObmeVoApp.App.ActiveWorkbook);
        }



        public IConfirmController CreateConfirmController()
        {
            return new ConfirmController(new ViewFactory().CreateConfirmDialogManager());
        }
    }
}
