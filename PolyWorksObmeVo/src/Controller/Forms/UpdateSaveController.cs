/*
 * Shows a loading form, saves the projects under a token that the form's cancel button can
 * trigger, and reports afterwards whether cancellation was requested.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic;
using PolyWorksObmeVo.Logic.UI.Forms;
using PolyWorksObmeVo.Resources;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Util;
using PolyWorksObmeVo.Controller.Factory;

namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Saves the given projects behind a cancellable loading form and reports whether the user
    /// cancelled; a save that fails throws.
    /// </summary>
    public class UpdateSaveController : IUpdateSaveController
    {
        private IViewFactory ViewFactory { get; set; }

        private IUpdateProcessLogic Logic { get; set; }

        /// <summary>
        /// Recreated by each Start call and cleared when it ends; Form_OnCancel reads it.
        /// </summary>
        private CancellationTokenSource CurrentToken { get; set; }

        public UpdateSaveController(IUpdateProcessLogic l, IViewFactory factory)
        {
            this.Logic = l;
            ViewFactory = factory;
        }

        /// <summary>
        /// WasCanceled reflects whether cancel was requested, even if SaveProjects finished anyway;
        /// an exception from SaveProjects propagates and no response is returned.
        /// </summary>
        public async Task<UpdateSaveResponse> Start(List<UpdateData> toSave)
        {
            ILoadingForm loadingForm = null;
            var response = new UpdateSaveResponse() { WasCanceled = false};
            try
            {
                CurrentToken = new CancellationTokenSource();
                loadingForm = ViewFactory.CreateLoadingForm();
                loadingForm.Model = CreateLoadingModel();
                loadingForm.OnCancel += Form_OnCancel;
                loadingForm.ShowForm();
                await Logic.SaveProjects(toSave, true, CurrentToken.Token);
                loadingForm.CloseForm();
                
            } 
            catch (Exception e)
            {
                // Errors are logged and rethrown, so a failed save does not pass for a done one.
                loadingForm.CloseForm();
                Log.LogEntry(e);
                throw;
            }
            finally
            {
                if (loadingForm != null)
                {
                    // Unsubscribing stops this controller from handling cancel clicks on the
                    // discarded form.
                    loadingForm.OnCancel -= Form_OnCancel;
                    loadingForm = null;
                }
                // Read before the source is cleared.
                response.WasCanceled = CurrentToken.IsCancellationRequested;
                CurrentToken = null;
            }

            return response;
        }

        private void Form_OnCancel(object sender, EventArgs e)
        {
            // CurrentToken is null outside Start, so a cancel click that arrives after Start has
            // finished does nothing.
            if (CurrentToken != null)
            {
                CurrentToken.Cancel();
            }
            
        }
        
        private LoadingFormModel CreateLoadingModel()
        {
            return new LoadingFormModel()
            {
                Title = language.RL0125
            };
        }
    }

    /// <summary>
    /// Returned by Start; WasCanceled starts as false.
    /// </summary>
    public class UpdateSaveResponse
    {
        public bool WasCanceled { get; set; }

        public UpdateSaveResponse()
        {
            WasCanceled = false;
        }
    }
    
}
