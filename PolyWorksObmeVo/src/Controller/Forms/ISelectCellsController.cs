/*
 * Declares a cell-selection controller that opens over an Excel parent window. SelCells holds the
 * selection as a string, and OnOk or OnClosed report the outcome.
 */
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using System;

namespace PolyWorksObmeVo.Controller.Forms {
	public interface ISelectCellsController {
		event EventHandler OnClosed;
		event EventHandler OnOk;
		string SelCells { get; set; }
		void OnOpenEvents();
		void Open(IExcelNativeWindow parent);
		void Destroy();
	}
}
