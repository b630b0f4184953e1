// Stand-in for the enumerations and event delegates of the Excel interop assembly
// (Microsoft.Office.Interop.Excel). Only the members the add-in names; values as in Excel.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlSYLK = 2,
        xlCSV = 6,
        xlDIF = 9,
        xlTemplate = 17,
        xlAddIn = 18,
        xlTextMac = 19,
        xlTextMSDOS = 21,
        xlCSVMac = 22,
        xlCSVWindows = 23,
        xlCSVMSDOS = 24,
        xlTextPrinter = 36,
        xlExcel5 = 39,
        xlUnicodeText = 42,
        xlHtml = 44,
        xlWebArchive = 45,
        xlXMLSpreadsheet = 46,
        xlExcel12 = 50,
        xlOpenXMLWorkbook = 51,
        xlOpenXMLWorkbookMacroEnabled = 52,
        xlOpenXMLTemplateMacroEnabled = 53,
        xlOpenXMLTemplate = 54,
        xlOpenXMLAddIn = 55,
        xlExcel8 = 56,
        xlOpenDocumentSpreadsheet = 60,
        xlOpenXMLStrictWorkbook = 61,
        xlCurrentPlatformText = -4158,
    }

    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }

    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

    public enum XlReferenceStyle { xlA1 = 1, xlR1C1 = -4150 }

    public enum XlDVType { xlValidateInputOnly = 0 }

    public enum XlDVAlertStyle { xlValidAlertStop = 1 }

    public enum XlFormatConditionOperator { xlBetween = 1 }

    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }

    public enum XlMousePointer { xlDefault = -4143, xlWait = 2 }

    public enum XlPasteType { xlPasteAll = -4104, xlPasteColumnWidths = 8 }

    public enum XlPasteSpecialOperation { xlPasteSpecialOperationNone = -4142 }

    /// <summary>The Type argument of Sheets.Add: a worksheet or a chart sheet.</summary>
    public enum XlSheetType { xlChart = -4109, xlWorksheet = -4167 }

    public delegate void AppEvents_NewWorkbookEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookOpenEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
    public delegate void AppEvents_WorkbookBeforeCloseEventHandler(Workbook Wb, ref bool Cancel);
    public delegate void AppEvents_WorkbookBeforeSaveEventHandler(Workbook Wb, bool SaveAsUI, ref bool Cancel);
    public delegate void WorkbookEvents_SheetActivateEventHandler(object Sh);
    public delegate void WorkbookEvents_NewSheetEventHandler(object Sh);
    public delegate void WorkbookEvents_SheetBeforeDeleteEventHandler(object Sh);
    public delegate void WorkbookEvents_AfterSaveEventHandler(bool Success);
    public delegate void WorkbookEvents_BeforeCloseEventHandler(ref bool Cancel);
    public delegate void DocEvents_SelectionChangeEventHandler(Range Target);
}
