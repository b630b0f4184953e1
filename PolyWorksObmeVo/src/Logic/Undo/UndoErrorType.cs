/*
 * Reasons an undo can fail; SnapshotNotFound is the only value.
 */
namespace PolyWorksObmeVo.Logic.Undo
{
    public enum UndoErrorType
    {
        SnapshotNotFound,
    }
}
