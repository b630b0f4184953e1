/*
 * Builds formula text for one table cell, given its row and column indexes.
 */
namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
	public interface IUDFCreator
	{
		string CreateUDFFromCell(int indexCellRow, int indexCellCol);
	}
}
