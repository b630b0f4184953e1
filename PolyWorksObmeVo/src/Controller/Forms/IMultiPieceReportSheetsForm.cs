using PolyWorksObmeVo.Logic.Core;
using System;
using System.Drawing;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Vista para poder gestionar el formulario para actualizar las celdas
	/// </summary>
	public interface IMultiPieceReportSheetsForm {   //Mostrar a ventana con la información para actualizar las celdas
		/// <summary>
		/// Model holds the sheets to report; it must be set before the pieces are rendered.
		/// </summary>
		ReportMultiPiecesSheetsData Model { get; set; }
		event EventHandler OnClickConfirm;   //Evento para confirmar que se lanzara la actualización
		event EventHandler OnSelectedSheetChanged;   //Evento para cuando se selecciona una hoja en el combobox
		event EventHandler OnCancel;   //Evento para cancelar la ventana
		event EventHandler OnClosedForm;
		void ShowForm();
		void RenderNewPieces(); //Muestra los controles
		/// <summary>
		/// Shows the error tooltip at the given form position, for example the one
		/// GetRestrictedCell returns.
		/// </summary>
		void ShowErrorTooltip(int posX, int posY);
		/// <summary>
		/// Events can be turned off while controls stay enabled, when enabledControls is true.
		/// </summary>
		void DisableFormEvents(bool enabledControls = false);
		void EnableConfirmButton(bool enable = true);
		void CloseForm();
		void ShowCancelButton(bool show = true);
		void ShowCloseButton(bool show = true);
		void ShowConfirmButton(bool show = true);
		void SetWindowStateRenamedSheets();
		void SetReportStatus(string pieceName, string status);
		void SetReportStatus_ReportName(string reportName, bool isDone);
		/// <summary>
		/// Returns where the grid entry holding the given value is, so an error can be pointed at.
		/// </summary>
		Point GetRestrictedCell(string value);
		void SetNewDestinationPieceData(NewPiecesData newData);
		/// <summary>
		/// Queues an action to run in order on the form.
		/// </summary>
		void QueueOperation(Action act);
		void SetLangModel(MultiPieceSheetLangModel model);
		void DrawWarning();
	}
}
