/*
 * Declares a single operation that updates the macro tied to a given IFormula.
 */
namespace PolyWorksObmeVo.Logic.Core {
	public interface IIFErrorMacro {
		void UpdateMacro(IFormula formula);
	}
}
