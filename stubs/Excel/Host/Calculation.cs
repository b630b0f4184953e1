// Part of the Excel stand-in: Excel's calculation as far as the add-in needs it. Worksheet functions
// registered from an add-in's [ExcelFunction] methods; a formula is one of those calls or IFERROR
// around one, with literal arguments only (no other formula language). ExcelAsyncUtil.Observe's
// subscriptions live here: each value an observable sends recomputes its calling cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using ExcelDna.Integration;
using Microsoft.Office.Interop.Excel;

namespace ExcelStub
{
    /// <summary>
    /// Registered worksheet functions are kept by name, ignoring case, and Compute evaluates one
    /// cell's formula through Parser, which hands each function call to Call while the
    /// thread-static caller names that cell for XlCall and Observe. Observe keeps one Observed
    /// entry per key and cell. Each value its observer receives is stored and, once the
    /// subscription exists, posts Recompute to the host thread. Compute drops the cell's entries
    /// that its new evaluation did not use, and Forget drops those of a closed workbook or deleted
    /// sheet.
    /// </summary>
    public class Calculation
    {
        [ThreadStatic]
        private static ExcelReference caller;
        private readonly Application app;
        private readonly Dictionary<string, MethodInfo> functions = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        private readonly List<Observed> observed = new List<Observed>();

        internal Calculation(Application app)
        {
            this.app = app;
        }

        /// <summary>The cell being computed on this thread (XlCall's xlfCaller), null outside a computation.</summary>
        internal static ExcelReference Caller => caller;

        /// <summary>Registers every public static method marked [ExcelFunction] (under its Name, else the method's name).</summary>
        public void RegisterFunctions(Assembly assembly)
        {
            foreach (var method in assembly.GetExportedTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)))
            {
                var attribute = method.GetCustomAttribute<ExcelFunctionAttribute>();
                if (attribute != null)
                {
                    functions[attribute.Name ?? method.Name] = method;
                }
            }
        }

        /// <summary>Computes the cell's formula with the cell as caller; drops the subscriptions it no longer uses.</summary>
        internal void Compute(Worksheet sheet, int row, int column)
        {
            var cell = sheet.GetCell(row, column);
            List<Observed> before;
            lock (observed)
            {
                before = observed.Where(o => o.Sheet == sheet && o.Row == row && o.Column == column).ToList();
                before.ForEach(o => o.Used = false);
            }
            if (cell?.Formula != null)
            {
                var saved = caller;
                caller = new ExcelReference(row - 1, row - 1, column - 1, column - 1, sheet.SheetId);
                try
                {
                    cell.Value = new Parser(this, cell.Formula).Evaluate();
                }
                finally
                {
                    caller = saved;
                }
            }
            Drop(before.Where(o => !o.Used));
        }

        /// <summary>Drops the subscriptions of the cells of a closed workbook or a deleted sheet.</summary>
        internal void Forget(object workbookOrSheet)
        {
            lock (observed)
            {
                Drop(observed.Where(o => o.Sheet == workbookOrSheet || o.Sheet.Parent == workbookOrSheet).ToList());
            }
        }

        private void Drop(IEnumerable<Observed> gone)
        {
            foreach (var o in gone.ToList())
            {
                lock (observed)
                {
                    observed.Remove(o);
                }
                o.Subscription?.Dispose();
            }
        }

        internal object Observe(string functionName, object parameters, ExcelObservableSource source)
        {
            var at = caller;
            if (at == null)
            {
                return ExcelError.ExcelErrorNA;
            }
            var key = functionName + "(" + string.Join(",", parameters is IEnumerable list && !(parameters is string) ? list.Cast<object>() : new[] { parameters }) + ")";
            var sheet = Worksheet.FromId(at.SheetId);
            Observed o;
            lock (observed)
            {
                o = observed.FirstOrDefault(x => x.Key == key && x.Sheet == sheet && x.Row == at.RowFirst + 1 && x.Column == at.ColumnFirst + 1);
                if (o != null)
                {
                    o.Used = true;
                    return o.Value;
                }
                o = new Observed { Key = key, Sheet = sheet, Row = at.RowFirst + 1, Column = at.ColumnFirst + 1, Used = true, Subscribing = true };
                observed.Add(o);
            }
            o.Subscription = source().Subscribe(new Observer(this, o));
            o.Subscribing = false;
            if (o.ValueWhileSubscribing)
            {
                // As Excel does once the new topic is connected: the cell is computed once more.
                Recompute(o);
            }
            return o.Value;
        }

        private class Observed
        {
            public string Key;
            public Worksheet Sheet;
            public int Row, Column;
            public volatile object Value = ExcelError.ExcelErrorNA;
            public IDisposable Subscription;
            public bool Used;
            public volatile bool Subscribing;
            public volatile bool ValueWhileSubscribing;
        }

        /// <summary>Computes the observed cell again on the host thread, while its subscription lives.</summary>
        private void Recompute(Observed o)
        {
            app.Host.Post(_ =>
            {
                bool live;
                lock (observed)
                {
                    live = observed.Contains(o);
                }
                if (live)
                {
                    Compute(o.Sheet, o.Row, o.Column);
                    o.Sheet.Touch();
                }
            }, null);
        }

        /// <summary>Keeps each value; each value recomputes the cell on the host thread (one given while subscribing, once subscribed).</summary>
        private class Observer : IExcelObserver
        {
            private readonly Calculation calculation;
            private readonly Observed observed;

            public Observer(Calculation calculation, Observed observed)
            {
                this.calculation = calculation;
                this.observed = observed;
            }

            public void OnNext(object value)
            {
                observed.Value = value;
                if (observed.Subscribing)
                {
                    observed.ValueWhileSubscribing = true;
                }
                else
                {
                    calculation.Recompute(observed);
                }
            }

            public void OnError(Exception exception) => OnNext(ExcelError.ExcelErrorValue);

            public void OnCompleted()
            {
            }
        }

        /// <summary>Calls a registered function; its errors and unsupported results become Excel errors.</summary>
        private object Call(string name, List<object> arguments)
        {
            if (!functions.TryGetValue(name, out var method))
            {
                return ExcelError.ExcelErrorName;
            }
            var parameters = method.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                // A missing argument arrives as null, or as a default value for a value-type
                // parameter. Excel-DNA instead passes ExcelMissing.Value to an object parameter.
                var argument = i < arguments.Count ? arguments[i] : null;
                var type = parameters[i].ParameterType;
                values[i] = type == typeof(object) ? argument
                    : type == typeof(string) ? Microsoft.Office.Interop.Excel.Range.DisplayText(argument)
                    : argument == null ? Activator.CreateInstance(type)
                    : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
            }
            object result;
            try
            {
                result = method.Invoke(null, values);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Excel host: " + name + " failed: " + e.InnerException);
                return ExcelError.ExcelErrorValue;
            }
            switch (result)
            {
                case null:
                    return 0.0;
                case string _:
                case bool _:
                case ExcelError _:
                    return result;
                case ErrorWrapper e:
                    return (ExcelError)(e.ErrorCode - Microsoft.Office.Interop.Excel.Range.ErrorBase);
                case DateTime d:
                    return d.ToOADate();
                case IConvertible number when !(result is char):
                    return Convert.ToDouble(number, CultureInfo.InvariantCulture);
                default:
                    return ExcelError.ExcelErrorValue;
            }
        }

        /// <summary>formula := "=" expr; expr := literal (text, number, TRUE/FALSE, #error) | NAME "(" [expr {"," expr}] ")"; IFERROR(a, b) gives b when a is an error.</summary>
        private class Parser
        {
            private readonly Calculation calculation;
            private readonly string text;
            private int at = 1;

            public Parser(Calculation calculation, string formula)
            {
                this.calculation = calculation;
                text = formula;
            }

            public object Evaluate()
            {
                var value = Expression();
                Skip();
                if (at != text.Length)
                {
                    throw Error();
                }
                return value;
            }

            private object Expression()
            {
                Skip();
                if (at >= text.Length)
                {
                    throw Error();
                }
                char ch = text[at];
                if (ch == '"')
                {
                    var s = new StringBuilder();
                    for (at++; ; at++)
                    {
                        if (at >= text.Length)
                        {
                            throw Error();
                        }
                        if (text[at] == '"')
                        {
                            if (at + 1 < text.Length && text[at + 1] == '"')
                            {
                                at++;
                            }
                            else
                            {
                                at++;
                                return s.ToString();
                            }
                        }
                        s.Append(text[at]);
                    }
                }
                if (ch == '#')
                {
                    foreach (ExcelError error in Enum.GetValues(typeof(ExcelError)))
                    {
                        var literal = Microsoft.Office.Interop.Excel.Range.ErrorText(error);
                        if (string.CompareOrdinal(text, at, literal, 0, literal.Length) == 0)
                        {
                            at += literal.Length;
                            return error;
                        }
                    }
                    throw Error();
                }
                int start = at;
                if (ch == '-' || ch == '+' || ch == '.' || char.IsDigit(ch))
                {
                    at++;
                    while (at < text.Length && (char.IsDigit(text[at]) || text[at] == '.' || text[at] == 'E' || text[at] == 'e'))
                    {
                        at++;
                    }
                    return double.Parse(text.Substring(start, at - start), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                while (at < text.Length && (char.IsLetterOrDigit(text[at]) || text[at] == '_' || text[at] == '.'))
                {
                    at++;
                }
                var name = text.Substring(start, at - start);
                Skip();
                if (at >= text.Length || text[at] != '(')
                {
                    if (name.Equals("TRUE", StringComparison.OrdinalIgnoreCase) || name.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                    {
                        return name.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
                    }
                    // A bare name other than TRUE or FALSE throws a COMException here. Excel
                    // accepts such a formula and shows #NAME? in the cell.
                    throw Error();
                }
                at++;
                var arguments = new List<object>();
                Skip();
                if (Peek() != ')')
                {
                    arguments.Add(Expression());
                    for (Skip(); Peek() == ','; Skip())
                    {
                        at++;
                        arguments.Add(Expression());
                    }
                }
                if (Peek() != ')')
                {
                    throw Error();
                }
                at++;
                // IFERROR with other than two arguments falls through to Call, so it gives #NAME?
                // unless a function of that name is registered. Excel refuses to enter such a
                // formula.
                if (name.Equals("IFERROR", StringComparison.OrdinalIgnoreCase) && arguments.Count == 2)
                {
                    return arguments[0] is ExcelError ? arguments[1] : arguments[0];
                }
                return calculation.Call(name, arguments);
            }

            private char Peek() => at < text.Length ? text[at] : '\0';

            private void Skip()
            {
                while (at < text.Length && char.IsWhiteSpace(text[at]))
                {
                    at++;
                }
            }

            private Exception Error() => new COMException("The formula contains an error: " + text);
        }
    }
}
