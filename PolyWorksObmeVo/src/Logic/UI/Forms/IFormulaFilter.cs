/*
 * Takes a formula list and returns a filtered list; ReplaceInput accepts one to choose formulas.
 */
using PolyWorksObmeVo.Logic.Core;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
	public interface IFormulaFilter
	{
		List<IFormula> Filter(List<IFormula> formulas);
	}
}
