/*
 * Declares a source-selection form that raises confirm, cancel and closed events, can be
 * positioned through Location, and is shown over an Excel parent window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface IMultiPieceReportWorkbookSourceForm {
		Point Location { get; set; }
		event EventHandler OnClickConfirm;
		event EventHandler OnClickCancel;
		event EventHandler OnFormClosedEvent;
		void Close();
		void Show(IExcelNativeWindow parentForm);
		void SetLangModel(MultiPieceWorkbookSourceLangModel model);
	}
}
