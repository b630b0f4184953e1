using System;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic {
	/// <summary>
	/// Migrates older workbooks; MigrationDone is false until a migration has finished completely.
	/// </summary>
	public interface IMigrationProcess {

		bool IsInProgress { get; }
		/// <summary>
		/// Indica si la migración se realizó con éxito.<br/> False si la migración no se realizó completa, o si aún no se ha realizado la migración.
		/// </summary>
		bool MigrationDone { get; }
		
		event EventHandler OnFinish;
		event EventHandler<ProgressMigration> OnProgress;

		/// <summary>
		/// Can be cancelled with the token; OnProgress and OnFinish report its course.
		/// </summary>
		Task MigrateAsync(CancellationToken token = default(CancellationToken));
		bool NeedsMigration();
		/// <summary>
		/// Tells whether instances must be started before migrating.
		/// </summary>
		bool ShouldLaunchInstances();
		void UpdateToCurrentVersion();

		/// <summary>
		/// Sets whether the migration is skipped.
		/// </summary>
		void SetSkipMigrationFlag(bool flag);
	}
}
