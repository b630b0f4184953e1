using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.UI.Forms;
using System;
using System.Drawing;

namespace PolyWorksObmeVo.Controller.Forms {
	/// <summary>
	/// Vista para poder gestionar el formulario para actualizar las celdas
	/// </summary>
	public interface IMultiPieceReportCellsForm {   //Mostrar a ventana con la información para actualizar las celdas
		/// <summary>
		/// Model holds the pieces and destination cells; it must be set before Render or
		/// RenderNewPieces.
		/// </summary>
		ReportMultiPiecesData Model { get; set; }

		/// <summary>
		/// Raised when the user picks destination cells in the grid, so the controller can validate
		/// them.
		/// </summary>
		event EventHandler<GridCellEvent> OnSelectDestinationCells; //Evento que lanza el controlador
		event EventHandler<UpdateDestinationCellEvent> OnUpdateDestinationCells; //Evento que lanza el controlador
		/// <summary>
		/// Confirming starts the update; the arguments carry what the user confirmed.
		/// </summary>
		event EventHandler<ConfirmEventParams> OnClickConfirm;   //Evento para confirmar que se lanzara la actualización
		event EventHandler OnCancel;   //Evento para cancelar la ventana
		event EventHandler OnSelectCells;
		event EventHandler OnTyping;
		/// <summary>
		/// Editing the selected-cells text raises one event and pressing Enter raises the other, so
		/// the two can be handled differently.
		/// </summary>
		event EventHandler<SelectedCellsEdited> OnSelectedCellsEdited;
		event EventHandler<SelectedCellsEdited> OnSelectedCellsPressEnter;
		/// <summary>
		/// Carries the direction in which new results are laid out from the start cell.
		/// </summary>
		event EventHandler<InsertDirection> OnInsertDirectionClick;
		event EventHandler OnMultiPieceFormClosed;

		void ShowForm();
		void CloseForm();
		void HideForm();    //Oculta la interfaz
		Point GetFormLocation();    //Retorna la posición del form
		void Render();  //Muestra los controles
		void RenderNewPieces(); //Muestra los controles
		/// <summary>
		/// Warnings are split by source: one for grid cells, one for the selected-cells text box.
		/// </summary>
		void ShowToolTipWarningGrid(string msg);//Muestra un mensaje de error de alguna celda del grid de Excel
		void ShowToolTipWarningSelectedCells(string msg);//Muestra un mensaje de error de alguna celda del grid de Excel
		/// <summary>
		/// Disable form events while the update runs so user input cannot change the model
		/// mid-process.
		/// </summary>
		void DisableFormEvents();
		void EnableConfirmButton(bool enable = true);
		void ShowCancelButton(bool show = true);
		void ShowCloseButton(bool show = true);
		void ShowConfirmButton(bool show = true);
		/// <summary>
		/// Status is reported per piece, and then per report name with a success flag.
		/// </summary>
		void SetReportStatus(string pieceName, string status);
		void SetReportStatus_ReportName(string reportName, bool success);
		void ResetFocus();
		void SetLangModel(MultiPieceCellLangModel model);
		void DrawWarning();
	}
}
