/*
 * Lists the button sets passed to IPolyMessageBox.Show to choose its buttons.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public enum PolyMessageBoxButtons {
		OK,
		OKCancel,
		AbortRetryIgnore,
		YesNoCancel,
		YesNo,
		RetryCancel,
	}
}
