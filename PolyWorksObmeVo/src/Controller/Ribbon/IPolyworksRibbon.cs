/*
 * Declares ribbon operations that toggle the report and replace-piece buttons, set the undo event
 * type, and save a workbook first.
 */
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Controller.Ribbon {
	public interface IPolyworksRibbon {
		void EnableMultiPiecesReportButton();
		void DisableMultiPiecesReportButton();
		void EnableReplacePieceButton(bool isEnabled);

		void SetUndoEventType(string type);
		bool SaveAsFirst(Workbook w, ExcelSaveUtil u);
	}
}
