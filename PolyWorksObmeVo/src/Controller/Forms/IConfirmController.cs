/*
 * Declares a controller with one operation, NotifyInsertionWarning, which takes no arguments.
 */
using PolyWorksObmeVo.Logic.Core.UDF;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IConfirmController {
		void NotifyInsertionWarning();
	}
}
