/*
 * Declares a controller that opens the update-on-connect window and returns its DialogResponse.
 */
namespace PolyWorksObmeVo.Controller.Forms {
	public interface IUpdateOnConnectController {
		DialogResponse OpenWindow();
	}
}
