/*
 * Declares how a cell's text is built from its current text and a pending formula.
 */
namespace PolyWorksObmeVo.Logic.Core {
	public interface IPendingFormulaCreator {
		string CreateString(string currentCellText, PendingFormula udf);
	}
}
