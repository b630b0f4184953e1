/*
 * Declares a migration controller with need and completion checks, an awaitable confirmation
 * dialog, a version update, and close and cancel events.
 */
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms.Migration {
	public interface IMigrationController {

		event EventHandler OnClose;
		event EventHandler OnCancel;

		bool IsMigrationNeeded();

		Task LaunchConfirmationDialog();

		bool MigrationWasCompleted();

		void UpdateVersion();

		bool HasLargeRange();
	}
}
