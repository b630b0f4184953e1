using PolyWorksObmeVo.Logic.Core;
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Undo
{
    /// <summary>
    /// Undo stack for insertions; only insert operations are recorded.
    /// </summary>
    public interface IRLUndoLogic
	{
        event EventHandler<UndoErrorType> OnObjectNotFound;

        void AddInsertOperation(RLStackInfo insertInfo);
		void ClearStack();
		int GetStackSize();

		/// <summary>
		/// The returned stack is checked to confirm its objects still exist.
		/// </summary>
		Stack<RLStackInfo> GetStackToValidate();

		/// <summary>
		/// Delete all references of undo operation related to a given sheet
		/// </summary>		
		void OnDeleteSheet(Microsoft.Office.Interop.Excel.Worksheet sheet);
		void UndoLastInsert();
	}
}
