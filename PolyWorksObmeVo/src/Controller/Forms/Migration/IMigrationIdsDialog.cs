/*
 * Declares a migration IDs dialog with localized texts, a plain display and a display that returns
 * a response.
 */
namespace PolyWorksObmeVo.Controller.Forms.Migration {
	public interface IMigrationIdsDialog {
		void SetLangModel(MigrationIdsDialogLangModel langModel);
		void ShowDialog(string msg = null);
		DialogResponse ShowDialogResponse();
	}
}
