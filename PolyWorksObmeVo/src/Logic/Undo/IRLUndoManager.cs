/*
 * Undoes the most recent insert; GetStackSize returns the undo stack size, and
 * OnUndoObjectNotFound reports an UndoErrorType when the object is missing.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core;
using System;

namespace PolyWorksObmeVo.Logic.Undo
{
    public interface IRLUndoManager
	{

        event EventHandler<UndoErrorType> OnUndoObjectNotFound;

        /// <summary>
        /// Returns stack size
        /// </summary>
        int GetStackSize();
		void UndoLastInsert();

	}
}
