/*
 * Declares a preview form with a SnapPreviewFormModel and show and render calls.
 */
namespace PolyWorksObmeVo.Controller.Forms.Migration {
	public interface ISnapPreviewForm {
		SnapPreviewFormModel Model { get; set; }
		void ShowForm();
		void Render();
	}
}
