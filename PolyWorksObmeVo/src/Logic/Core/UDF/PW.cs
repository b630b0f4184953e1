/*
 * Exposes Excel worksheet functions through Excel-DNA. Each public static method is registered
 * from its ExcelFunction attribute. It passes its arguments unchanged to the matching PWFormulas
 * method and returns that method's object as the cell value. The lookups widen step by step, from
 * project to piece, object, control and report table, so each function takes the IDs of every
 * enclosing level as well as its own.
 */
using System;
using PolyWorksObmeVo.Controller;
using PolyWorksObmeVo.Logic.Core;
using ExcelDna.Integration;
using PolyWorksObmeVo.Logic.Util;
using PolyWorksObmeVo.Logic.Core.UDF;
using Microsoft.Office.Interop.Excel;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Holds no state, and every method is static, so Excel-DNA can register the functions without
    /// creating an instance.
    /// </summary>
    public class PW
    {
        /// <summary>
        /// IsMacroType registers the function as a macro-sheet equivalent, which allows calls that
        /// a plain worksheet function may not make. All six functions here set it.
        /// </summary>
        [ExcelFunction(Description = "Retrieves the property of the specified project.", IsMacroType = true)]
        public static object PW_ProjectProperty(
            [ExcelArgument("Workspace ID")] string workspace,
            [ExcelArgument("Project ID")] string project,
            [ExcelArgument("Property name")] string property)
        {
            // The return type is object rather than string, so any value PWFormulas produces can
            // be placed in the cell as it is.
            return PWFormulas.PW_ProjectProperty(workspace, project, property);
           
        }

        [ExcelFunction(Description = "Retrieves the property of the specified piece", IsMacroType = true)]
        public static object PW_PieceProperty(
            [ExcelArgument("Workspace ID")] string workspaceID, 
            [ExcelArgument("Project ID")] string projectID, 
            [ExcelArgument("Piece ID")] string pieceID, 
            [ExcelArgument("Property ID")] string propertyID)
        {
            return PWFormulas.PW_PieceProperty(workspaceID, projectID, pieceID, propertyID);
        }

        [ExcelFunction(Description = "Retrieves the property of the specified object", IsMacroType = true)]
        public static object PW_ObjectProperty(
            [ExcelArgument("Workspace ID")] string workspaceID,
            [ExcelArgument("Project ID")] string projectID,
            [ExcelArgument("Piece ID")] string pieceID,
            [ExcelArgument("Object ID")] string object_,
            [ExcelArgument("Property name")] string propertyName)
        {
            // object_ has a trailing underscore because object is a C# keyword. Users see only the
            // ExcelArgument label.
            return PWFormulas.PW_ObjectProperty(workspaceID, projectID, pieceID, object_, propertyName);
        }

        [ExcelFunction(Description = "Retrieves the property of the specified control", IsMacroType = true)]
        public static object PW_ControlPropertyFromObject(
            [ExcelArgument("Workspace ID")] string workspaceID,
            [ExcelArgument("Project ID")] string projectID,
            [ExcelArgument("Piece ID")] string pieceID,
            [ExcelArgument("Object ID")] string object_,
            [ExcelArgument("Control ID")] string controlID,
            [ExcelArgument("Property ID")] string property)
        {
            return PWFormulas.PW_ControlPropertyFromObject(workspaceID, projectID, pieceID, object_, controlID, property);
        }

        /// <summary>
        /// IsHidden keeps this variant out of Excel's function wizard. A formula that names it
        /// directly still calls it.
        /// </summary>
        [ExcelFunction(Description = "Retrieves the property of the specified control", IsMacroType = true, IsHidden = true)]
        public static object PW_ControlPropertyFromControlView(
            [ExcelArgument("Workspace ID")] string workspace,
            [ExcelArgument("Project ID")] string project,
            [ExcelArgument("Piece ID")] string piece,
            [ExcelArgument("Control view ID")] string controlview,
            [ExcelArgument("Control ID")] string control,
            [ExcelArgument("Property ")] string property)
        {
            return PWFormulas.PW_ControlPropertyFromControlView(workspace, project, piece, controlview, control, property);


        }

        [ExcelFunction(Description = "Retrieves the property of the specified control", IsMacroType = true)]
        public static object PW_ReportTableValue(
            [ExcelArgument("Workspace ID")] string workspace,
            [ExcelArgument("Project ID")] string project,
            [ExcelArgument("Piece ID")] string piece,
            [ExcelArgument("Table ID")] string tableid,
            [ExcelArgument("Column index")] int colIndex,
            [ExcelArgument("Row index")] int rowIndex)
        {
            // colIndex and rowIndex are int parameters, so Excel-DNA converts the numeric cell
            // arguments before the call. Both indices are passed through as given, with no range
            // check at this level.
            return PWFormulas.PW_ReportTableValue(workspace, project, piece, tableid, colIndex, rowIndex);
        }
    }
}
