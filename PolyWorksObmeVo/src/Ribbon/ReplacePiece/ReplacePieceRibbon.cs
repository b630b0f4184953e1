/*
 * Handles the Replace Piece ribbon button. Its label and screen tip come from one
 * RibbonReplacePieceController, created when the ribbon object is constructed. Each click instead
 * builds a new form, loading form, message box, logic and ReplacePieceController, all bound to the
 * active workbook. The controller's close event is relayed through this class's
 * OnCloseReplacePiece field, so subscribers need only a reference to the ribbon object.
 */
using ExcelDna.Integration.CustomUI;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Controller.Forms.ReplacePiece;
using PolyWorksObmeVo.Controller.Ribbon.ReplacePiece;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.UI.Forms;
using PolyWorksObmeVo.UI.Forms.ReplacePiece;
using System;

namespace PolyWorksObmeVo.Ribbon.ReplacePiece
{
    public class ReplacePieceRibbon
    {
        /// <summary>
        /// Null until a handler is added; the relay below checks for that with ?.Invoke.
        /// </summary>
        public EventHandler OnCloseReplacePiece;

        RibbonReplacePieceController RibbonReplacePieceController;

        public ReplacePieceRibbon()
        {
            RibbonReplacePieceController = new RibbonReplacePieceController();
        }

        /// <summary>
        /// Each click creates a fresh controller graph, so nothing from an earlier Replace Piece
        /// session is reused.
        /// </summary>
        public async void DoAction(IRibbonControl control)
        {
            ReplacePieceForm form = new ReplacePieceForm();
            ReplacePieceLoadingForm loadingForm = new ReplacePieceLoadingForm();
            PolyMessageBox messageBox = new PolyMessageBox();
            IReplacePieceLogic logic = new ReplacePieceLogic(ObmeVoApp.App.ActiveWorkbook);
            var controller = new ReplacePieceController(form, loadingForm, messageBox, logic, ObmeVoApp.App.ActiveWorkbook);
            // Subscribing before the form is launched ensures that a close raised during
            // LaunchForm is still relayed.
            controller.OnCloseReplacePiece += ReplacePieceController_OnCloseReplacePiece;   
          
            // Awaited, so DoAction hands control back to the ribbon callback while the task is
            // pending.
            await new ExcelTask().Run(() => controller.LaunchForm());
            
        }

        private void ReplacePieceController_OnCloseReplacePiece(object sender, EventArgs e)
        {
            // Forwards the original sender, so handlers see the ReplacePieceController, not this
            // ribbon, as the source.
            this.OnCloseReplacePiece?.Invoke(sender, e);
        }

        public string GetLabel(IRibbonControl control)
        {
            return RibbonReplacePieceController.GetReplacePieceLabel();       
        }

        /// <summary>
        /// Customizes the ScreenTip for the Replace Report Piece button.
        /// </summary>
        /// <param name="contro">IRibbonControl</param>
        public string GetScreenTip(IRibbonControl contro)
        {
            return RibbonReplacePieceController.GetReplacePieceScreenTip();
        }
    }
}
