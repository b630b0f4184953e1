/*
 * Records a formula value waiting to be written, with its target sheet id, row, column, value and
 * cell range.
 */
using System;
using Microsoft.Office.Interop.Excel;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Logic.Core
{
	public class PendingFormula
	{
		public string SheetID { get; set; }
		public int Row { get; set; }
		public int Column { get; set; }
		public object Value { get; set; }
		public Range Cell { get; set; }
	}
}
