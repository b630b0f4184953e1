/*
 * Declares a warning form with a single parameterless Show call.
 */
using System.Windows.Forms;

namespace PolyWorksObmeVo.Controller.Ribbon {
	public interface IFormWarning {
		void Show();
	}
}
