namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Interfaz para cancelar la salida del formulario, en caso que el evento ocurra en la tabla.
	/// </summary>
	public interface IQuitFormEvent {
		/// <summary>
		/// Called from a quit handler to keep the form open when the quit came from a table action.
		/// </summary>
		void CancelQuit();
	}
}
