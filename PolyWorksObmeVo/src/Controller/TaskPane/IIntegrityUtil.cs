/*
 * Declares an integrity check of UDF results against the calling ExcelReference, and the removal
 * of validation messages from a range.
 */
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;
using System;

namespace PolyWorksObmeVo.Controller.TaskPane {
	public interface IIntegrityUtil {
		object CheckIntegrity(object udfResult, ExcelReference caller);
		void RemoveValidationMessage(Range range);
	}
}
