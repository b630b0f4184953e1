/*
 * Direction for inserting: by column (0) or by row (1).
 */
namespace PolyWorksObmeVo.Logic.UI.Forms
{
	public enum InsertDirection
	{
		ByColum = 0,
		ByRow = 1
	}
}
