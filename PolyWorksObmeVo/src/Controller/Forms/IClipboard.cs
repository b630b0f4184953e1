/*
 * Wraps clipboard access: clearing it, checking for an image and reading it.
 */
using System.Drawing;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IClipboard {
		void Clear();
		bool ContainsImage();
		Image GetImage();
	}
}
