/*
 * Declares a connection backup that is taken synchronously and restored asynchronously, returning
 * a RestoreStatus.
 */
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core {
	public interface IBackupConnection {
		void Backup();
		Task<RestoreStatus> Restore();
	}
}
