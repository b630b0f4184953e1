/*
 * Tracks Excel cells whose formulas are being re-entered until each one reports back, raising
 * start, finish and timeout events around the process. ListenPendingRegistration records every
 * cell under a sheet/row/column key, starts a timer and rewrites each cell's formula through
 * ComExecution. As NotifyRegistration arrives for each cell, entries are removed and the timer is
 * restarted. OnFinish fires once nothing is pending, while OnTimeout fires whenever the timer
 * interval passes without a notification.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using PWInspectorCOM.Util;
using Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.Logic.Core {
    public class PendingRegistration : IPendingRegistration {

        public event EventHandler OnStart;
        public event EventHandler OnFinish;
        public event EventHandler OnTimeout;
        /// <summary>
        /// Number of NotifyRegistration calls a cell must receive before it stops being pending.
        /// </summary>
        private const int NotificationsPerRegistration = 1;
        private Dictionary<string, PendingUDF> Pending { get; set; }
        private int TimeoutNotification { get; set; }
        private DateTime? LastNotificationTime { get; set; }
        private System.Timers.Timer Timer { get; set; }
        private IComExecution ComExecution { get; set; }

        public PendingRegistration() {
            Pending = new Dictionary<string, PendingUDF>();
            // Interval in milliseconds, so the timeout is 10 seconds.
            TimeoutNotification = 10000;
            Timer = new System.Timers.Timer(TimeoutNotification);
            Timer.Elapsed += Timer_Elapsed;
            ComExecution = new ComExecution();
        }

        public void ListenPendingRegistration(List<PendingFormula> formulasPending, IPendingFormulaCreator creator = null) {
            Pending = new Dictionary<string, PendingUDF>();
            this.OnStart_();
            this.LastNotificationTime = null;

            foreach (var formula in formulasPending) {
                // Keys are built from the formula's Row and Column as given; the public query
                // methods add 1 to their indices to match them.
                this.AddPending(formula.SheetID, formula.Row, formula.Column, formula.Value);
            }

            // With nothing to wait for, OnFinish follows OnStart immediately and the timer is
            // never started.
            if (Pending.Count == 0) {
                if (Pending.Count == 0)
                    this.OnFinish_();
                return;
            }

            Timer.Start();
            Exception error = null;
            ComExecution.ExecuteWithFilter(() => {
                foreach (var formula in formulasPending) {
                    try {
                        var range = formula.Cell;
                        var value = range.Formula;
                        if (value is string && creator != null) {
                            value = creator.CreateString((string)value, formula);
                        }
                        // Writing the formula back, possibly rewritten by creator, is what makes
                        // the cell register again.
                        range.Formula = value;
                    } catch (COMException e) {
                        // Later cells are still processed; only the last COMException is rethrown
                        // after the loop.
                        error = e;
                    }

                }
            });

            if (error != null) {
                throw error;
            }
        }

        public bool IsRegistering(string sheetId, int indexRow, int indexCol) {
            // Indices are zero-based here, so sheet "S", row 0, column 2 gives key "[S]1,3".
            var pendingId = CreateId(sheetId, indexRow + 1, indexCol + 1);
            return Pending.ContainsKey(pendingId);
        }

        public object GetValuePreviousRegistration(string sheetId, int indexRow, int indexCol) {
            var pendingId = CreateId(sheetId, indexRow + 1, indexCol + 1);
            return Pending.ContainsKey(pendingId) ? Pending[pendingId].Value : null;
        }

        public void NotifyRegistration(string sheetId, int indexRow, int indexCol) {
            this.RemovePending(sheetId, indexRow + 1, indexCol + 1);

            // Stopping before restarting makes the timeout count from the latest notification
            // rather than from the start.
            Timer.Stop();
            if (Pending.Count == 0)
                this.OnFinish_();
            else
                Timer.Start();
        }

        private void AddPending(string sheetId, int row, int column, object value) {
            var id = CreateId(sheetId, row, column);
            // A duplicate cell keeps its first recorded value.
            if (!Pending.ContainsKey(id))
                Pending.Add(id, new PendingUDF() {
                    Value = value,
                    NotificationsReceived = 0
                });
        }

        private void RemovePending(string sheetId, int row, int column) {
            var id = CreateId(sheetId, row, column);
            if (Pending.ContainsKey(id)) {
                var value = Pending[id];
                value.NotificationsReceived++;
                // With one notification per registration, the first notification removes the
                // entry; unknown ids are ignored.
                if (value.NotificationsReceived == NotificationsPerRegistration)
                    Pending.Remove(id);
            }
        }
        private string CreateId(string sheetId, int row, int column) {
            return "[" + sheetId + "]" + row + "," + column;
        }

        private void OnStart_() {
            if (OnStart != null)
                OnStart(this, null);
        }

        private void OnFinish_() {
            if (OnFinish != null)
                OnFinish(this, null);
        }

        private void OnTimeout_() {
            if (OnTimeout != null)
                OnTimeout(this, null);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread and repeats each interval
        /// until stopped.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            this.OnTimeout_();
        }
    }
}
