/*
 * Runs a formula update through one of two update algorithms, picked on each call by
 * UseChangePieces, which both constructors set to true. The progress events of both algorithms are
 * forwarded through the single OnProgress event, with this object as sender, so listeners need not
 * know which algorithm ran. Only the change-piece algorithm gets the workbook context, so
 * SetWorkbookContext matters only for that path.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using PWInspector.Common.Util;

using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Logic.Core
{
    public class FormulaUpdate : IFormulaUpdate
    {
        /// <summary>
        /// Raised for progress from either algorithm; the update payload is passed through
        /// unchanged.
        /// </summary>
        public event EventHandler<ProgressUpdate> OnProgress;

        internal IUpdateAlgorithm ChangePieceUpdate { get; private set; }
        internal IUpdateAlgorithm NormalUpdate { get; private set; }
        public bool UseChangePieces { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public FormulaUpdate(IPieceController controller, IIFErrorMacro errorMacro)
        {
            UseChangePieces = true;
            ChangePieceUpdate = new UpdateAlgorithmChangePiece(controller, errorMacro);
            NormalUpdate = new UpdateAlgorithm(errorMacro);
            NormalUpdate.OnProgress += NormalUpdate_OnProgress;
            ChangePieceUpdate.OnProgress += ChangePieceUpdate_OnProgress;
        }

        /// <summary>
        /// Takes ready-made algorithms instead of building them, and wires their progress events
        /// the same way.
        /// </summary>
        public FormulaUpdate(IUpdateAlgorithm changePieceAlgo, IUpdateAlgorithm normal)
        {
            UseChangePieces = true;
            ChangePieceUpdate = changePieceAlgo;
            NormalUpdate = normal;
            NormalUpdate.OnProgress += NormalUpdate_OnProgress;
            ChangePieceUpdate.OnProgress += ChangePieceUpdate_OnProgress;
        }

        public void SetWorkbookContext(WorkbookContext context)
        {
            ChangePieceUpdate.WorkbookContext = context;
        }

        private void ChangePieceUpdate_OnProgress(object sender, ProgressUpdate e)
        {
            OnProgress?.Invoke(this, e);
        }

        private void NormalUpdate_OnProgress(object sender, ProgressUpdate e)
        {
            OnProgress?.Invoke(this, e);
        }

        /// <summary>
        /// The flag is read when the call starts, so changing it during an update affects only
        /// later calls.
        /// </summary>
        public async Task UpdateAsync(List<IReportObject> formulas, CancellationToken token = default)
        {
            if (UseChangePieces)
            {
                await ChangePieceUpdate.Update(formulas, token);
            }
            else
            {
                await NormalUpdate.Update(formulas, token);
            }
        }
    }
}
