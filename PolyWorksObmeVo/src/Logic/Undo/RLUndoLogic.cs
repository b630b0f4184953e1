/*
 * Keeps a bounded last-in-first-out history of inserts made into Excel sheets and undoes them one
 * at a time. Callers push one RLStackInfo per insert through AddInsertOperation. UndoLastInsert
 * takes the newest entry and either deletes the picture it names or writes the recorded old
 * contents back into its cells, then drops the entry. OnDeleteSheet purges entries for a deleted
 * sheet, and ClearStack empties the history. A missing picture is reported through
 * OnObjectNotFound, not thrown.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace PolyWorksObmeVo.Logic.Undo
{
    /// <summary>
    /// Holds information about a specific insert done into the spreadsheet. We use this information to undo the insert.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RLStackInfo
    {
        /// <summary>
        /// The worksheet the object exists in.
        /// </summary>
        public object Sheet { get; set; }

        /// <summary>
        /// The previous contents of the cells where the udf was saved.
        /// </summary>
        public List<InsertData> OldData {get; set;}

        public InsertType InsertType { get; set; }

        public bool IsSnapshot { get; set; }

        public PWSnap Snap { get; set; }
    }

    /// <summary>
    /// One cell's contents before an insert; as filled by RLUndoManager, exactly one of Formula and
    /// Value is non-null, and Cell is a relative A1 address such as "B2".
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InsertData
    {
        public string Formula { get; set; }
        public string Value { get; set; }
        public string Cell { get; set; }
    }
    public class RLUndoLogic : IRLUndoLogic
    {
        public event EventHandler<UndoErrorType> OnObjectNotFound;

        Stack<RLStackInfo> RLStack;
        /// <summary>
        /// Set to 50 in the constructor; AddInsertOperation keeps the history at no more than this
        /// many entries.
        /// </summary>
        readonly int StackLimit;

        public RLUndoLogic()
        {
            RLStack = new Stack<RLStackInfo>();
            StackLimit = 50;
        }

        public Stack<RLStackInfo> GetStackToValidate()
        {
            return RLStack;
        }
        /// <summary>
        /// At the limit the oldest entry is dropped. Copying a stack into a new Stack reverses it,
        /// so tempStack has the oldest entry on top, Pop removes it, and copying back restores
        /// newest-on-top order. With 50 entries, 49 remain and the new one makes 50 again.
        /// </summary>
        public void AddInsertOperation(RLStackInfo insertInfo)
        {
            if (GetStackSize() == StackLimit)
            {
                var tempStack = new Stack<RLStackInfo>(RLStack);
                tempStack.Pop();
                RLStack = new Stack<RLStackInfo>(tempStack);
                tempStack = null;

                RLStack.Push(insertInfo);
                return;
            }

            RLStack.Push(insertInfo);
        }

        /// <summary>
        /// Pops every entry, newest first, keeping those whose Sheet is not the same object
        /// reference as the deleted sheet. The keepers end up reversed in stackForDelete, and the
        /// final copy reverses them back into the original order.
        /// </summary>
        public void OnDeleteSheet(Worksheet sheet)
        {
            int numberOfObjectInStack = RLStack.Count;
            var stackForDelete = new Stack<RLStackInfo>();

            for (var i = 0; i < numberOfObjectInStack; i++)
            {
                var insertionInfo = RLStack.Peek();

                if (insertionInfo.Sheet != sheet)
                {
                    stackForDelete.Push(insertionInfo);
                }

                RLStack.Pop();
            }

            RLStack = new Stack<RLStackInfo>(stackForDelete);
        }

        public void ClearStack()
        {
            RLStack.Clear();
        }

        public void UndoLastInsert()
        {
            // Peek sits outside the try, so the stack must not be empty; callers can check
            // GetStackSize first.
            RLStackInfo insertInfo = RLStack.Peek();

            try
            {
                Worksheet ws = (Worksheet)insertInfo.Sheet;
                ws.Activate();

                if (insertInfo.IsSnapshot)
                {
                    // The snapshot's picture is found by comparing each picture's name with
                    // Snap.Id; only the first match is deleted.
                    Pictures pictures = ws.Pictures(Missing.Value) as Pictures;

                    string shapeName = insertInfo.Snap.Id;

                    bool found = false;

                    foreach (Picture picture in pictures)
                    {
                        if (picture.Name == shapeName)
                        {
                            found = true;
                            picture.Delete();
                            break;
                        }
                    }

                    if (!found)
                    {
                        NotifyObjectNotFound(UndoErrorType.SnapshotNotFound);
                    }
                }
                else
                {
                    // Selects the span from the first to the last recorded cell, which also shows
                    // the user the area being restored.
                    ws.Range[insertInfo.OldData[0].Cell, insertInfo.OldData[insertInfo.OldData.Count - 1].Cell].Select();

                    foreach (InsertData old in insertInfo.OldData)
                    {
                        // A stored formula takes precedence; otherwise the old value is written
                        // back, which is "" for a cell that was empty.
                        string oldData = old.Formula ?? old.Value;

                        ws.Range[old.Cell].set_Value(Missing.Value, oldData);
                    }
                }

                RLStack.Pop();
            }
            catch (Exception e)
            {
                // The entry is dropped even when the undo fails, so one broken entry cannot block
                // undoing older ones; the exception is only logged.
                RLStack.Pop();
                Log.LogEntry(e);
            }
        }

        public int GetStackSize()
        {
            return RLStack.Count;
        }
        void NotifyObjectNotFound(UndoErrorType error)
        {
            // The sender is null; RLUndoManager re-raises the event with itself as sender.
            OnObjectNotFound?.Invoke(null, error);
        }
    }
}
