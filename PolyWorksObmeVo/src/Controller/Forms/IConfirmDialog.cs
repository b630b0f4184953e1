using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Interfaz que abstrae el comportamiento del formulario de confirmación
	/// </summary>
	public interface IConfirmDialog {
		/// <summary>
		/// Muestra el form y True si el usuario confirma para actualizar el contenido de las celdas seleccionadas
		/// </summary>
		bool GetConfirmResponse(ConfirmDialogModel model);

		/// <summary>
		/// Unlike GetConfirmResponse, returns the full answer so callers can tell No apart from
		/// Cancel.
		/// </summary>
		DialogResponse GetResponse(ConfirmDialogModel model);
	}
}
