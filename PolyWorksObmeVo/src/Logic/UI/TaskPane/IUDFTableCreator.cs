/*
 * Builds formula text for a block of table cells from a starting row and column, with a
 * displayColumns matrix. The result is either a 2D string array or one string. CreateUDFFromCell
 * builds a single cell.
 */
namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
	public interface IUDFTableCreator
	{
		string[,] CreateUDFTable(int indexRow, int indexCol, int numberRows, int numberCols, int[,] displayColumns);
		/// <summary>
		/// The hiddenCols overloads add one flag per column.
		/// </summary>
		string[,] CreateUDFTable(int indexRow, int indexCol, int numberRows, int numberCols, int[,] displayColumns, bool[] hiddenCols);
		string CreateUDFTableAsString(int rowIndex, int colIndex, int rows, int cols, int[,] displayCols, bool[] hiddenCols);
		string CreateUDFTableAsString(int rowIndex, int colIndex, int rows, int cols, int[,] displayCols);
		string CreateUDFFromCell(int indexCellRow, int indexCellCol);
	}
}
