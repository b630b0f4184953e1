/*
 * Declares a parameterless factory, so callers get loading forms without naming a concrete type.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public interface ILoadingFormFactory {
		ILoadingForm Create();
	}
}
