using System;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Controlador de la migracion de la versión 3.* a la versión 4.*
	/// </summary>
	public interface IMigrationLegacyController {

		/// <summary>
		/// Raised when the legacy migration form closes, whatever the outcome.
		/// </summary>
		event EventHandler OnClose;

		/// <summary>
		/// Valida si el libro contiene elementos de la version de la  3.* 
		/// </summary>
		bool IsMigrationNeeded();

		/// <summary>
		/// Lanza el formulario de migracion
		/// </summary>
		/// <returns>true si el usuario completo la conversion</returns>
		bool LaunchForm();

		/// <summary>
		/// Marks the workbook as current so it is not flagged for migration again.
		/// </summary>
		void UpdateToCurrentVersion();

		bool MigrationWasCompleted();
	}

}
