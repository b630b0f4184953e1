using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Coordinates the migration steps and reports whether the user migrated the workbook.
	/// </summary>
	public interface IMigrationManagerController {
		event EventHandler OnClose;
		bool IsMigrationNeeded();
		/// <summary>
		/// Devuelve true si el usuario hizo la migración
		/// </summary>
		Task<bool> LaunchForm();
		void UpdateToCurrentVersion();
		/// <summary>
		/// Reports whether the workbook holds a range large enough to treat differently during
		/// migration.
		/// </summary>
		bool HasLargeRange();
	}
}
