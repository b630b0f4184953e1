using PolyWorksObmeVo.Logic;
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Runs the update progress window for one workbook and update type.
	/// </summary>
	public interface IUpdateFormController {
		/// <summary>
		/// When true, the workbook is saved automatically once the update finishes.
		/// </summary>
		bool ShouldDoAutomaticSave { get; set; }
		event EventHandler OnClosed;

		void Activate();
		/// <summary>
		/// Starts showing progress for the given update data; the list decides which projects
		/// appear.
		/// </summary>
		void Start(List<UpdateData> data);

		/// <summary>
		/// Se obtiene el valor para saber si están todas las piezas dentro del timeout
		/// </summary>
		bool PiecesOutOfRange { get; set; }
	}
}
