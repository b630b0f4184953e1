/*
 * Declares a message box: one overload only informs, and the other returns the chosen
 * DialogResponse.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public interface IPolyMessageBox {
		void Show(string text, string caption);
		DialogResponse Show(string text, string caption, PolyMessageBoxButtons buttons);
	}
}
