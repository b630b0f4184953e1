namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// File picker used to choose which project to open when launching instances.
	/// </summary>
	public interface ILaunchInstancesDialog {
		/// <summary>
		/// Retorna el archivo seleccionado (en caso de múltiples archivos seleccionados devuelve el primero
		/// </summary>
		string SelectedFile { get; set; }

		bool ShowDialog();
	}
}
