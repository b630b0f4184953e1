using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Util;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core {
	/// <summary>
	/// Finds objects that are not yet resolved and starts the application to resolve them.
	/// </summary>
	public interface ILauncher {

		IFileService File { get; set; }

		/// <summary>
		/// Each overload limits the search to one update scope: workbook, cells, sheet or
		/// snapshots.
		/// </summary>
		Task<List<IReportObject>> GetUnkownObjects(CancellationToken token = default(CancellationToken));
		Task<List<IReportObject>> GetUnkownObjectsFromSelectedCells(CancellationToken token = default(CancellationToken));
		Task<List<IReportObject>> GetUnkownObjectsFromSelectedSheet(CancellationToken token = default(CancellationToken));
		Task<List<IReportObject>> GetUnkownObjectsFromSelectedSnaps(CancellationToken token = default(CancellationToken));

		bool IsMetrologySuiteAvailable();
		bool IsSDKActivationAvailable();

		/// <summary>
		/// Opens the workspace at the path and looks up the given objects; the token can stop it.
		/// </summary>
		Task Launch(string workspacePath, List<IReportObject> objectsToFind, CancellationToken token = default(CancellationToken));
		/// <summary>
		/// Busca en el XML referenciado en las propiedades del libro los pwk, y luego busca su ubicación de red
		/// </summary>
		List<string> SearchPwkInXml();

		/// <summary>
		/// Busca el valor dentro de las propiedades personalizadas del libro
		/// </summary>
		List<string> SearchPwkUserData(string xlsCurrentLocation);

		/// <summary>
		/// Busca el valor dentro de las propiedades personalizadas del libro asumiendo que está guardado
		/// </summary>
		List<string> SearchPwkUserData();
	}
}
