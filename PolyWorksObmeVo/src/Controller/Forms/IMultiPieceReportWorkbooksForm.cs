using PolyWorksObmeVo.Logic.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Vista para poder gestionar el formulario para actualizar las celdas
	/// </summary>
	public interface IMultiPieceReportWorkbooksForm {   //Mostrar a ventana con la información para actualizar las celdas
		/// <summary>
		/// Model holds the workbooks and sheets to report; Render reads it.
		/// </summary>
		ReportMultiPiecesWorkbookData Model { get; set; }
		/// <summary>
		/// Index of the chosen source sheet, kept in step by UpdateSourceIndex.
		/// </summary>
		int GetSourceSheetsIndex { get; }
		event EventHandler OnClickConfirm;   //Evento para confirmar que se lanzara la actualización
		event EventHandler OnOpenSourceSelection;   //Evento para seleccionar la hoja que se utilizara como source 'ai_source'
		/// <summary>
		/// Asks the controller to rebuild the model, for example after the source changes.
		/// </summary>
		event EventHandler OnRestartModel;
		event EventHandler OnCancel;   //Evento para cancelar la ventana
		event EventHandler OnFormClosedEvent;
		void ShowForm();
		void CloseForm();
		void Render();
		void RenderNewPieces(); //Muestra los controles
		void ShowErrorTooltip(int posX, int posY);
		void DisableFormEvents(bool enabledControls = false);
		void EnableConfirmButton(bool enable = true);
		void ShowCancelButton(bool show = true);
		void ShowCloseButton(bool show = true);
		void ShowConfirmButton(bool show = true);
		void SetReportStatus(string pieceName, string status);
		void SetReportStatus_ReportName(string reportName, bool isDone);
		void UpdateSourceIndex(string option);
		/// <summary>
		/// Returns the sheets the user has ticked; the list may be empty.
		/// </summary>
		List<IReportSheet> GetSelectedSheets();
		void EnableForm(bool e);
		void ResetFocus();
		Point GetFormLocation();
		/// <summary>
		/// Returns the position of the entry with the given value, so ShowErrorTooltip can point at
		/// it.
		/// </summary>
		Point GetRestrictedCell(string value);
		void SetLangModel(MultiPieceWorkbookLangModel model);
		void DrawWarning();
	}
}
