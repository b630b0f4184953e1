using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Logic.Undo
{
    /// <summary>
    /// Types of available insert
    /// </summary>
    public enum InsertType
	{
		/// <summary>
		/// The values are stored numerically, so existing numbers must not be reassigned.
		/// </summary>
		NormalInsert = 0,
		MultiPiecesReport = 1,
        UpdateFormula = 2
	}
}
