/*
 * Wraps a formula's asynchronous value function so that awaiting it never throws. The wrapped
 * call's result, or the exception it raised, goes to an IIntegrityUtil along with the calling
 * cell, and whatever that returns becomes the value. The default constructor supplies an
 * IntegrityUtil, and the other constructor accepts any implementation.
 */
using ExcelDna.Integration;
using IMOpenAPI;
using PolyWorksObmeVo.Controller.TaskPane;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class IntegrityFilter : IFormulaExecutionFilter
    {
        public IIntegrityUtil Integrity { get; set; }

        public IntegrityFilter() {
            Integrity = new IntegrityUtil();
        }

        public IntegrityFilter(IIntegrityUtil util)
        {
            Integrity = util;
        }

        /// <summary>
        /// Returns a new function and runs nothing until that function is awaited. A caught
        /// exception becomes the value itself, so CheckIntegrity receives either a result or an
        /// Exception object.
        /// </summary>
        public Func<Task<object>> Filter(Func<Task<object>> func, ExcelReference caller, string reportsheetId)
        {
            return async () =>
            {
                object value = string.Empty;

                try
                {
                    value = await func();
                }
                catch (NotFoundException nfe) {
                    value = nfe;
                }
                catch (RestException e)
                {
                    value = e;
                }
                catch (Exception e)
                {
                    value = e;
                }
                // This keeps CheckIntegrity from ever receiving null.
                if (value == null) { value = string.Empty; }
                value = Integrity.CheckIntegrity(value, caller);

                return value;
            };            
        }
    }
}
