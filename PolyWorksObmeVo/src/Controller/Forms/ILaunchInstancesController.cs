using PolyWorksObmeVo.Logic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Controlador para lanzar una o varias instancias de Polyworks
	/// </summary>
	public interface ILaunchInstancesController {
		/// <summary>
		/// Devuelve true si se lanzó alguna instancia
		/// </summary>
		Task<bool> LaunchInstances(UpdateType t, CancellationToken token = default);
	}
}
