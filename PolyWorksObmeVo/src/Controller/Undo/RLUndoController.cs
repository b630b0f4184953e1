using PolyWorksObmeVo.Controller.Forms;
using PolyWorksObmeVo.Logic.Undo;
using PolyWorksObmeVo.Resources.Language;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Controller.Undo
{
    /// <summary>
    /// Shows a message when an undo cannot be carried out because its snapshot is gone.
    /// </summary>
    public class RLUndoController
    {
        IPolyMessageBox PolyworksMessage;
        Logic.Core.IReportWorkbook Book;

        #region Constructors

        /// <summary>
        /// Contructor for the UndoController
        /// </summary>
        /// <param name="workbook">The book related to this controller</param>
        [ExcludeFromCodeCoverage]
        public RLUndoController(Logic.Core.IReportWorkbook workbook, Ribbon.IPolyworksRibbon ribbon, IPolyMessageBox box)
        {
            Book = workbook;
            PolyworksMessage = box;
            // The controller creates the workbook's undo manager itself and subscribes to its
            // not-found event; other error types raise no message.
            Book.RLUndoManager = new RLUndoManager(Book, ribbon);
            Book.RLUndoManager.OnUndoObjectNotFound += RLUndoLogic_OnUndoObjectNotFound;
        }

        /// <summary>
        /// For unit tests purposes
        /// </summary>
        /// <param name="bookMock"></param>
        /// <param name="msgBox"></param>
        /// <param name="rLUndoManagerMock"></param>
        public RLUndoController(Logic.Core.IReportWorkbook bookMock, IPolyMessageBox msgBox, IRLUndoManager rLUndoManagerMock)
        {
            PolyworksMessage = msgBox;
            Book = bookMock;


            // The manager passed in is only subscribed to, not stored on the workbook.
            rLUndoManagerMock.OnUndoObjectNotFound += RLUndoLogic_OnUndoObjectNotFound;
        }


        #endregion

        #region Event controllers

        void RLUndoLogic_OnUndoObjectNotFound(object sender, UndoErrorType error)
        {
            if (error == UndoErrorType.SnapshotNotFound)
                PolyworksMessage.Show(language.RL0148, "Message");
        }

        #endregion
    }
}
