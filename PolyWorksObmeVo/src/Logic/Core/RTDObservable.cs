/*
 * Bridges custom worksheet formulas to Excel-DNA observables. Register builds a parameter list
 * from a formula and its calling cell and hands ExcelAsyncUtil a factory for a RegistrationHelper.
 * When Excel subscribes, the helper pushes the current value and calls back AddFormula, and
 * disposing the helper calls RemoveFormula. Both methods change the shared Formulas list under one
 * lock and raise the registration events. A newly added formula that still shows the placeholder
 * value gets its first update started.
 */
using ExcelDna.Integration;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Util;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PolyWorksObmeVo.Logic.Core
{
	public class RTDObservable : IRTDServer
	{
		public event EventHandler<IFormula> OnRegistration;
		public event EventHandler<IFormula> OnUnregistration;
		private IExcelAsyncUtil ExcelAsyncUtil { get; set; }
		private IExcelTask ExcelTask { get; set; }
		private List<IFormula> Formulas { get; set; }

		private readonly string NoValueString = "...";

		public RTDObservable()
		{
			Formulas = new List<IFormula>();
			ExcelAsyncUtil = new ExcelAsyncUtilImp();
			ExcelTask = new ExcelTask();
		}

		public RTDObservable(IExcelAsyncUtil excelAsync, IExcelTask excelTask)
		{
			Formulas = new List<IFormula>();
			ExcelAsyncUtil = excelAsync;
			ExcelTask = excelTask;
		}

		public List<IFormula> GetFormulas()
		{
			return Formulas;
		}

		public object Register(PWFormula formula, CallerData cell)
		{
			var args = formula.Params;
			var functionName = formula.FuncName;
			// Leaves room for the formula's own arguments plus the caller's row, column and sheet
			// id, so the same call in two cells gives two different parameter arrays.
			var parameters = new object[args.Length + 3];

			for (int i = 0; i < args.Length; i++)
			{
				parameters[i] = args[i];
			}
			var excelCell = cell;
			parameters[args.Length] = excelCell.RowFirst;
			parameters[args.Length + 1] = excelCell.ColumnFirst;
			parameters[args.Length + 2] = excelCell.SheetId.ToString();

			formula.RowIndex = excelCell.RowFirst;
			formula.ColumnIndex = excelCell.ColumnFirst;
			// A formula with no value yet shows the placeholder, which AddFormula later treats as
			// a request for a first update.
			formula.Value = formula.Value ?? NoValueString;
			formula.Cell = excelCell.Reference;

			var helper = new RegistrationHelper(formula);
			helper.OnSuscribe = (e) =>
			{
				AddFormula(e);
			};
			helper.OnDispose = (e) =>
			{
				RemoveFormula(e);
			};

			return ExcelAsyncUtil.Observe(functionName, parameters, () => helper);
		}

		private object obj = new object();
		private void AddFormula(IFormula e)
		{
			lock (obj)
			{
				// The formula is added in the finally block, so it is listed and updated even when
				// an event handler throws; that exception still propagates afterwards.
				try
				{
					NotifyRegistration(e);
				}
				finally
				{
					Formulas.Add(e);

					if (e.Value is string)
					{
						if (e.Value.ToString() == NoValueString)
						{
							try
							{
								var task = e.UpdateAsync();

								// Blocking with Wait on a thread that has a Windows Forms
								// synchronization context can deadlock if the task resumes there,
								// so on that thread the task is awaited inside ExcelTask.Run
								// instead. Elsewhere, a task that has not started is started, then
								// waited on while the lock is still held.
								if (SynchronizationContext.Current is WindowsFormsSynchronizationContext)
								{
									ExcelTask.Run(async () =>
									{
										await task;
									});
								}
								else
								{
									if (task.Status == TaskStatus.Created)
									{
										task.Start();
									}

									task.Wait();
								}
							}
							catch (Exception ex)
							{
								Log.LogEntry(ex);
							}
						}
					}
				}
			}
		}

		private void RemoveFormula(IFormula e)
		{
			lock (obj)
			{
				try
				{
					NotifyUnRegistration(e);
				}
				finally
				{
					Formulas.Remove(e);
				}
			}
		}

		private void NotifyRegistration(IFormula e)
		{
			if (OnRegistration != null)
			{
				OnRegistration(this, e);
			}
		}

		private void NotifyUnRegistration(IFormula e)
		{
			if (OnUnregistration != null)
			{
				OnUnregistration(this, e);
			}
		}
	}

	public class RegistrationHelper : IExcelObservable, IDisposable
	{
		private PWFormula Formula { get; set; }
		public Action<IFormula> OnSuscribe { get; set; }
		public Action<IFormula> OnDispose { get; set; }

		public RegistrationHelper(PWFormula formula)
		{
			Formula = formula;
		}

		public void Dispose()
		{
			if (OnDispose != null)
			{
				OnDispose(Formula);
			}
		}

		/// <summary>
		/// Keeps the observer on the formula, sends its current value at once, then reports the
		/// subscription; Dispose on the returned helper reports the removal.
		/// </summary>
		public IDisposable Subscribe(IExcelObserver observer)
		{
			Formula.Observer = observer;
			observer.OnNext(Formula.Value);

			if (OnSuscribe != null)
			{
				OnSuscribe(Formula);
			}

			return this;
		}
	}
}
