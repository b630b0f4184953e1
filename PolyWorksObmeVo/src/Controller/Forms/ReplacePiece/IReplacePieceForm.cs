/*
 * Declares a replace-piece form shown with two name lists, the pieces to replace and the pieces to
 * report, whose selection changes arrive as int indexes. Controllers refresh either list, report
 * progress as an int, and switch the controls between processing and done modes.
 */
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.Forms.ReplacePiece {
	public interface IReplacePieceForm {

		event System.EventHandler OnReplace;
		event System.EventHandler OnClose;
		event System.EventHandler OnCancel;
		event System.EventHandler<int> OnPieceToReplaceChanged;
		event System.EventHandler<int> OnPieceToReportChanged;
		void SetLangModel(ReplacePieceFormLangModel langModel);
		void ShowForm(List<string> piecesToReplace, List<string> piecesToReport);
		void CloseForm();
		void RenderProgress(int i);
		void RefreshPiecesToReplace(List<string> piecesToReplace);
		void RefreshPiecesToReport(List<string> piecesToReplace);
		void RenderControlsInProcessingMode(bool isProcessing);
		void RenderControlsInDoneMode();
		void DrawWarning();
	}
}
