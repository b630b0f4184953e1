/*
 * Creates task pane data for an Excel workbook from a control type and a title.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace PolyWorksObmeVo.UI.TaskPane
{
    public interface ITaskPaneFactory
    {
        TaskPaneData Create(Type type, string title, Workbook wb);
    }
}
