/*
 * Base for formulas that fetch a value asynchronously and push it into a cell. Subclasses supply
 * GetValueFunc and the string forms. UpdateAsync wraps the private GetValueInnerFunc in each
 * registered filter, awaits the chain, and then notifies Observer before storing the result in
 * Value. LastError is reset before every evaluation and set when the subclass throws, so it
 * reflects only the latest run. Subclasses reuse the static ToString to build their formula text.
 */
using ExcelDna.Integration;
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public abstract class PWFormula : IFormula, IReportObject
    {
        public abstract Task<object> GetValueFunc();

        public abstract Task<object> GetValueFunc(IInspectorClient client);

        public abstract IFormula ReplaceInput(PieceBase piece, object[] newParams = null);

        public abstract IFormula ReplaceInput(string pieceParam, object[] newParams = null);

        public abstract override string ToString();

        public abstract List<string> GetParamsAsNames();

        public abstract List<string> GetParmsAsIDs();

        public abstract string ToStringUseNames();

        public abstract List<string> GetParamsPreferingNames();

        protected IInspectorClient Client { get; set; }

        public Exception LastError { get; set; }

        public object Value { get; set; }

        public string FuncName { get; set; }

        public object[] Params { get; set; }

        public string ReportSheetId { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        public ExcelReference Cell { get; set; }

        public PWInspector.Common.Models.Context Context { get; set; }

        public IExcelObserver Observer { get; set; }

        public List<IFormulaExecutionFilter> Filters { get; set; }

        public PWFormula(IInspectorClient client, string funcName, object[] prms)
        {
            Client = client;
            Filters = new List<IFormulaExecutionFilter>();
            Value = null;
            FuncName = funcName;
            Params = prms;
        }

        protected void Update(object value)
        {
            if (Observer != null) { Observer.OnNext(value); }
            Value = value;
        }

        /// <summary>
        /// Replaces null entries with empty strings in place. Subclasses call it on the same array
        /// the base constructor already stored in Params, so Params sees the replacements too.
        /// </summary>
        protected void ValidateParams(object[] param)
        {
            for (int i = 0; i < param.Length; i++)
            {
                if (param[i] == null) { param[i] = ""; }
            }
        }

        public void AddFilter(IFormulaExecutionFilter filter)
        {
            Filters.Add(filter);
        }

        /// <summary>
        /// Each filter wraps the function built so far, so the filter added last is outermost and
        /// runs first, and GetValueInnerFunc is always innermost. With filters [A, B] the call is
        /// B(A(inner)). If no filter catches an exception, it propagates and Update is not called.
        /// </summary>
        public async Task UpdateAsync()
        {
            Func<Task<object>> func = GetValueInnerFunc;
            foreach (var filter in Filters)
            {
                func = filter.Filter(func, Cell, ReportSheetId);
            }
            var value = await func();
            Update(value);
        }

        public string ToStringMacroIferror(object onerrorvalue, Exception e)
        {
            return IFErrorMacro.AddIfErrorFormula(ToString(), onerrorvalue, e);
        }

        public string ToStringUseNamesIfError(object value, Exception lastError)
        {
            return IFErrorMacro.AddIfErrorFormula(ToStringUseNames(), value, lastError);
        }

        /// <summary>
        /// Example: funcName "PW_X" with params {"a\"b", 3} gives =PW_X("a""b",3), and an empty
        /// array gives =PW_X(). Every parameter is followed by a comma, and the trailing comma is
        /// trimmed afterwards. Entries must be non-null, because each one is converted with
        /// ToString.
        /// </summary>
        public static string ToString(string funcName, object[] prms)
        {
            var args = "";
            foreach (var prm in prms)
            {
                if (prm is string)
                {
                    args = args + "\"" + ScapeDoubleQuotes(prm.ToString()) + "\",";
                }
                else
                {
                    args = args + prm.ToString() + ",";
                }
            }
            if (prms.Length > 0)
            {
                args = args.TrimEnd(',');
            }
            return "=" + funcName + "(" + args + ")";
        }

        private static string ScapeDoubleQuotes(string param)
        {
            return param.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Rethrows after recording the error so that outer filters still see the exception.
        /// </summary>
        private async Task<object> GetValueInnerFunc()
        {
            try
            {
                LastError = null;
                return await GetValueFunc();
            }
            catch (Exception e)
            {
                LastError = e;
                throw;
            }
        }
    }
}
