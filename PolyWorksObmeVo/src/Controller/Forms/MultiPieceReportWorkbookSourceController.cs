using System;
using System.Drawing;
using PolyWorksObmeVo.Controller.Factory;
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Controller.Forms
{
    /// <summary>
    /// Controls the source-sheet selection dialog. It edits the shared model passed in and reports
    /// back through OnCloseUpdate on confirm and OnClosed on every close.
    /// </summary>
    public class MultiPieceReportWorkbookSourceController : LogicBase
    {
        /// <summary>
        /// Location the form is placed relative to.
        /// </summary>
        private Point initialLocation;

        /// <summary>
        /// Fired when form closed.
        /// </summary>
        public event EventHandler OnClosed;
        /// <summary>
        /// Fired when Form need to update on close.
        /// </summary>
        public event EventHandler OnCloseUpdate;


        /// <summary>
        /// Form for source.
        /// </summary>
        private IMultiPieceReportWorkbookSourceForm Form { get; set; }
        /// <summary>
        /// View Factory.
        /// </summary>
        private IViewFactory ViewFactory { get; set; }
        /// <summary>
        /// Model.
        /// </summary>
        public ReportMultiPiecesWorkbookData Model { get; set; }

        /// <summary>
        /// Controoler class.
        /// </summary>
        /// <param name="viewfactory">Factory for create views.</param>
        /// <param name="model">Model.</param>
        /// <param name="location">Location of the parent form.</param>
        public MultiPieceReportWorkbookSourceController(IViewFactory viewfactory, ReportMultiPiecesWorkbookData model, Point location)
        {
            ViewFactory = viewfactory;
            Form = null;
            // The model is held by reference, so selections made in the dialog are visible to the
            // parent through Model.
            Model = model;
            initialLocation = location; 
        }

        /// <summary>
        /// Open method for the form.
        /// </summary>
        /// <param name="parentForm">Parent form.</param>
        public void Open(IExcelNativeWindow parentForm)
        {
            try
            {
                Form = ViewFactory.CreateMultiPieceReportWorkbookSourceForm(Model);
                OnOpen(parentForm);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Event on open the form.
        /// </summary>
        /// <param name="parentForm">Parent native window.</param>
        private void OnOpen(IExcelNativeWindow parentForm)
        {
            Form.OnFormClosedEvent -= Form_FormClosed;
            Form.OnFormClosedEvent += Form_FormClosed;
            Form.OnClickConfirm -= Form_OnClickConfirm;
            Form.OnClickConfirm += Form_OnClickConfirm;
            Form.OnClickCancel -= Form_OnClickCancel;
            Form.OnClickCancel += Form_OnClickCancel;
            // The dialog opens 50 pixels right of and below the parent form's location, so it does
            // not cover the parent form's corner.
            Form.Location = new Point(initialLocation.X + 50, initialLocation.Y+50);            
            Form.SetLangModel(GetLangModel());
            Form.Show(parentForm);
        }

        /// <summary>
        /// Return the lang model of the form.
        /// </summary>
        private MultiPieceWorkbookSourceLangModel GetLangModel()
        {
            return new MultiPieceWorkbookSourceLangModel()
            {
                FormTitle = Resources.Language.language.RL0067,
                BtnConfirm = Resources.Language.language.RL0016,
                BtnCancel = Resources.Language.language.RL0011,
                DescriptionNoData = Resources.Language.language.RL0112,
                DescriptionNoPieces = Resources.Language.language.RL0105,
            };
        }

        /// <summary>
        /// Event on click confirm.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private void Form_OnClickConfirm(object sender, EventArgs e)
        {
            // OnCloseUpdate must fire before Close. Closing raises OnClosed, where the parent
            // clears its SourceController, and the update handler does nothing once that reference
            // is null.
            OnCloseUpdate?.Invoke(this, e);
            Form.Close();
        }

        /// <summary>
        /// Event on click cancel.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private void Form_OnClickCancel(object sender, EventArgs e)
        {
            // Cancel closes without raising OnCloseUpdate, so the parent keeps its earlier
            // destination data. OnClosed still fires to re-enable the parent.
            Form.Close();
        }

        /// <summary>
        /// Event when form is cleosed.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event args.</param>
        private void Form_FormClosed(object sender, EventArgs e = null)
        {
            OnClosed?.Invoke(this, e);
        }
    }
}
