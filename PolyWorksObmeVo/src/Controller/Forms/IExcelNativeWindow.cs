/*
 * Exposes an Excel window as an untyped object, which forms receive as their parent.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public interface IExcelNativeWindow {
		object NativeWindow { get; }
	}
}
