/*
 * Runs the checks needed before an update behind a cancellable loading form. It calls the
 * launch-instances controller, finds the data to update, validates the projects, and decides
 * whether to warn about automatic saving. Each step runs only if cancellation has not been
 * requested, and the results collect in a VerifyProjectResponse. The finally block disposes the
 * token source, restores the cursor and closes the form, including on the early return when
 * launching reports false.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Resources;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using System.Diagnostics.CodeAnalysis;
using PolyWorksObmeVo.Controller.Factory;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class VerifyProjectController : IVerifyProjectController
    {
        private IUpdateProcessLogic Logic { get; set; }

        private ILoadingForm Form { get; set; }

        private ILaunchInstancesController LaunchInstancesController { get; set; }

        private IViewFactory ViewFactory { get; set; }

        private CancellationTokenSource CurrentCancellationToken { get; set; }

        [ExcludeFromCodeCoverage]
        public VerifyProjectController(IReportWorkbook workbook, ILaunchInstancesController launchController, IViewFactory factory)
        {
            ViewFactory = factory;
            this.Logic = new UpdateProcessLogic(workbook);
            this.LaunchInstancesController = launchController;
        }

        public VerifyProjectController(IUpdateProcessLogic logic, ILaunchInstancesController launchController, IViewFactory factory)
        {
            ViewFactory = factory;
            this.Logic = logic;
            this.LaunchInstancesController = launchController;
        }

        /// <summary>
        /// Cancelling only stops steps that have not started; steps that take no token, such as
        /// ValidateProjectsWereFound, run to completion once begun.
        /// </summary>
        public async Task<VerifyProjectResponse> VerifyProjects(UpdateType t)
        {
            var vpr = new VerifyProjectResponse();
            try
            {
                CurrentCancellationToken = new CancellationTokenSource();
                var token = CurrentCancellationToken.Token;
                Form = ViewFactory.CreateLoadingForm();
                Form.OnCancel += Form_OnCancel;
                Form.ShowForm();
                Form.BackUpCursor();
                Form.SetLoadingCursor();
                if (!token.IsCancellationRequested)
                {
                    vpr.LaunchedInstances = await LaunchInstancesController.LaunchInstances(t, token);
                    // The response goes back with LaunchedInstances false and WasCanceled at its
                    // default false; the finally block still closes the form.
                    if (!vpr.LaunchedInstances)
                    {
                        return vpr;
                    }
                }
                if (!token.IsCancellationRequested)
                {
                    vpr.DataToUpdate = await Logic.FindDataToUpdate(t, CurrentCancellationToken.Token);
                    vpr.OutOfRangeInList = Logic.OutOfRangeInList;
                }
                if (!token.IsCancellationRequested)
                {
                    vpr.ProjectsToUpdate = await Logic.ValidateProjectsWereFound(t);
                }
                if (!token.IsCancellationRequested)
                {
                    vpr.IsCurrentPieceUpdate = Logic.IsCurrentPieceUpdate(vpr.DataToUpdate);
                    // Starts as the inverse of IsCurrentPieceUpdate; the save check below may
                    // refine it.
                    vpr.ShouldWarnAutomaticSave = !vpr.IsCurrentPieceUpdate;
                }
                if (!token.IsCancellationRequested)
                {
                    // only if there is data to update make the save verification
                    if (vpr.DataToUpdate.Count > 0)
                    {
                        // Runs only when there is data and it is not a current-piece update.
                        // Statuses [saved, unsaved] give a warning, while all saved give none;
                        // with no data the earlier value stays.
                        if (!vpr.IsCurrentPieceUpdate)
                        {
                            vpr.SaveStatus = await Logic.GetSaveStatus(vpr.DataToUpdate, token);
                            vpr.ShouldWarnAutomaticSave = vpr.SaveStatus.Exists(e => e.IsSaved == false);
                        }
                    }    
                }
                vpr.WasCanceled = token.IsCancellationRequested;
            }
            finally
            {
                CurrentCancellationToken.Dispose();
                CurrentCancellationToken = null;
                Form.RestoreCursor();
                Form.CloseForm();
                Form = null;
            }
            return vpr;
        }

        public async Task<ProjectsToUpdate> ValidateProjectsWereFound(UpdateType t)
        {
            return await Logic.ValidateProjectsWereFound(t);
        }

        /// <summary>
        /// The IsCancellationRequested check means repeated cancel clicks cancel only once.
        /// </summary>
        private void Form_OnCancel(object sender, EventArgs e)
        {
            if (CurrentCancellationToken != null && !CurrentCancellationToken.IsCancellationRequested)
            {
                CurrentCancellationToken.Cancel();
            }
        }
    }
    
    /// <summary>
    /// Default title and cancel text; UpdateSaveController replaces the title.
    /// </summary>
    public class LoadingFormModel
    {
        public string Title { get; set; }
        public string CancelBtnText { get; set; }

        public LoadingFormModel()
        {
            Title = language.RL0118;
            CancelBtnText = language.RL0011;
        }
    }

    /// <summary>
    /// ShouldWarnAutomaticSave starts as null and WasCanceled as false; SaveStatus stays null
    /// unless the save check runs.
    /// </summary>
    public class VerifyProjectResponse
    {
        public List<UpdateData> DataToUpdate { get; set; }
        public bool? ShouldWarnAutomaticSave { get; set; }
        public bool? WasCanceled { get; set; }
        public bool IsCurrentPieceUpdate { get; set; }
        public bool LaunchedInstances { get; set; }
        public ProjectsToUpdate ProjectsToUpdate { get; set; }
        public List<SaveVerificationStatus> SaveStatus { get; set; }
        public bool OutOfRangeInList { get; set; }

        public VerifyProjectResponse()
        {
            IsCurrentPieceUpdate = false;
            DataToUpdate = new List<UpdateData>();
            ShouldWarnAutomaticSave = null;
            WasCanceled = false;
            LaunchedInstances = false;
            ProjectsToUpdate = new ProjectsToUpdate();
            OutOfRangeInList = false;
        }
    }
}
