/*
 * Narrows formulas in two passes: first to those whose cell range falls in the selected range,
 * then to those belonging to the workbook's active workspace and project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PWInspector.Common.Models;
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Logic.UI.Forms
{
    /// <summary>
    /// Filter Formula by Range and Project
    /// </summary>
    internal class FormulaFilterByRangeAndProject : IFormulaFilter
    {
        private RangeSelection Range { get; set; }

        private WorkbookContext WbContext { get; set; }

        public FormulaFilterByRangeAndProject(RangeSelection range, WorkbookContext wbContext)
        {
            Range = range;
            WbContext = wbContext;

        }

        public List<IFormula> Filter(List<IFormula> formulas)
        {
            // Passes the cell's first and last column and row, so a multi-cell formula is tested
            // by its whole extent.
            formulas = formulas.Where(e => Range.Contains(e.Cell.ColumnFirst, e.Cell.RowFirst, e.Cell.ColumnLast, e.Cell.RowLast)).ToList();

            // Rebuilt on every Filter call from the currently active workspace and project, with
            // ids, names and full path, so formulas that refer to either an id or a name can be
            // compared.
            var projectContext = new Context()
            {
                Project = WbContext.ActiveProject.Id,
                ProjectName = WbContext.ActiveProject.Name,
                Workspace = WbContext.ActiveWorkspace.Id,
                WorkspaceName = WbContext.ActiveWorkspace.Name,
                WorkspaceFullPath = WbContext.ActiveWorkspace.FullPath
            };

            formulas = formulas.Where(e => projectContext.IsProjectContext(e.Context.WorkspaceIdOrName, e.Context.ProjectIdOrName)).ToList();

            return formulas;
        }
    }
}
