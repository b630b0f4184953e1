/*
 * Declares a dialog whose ShowOkDialog reports the user's outcome as a bool.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public interface IPolyDialog {
		bool ShowOkDialog();
	}
}
