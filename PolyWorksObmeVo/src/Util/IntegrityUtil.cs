/*
 * Converts exceptions returned by worksheet functions into cell values. It can also attach a
 * one-time hover message to the calling cell. GetIntegrityError classifies a result, the two
 * lookup tables turn that class into a cell value and a tooltip, and CheckIntegrity combines them.
 * The static displayError and errorCell fields are shared by every instance, and each constructor
 * resets them.
 */
namespace PolyWorksObmeVo.Util
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Runtime.InteropServices;
    using ExcelDna.Integration;
    using IMOpenAPI;
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Office.Interop.Excel;
    using Newtonsoft.Json.Linq;
    using PolyWorksObmeVo.Controller.TaskPane;
    using PolyWorksObmeVo.Polyworks;
    using ExcelAsyncUtil = ExcelDna.Integration.ExcelAsyncUtil;
    using ExcelDnaUtil = ExcelDna.Integration.ExcelDnaUtil;

    public class IntegrityUtil : IIntegrityUtil
    {
        public enum IntegrityError
        {
            None,
            Empty,
            Value,
            Missing
        }

        /// <summary>
        /// Value maps to Excel's #VALUE! error, while Missing maps to the plain text "#MISSING!"
        /// rather than a real Excel error.
        /// </summary>
        public static readonly Dictionary<IntegrityError, object> CellErrors = new Dictionary<IntegrityError, object>()
        {
            { IntegrityError.None, "" },
            { IntegrityError.Empty, "" },
            { IntegrityError.Value, ExcelError.ExcelErrorValue },
            { IntegrityError.Missing, "#MISSING!" }
        };

        /// <summary>
        /// This table has no Value entry. CheckIntegrity skips Value before indexing it, so no
        /// lookup fails.
        /// </summary>
        private static Dictionary<IntegrityError, string> TooltipErrors = new Dictionary<IntegrityError, string>
        {
            { IntegrityError.None, "" },
            { IntegrityError.Empty, "Object is empty" },
            { IntegrityError.Missing, "Object not found" }
        };

        public static bool displayError = false;

        public static Range errorCell = null;

        public IntegrityUtil()
        {
            displayError = false;
            errorCell = null;
        }

        /// <summary>
        /// Non-error results pass through unchanged; error results become their CellErrors value.
        /// </summary>
        public object CheckIntegrity(object udfResult, ExcelReference caller)
        {
            IntegrityError iError = GetIntegrityError(udfResult);
            object o = null;
            if (iError == IntegrityError.None)
            {
                o = udfResult;
            }
            else
            {
                // The tooltip is added only while displayError is set, and the flag is cleared
                // after one queue. Each enabling therefore yields at most one message.
                if (displayError && iError != IntegrityError.Value)
                {
                    // The validation change is queued to run later as a macro, outside the
                    // worksheet function's calculation.
                    ExcelAsyncUtil.QueueAsMacro(delegate
                    {
                        AddValidationMessage(caller, TooltipErrors[iError]);
                    });

                    displayError = false;
                }

                o = CellErrors[iError];
            }

            return o;
        }

        public static object CellMessage(object udfresult)
        {
            IntegrityError error = GetIntegrityError(udfresult);
            return CellErrors[error];
        }

        /// <summary>
        /// Deletes every validation rule on the range and then clears the shared errorCell. A
        /// failure leaves errorCell unchanged.
        /// </summary>
        public void RemoveValidationMessage(Range range)
        {
            if (range == null)
            {
                return;
            }

            try
            {
                range.Validation.Delete();
                errorCell = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A RestException whose StatusCode is 404 becomes Missing, and any other RestException
        /// becomes Value. NullReferenceException becomes Value, NotFoundException becomes Missing,
        /// and anything else becomes None, so Empty is never returned.
        /// </summary>
        public static IntegrityError GetIntegrityError(object value)
        {
            if (value is RestException)
            {
                object status = GetPropertyValue(value, "StatusCode");

                // A status that is not an HttpStatusCode falls through to Value.
                if (status is HttpStatusCode)
                {
                    HttpStatusCode code = (HttpStatusCode)status;
                    if (code == HttpStatusCode.NotFound)
                    {
                        return IntegrityError.Missing;
                    }
                }

                return IntegrityError.Value;
            }
            else if (value is NullReferenceException)
            {
                return IntegrityError.Value;
            }
            else if (value is NotFoundException)
            {
                return IntegrityError.Missing;
            }

            return IntegrityError.None;
        }

        private static object GetPropertyValue(object obj, string property)
        {
            return obj.GetType().GetProperty(property).GetValue(obj, null);
        }

        /// <summary>
        /// Returns an empty string if parsing fails or the key is absent.
        /// </summary>
        private static string GetJsonPropertyValue(string json, string key)
        {
            string value = string.Empty;
            try
            {
                value = JObject.Parse(json)[key].ToString();
            }
            catch (COMException)
            {
            }
            catch (Exception)
            {
            }

            return value;
        }

        /// <summary>
        /// The local errorCell is separate from the static field, which this method leaves
        /// unchanged. An empty message adds nothing.
        /// </summary>
        private void AddValidationMessage(ExcelReference caller, string message = "Error!", string title = "")
        {
            if (caller == null)
            {
                return;
            }

            Range errorCell = GetCellRange(caller);

            if (message != string.Empty)
            {
                try
                {
                    // Input-only validation shows the message on selection without restricting
                    // entries. Failures, such as a cell that already has validation, are only
                    // written to the console.
                    errorCell.Validation.Add(XlDVType.xlValidateInputOnly, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, System.Type.Missing, System.Type.Missing);
                    errorCell.Validation.InputTitle = title;
                    errorCell.Validation.InputMessage = message;
                    errorCell.Validation.ShowInput = true;
                }
                catch (COMException ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                catch (Exception)
                {
                }
            }
        }

        private void RemoveValidationMessage(ExcelReference caller)
        {
            if (caller == null)
            {
                return;
            }

            Range errorCell = this.GetCellRange(caller);

            try
            {
                errorCell.Validation.Delete();
            }
            catch (COMException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            catch (Exception)
            {
            }
        }

        private Range GetCellRange(ExcelReference caller)
        {
            Application xlApp = (Application)ExcelDnaUtil.Application;
            // The sheet name comes back with a bracketed workbook prefix, which the next line
            // strips off.
            string SheetName = (string)XlCall.Excel(XlCall.xlSheetNm, caller);

            SheetName = SheetName.Substring(SheetName.IndexOf("]") + 1);
            // The sheet is looked up in the active workbook, not in the caller's own workbook.
            Worksheet ws = (Worksheet)xlApp.ActiveWorkbook.Worksheets[SheetName];

            // ExcelReference indexes are zero-based and Cells is one-based, so RowFirst 0 with
            // ColumnFirst 2 gives C1.
            object currentCell = ws.Cells[caller.RowFirst + 1, caller.ColumnFirst + 1];

            return ws.Range[currentCell, currentCell];
        }
    }
}
