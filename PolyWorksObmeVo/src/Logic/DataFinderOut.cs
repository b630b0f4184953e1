/*
 * Declares two plain data carriers: a progress snapshot holding a position, a total and the report
 * object just handled, and event arguments that carry one string.
 */
using System;
using LanroVel.Inspector;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Util;
using PWInspector.Common.Models;


namespace PolyWorksObmeVo.Logic
{
    public class ProgressUpdate
    {
        public int IndexProgress { get; set; }
        public int TotalProgress { get; set; }
        public IReportObject Current { get; set; }
    }

    public class ToolTipEventArgs : EventArgs
    {
        public string MyEventString { get; set; }

        public ToolTipEventArgs(string myString)
        {
            MyEventString = myString;
        }

    }
}
