using ExcelDna.Integration;
using System;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Filter that work as a chain of responsability 
    /// applied to select the correct strategy in running time
    /// </summary>
    public interface IFormulaExecutionFilter
    {
        /// <summary>
        /// Deceides if any strategy should run
        /// The main idea of any func creator is to return the same func if there is no business to do,
        /// thus next strategy will run
        /// </summary>
        /// <param name="func">UDF logic to be executed in asynchronous way</param>
        /// <param name="caller">Cell caller in Excel</param>
        /// <param name="reportSheetId">_</param>
        /// <returns>realworker to call the UDF by Excel call api</returns>
        Func<Task<object>> Filter(Func<Task<object>> func, ExcelReference caller, string reportSheetId);
    }
}
