/*
 * Wraps a formula's value function. While a pending registration covers the calling cell, the
 * value from the previous registration is returned instead of calling the function.
 */
using PolyWorksObmeVo.Polyworks;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ExcelDna.Integration;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Adjust the value of the UDF when the udf has been previously registered
    /// </summary>
    public class RegistrationFilter : IFormulaExecutionFilter
    {
        private IPendingRegistration Registration { get; set; }
        public RegistrationFilter(IPendingRegistration p)
        {
            Registration = p;
        }

        public Func<Task<object>> Filter(Func<Task<object>> func, ExcelReference caller, string reportsheetId)
        {
            // Sheet, row and column are copied when Filter is called, and the returned function
            // checks that cell each time it runs.
            var sheetId = reportsheetId;
            int indexRow = caller.RowFirst;
            int indexCol = caller.ColumnFirst;
            return async () =>
            {

                // With no registration service, the filter adds nothing and simply runs the
                // original function.
                if (Registration == null)
                {
                    return await func();
                }

                if (Registration.IsRegistering(sheetId, indexRow, indexCol))
                {

                    object result = Registration.GetValuePreviousRegistration(sheetId, indexRow, indexCol);

                    ///error objects need to be wrapped.
                    if (ExcelError.IsExcelError(result))
                    {
                        result = new ErrorWrapper(result);
                    }

                    // The registration is notified for this cell after its old value has been
                    // taken, and func is never called on this path.
                    Registration.NotifyRegistration(sheetId, indexRow, indexCol);
                    return await Task.FromResult(result);
                }
                else
                {
                    return await func();
                }



            };
        }
    }
}
