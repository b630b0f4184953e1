using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Logic.Core {
	/// <summary>
	/// Describe estructura de las clases que realizan validaciones de formulas pendientes de resolución
	/// </summary>
	public interface IPendingRegistration {

		/// <summary>
		/// Tracks formulas waiting on a registration, by sheet name, row and column.
		/// </summary>
		event EventHandler OnFinish;
		event EventHandler OnStart;
		/// <summary>
		/// Raised when a pending registration takes too long.
		/// </summary>
		event EventHandler OnTimeout;
		/// <summary>
		/// Returns the value the cell had before the registration began, so it can be shown
		/// meanwhile.
		/// </summary>
		object GetValuePreviousRegistration(string sheetName, int indexRow, int indexCol);
		bool IsRegistering(string sheetName, int indexRow, int indexCol);
		/// <summary>
		/// A null creator makes the default cell text builder be used.
		/// </summary>
		void ListenPendingRegistration(List<PendingFormula> formulasPending, IPendingFormulaCreator creator = null);
		void NotifyRegistration(string sheetName, int indexRow, int indexCol);
	}
}
