/*
 * Drives the save prompts around a workbook. DefaultSaveExcel repeatedly asks Yes, No or Cancel
 * until the workbook counts as saved or the caller's cancel flag is set. ShowUnsavedExcel asks
 * once and then offers Save As. Both of them reach SaveAsExcel, which shows a save window fed by
 * the format filter table and then either exports a fixed-format copy or calls SaveAs. The file
 * service and dialog are either injected or built from the view factory. Only the view-factory
 * constructor sets Views.
 */
namespace PolyWorksObmeVo.Util
{
    using Microsoft.Office.Interop.Excel;
    using PolyWorksObmeVo.Controller.Factory;
    using PolyWorksObmeVo.Controller.Forms;
    using PolyWorksObmeVo.Resources.Language;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    public class ExcelSaveUtil : IExcelSaveUtil
    {
        private IFileService FileService { get; set; }

        private ICustomDialog Dialog { get; set; }

        private IViewFactory Views { get; set; }

        /// <summary>
        /// Keys are typed object because they mix XlFileFormat and XlFixedFormatType values. Each
        /// value is a dialog filter in the form "description|pattern".
        /// </summary>
        private static readonly Dictionary<object, string> _ExcelSaveFilter = new Dictionary<object, string>
            { { XlFileFormat.xlOpenXMLWorkbook, "Excel Workbook(*.xlsx)|*.xlsx" }
            , { XlFileFormat.xlOpenXMLWorkbookMacroEnabled, "Excel Macro-Enabled Workbook (*.xlsm)|*.xlsm" }
            , { XlFileFormat.xlExcel12, "Excel Binary Workbook (*.xlsb)|*.xlsb" }
            , { XlFileFormat.xlExcel8, "Excel 97-2003 Workbook (*.xls)|*.xls" }
            , { XlFileFormat.xlCSVWindows, "CSV (Windows) (*.csv)|*.csv" }
            , { XlFileFormat.xlWebArchive, "Single File Web Page (*.mht;*.mhtml)|*.mht;*.mhtml" }
            , { XlFileFormat.xlHtml, "Web Page (*.htm;*.html)|*.htm;*.html" }
            , { XlFileFormat.xlOpenXMLTemplate, "Excel Template (*.xltx)|*.xltx" }
            , { XlFileFormat.xlOpenXMLTemplateMacroEnabled, "Excel Macro-Enabled Template (*.xltm)|*.xltm" }
            , { XlFileFormat.xlTemplate, "Excel 97-2003 Template (*.xlt)|*.xlt" }
            , { XlFileFormat.xlCurrentPlatformText, "Text (Tab delimited) (*.txt)|*.txt" }
            , { XlFileFormat.xlUnicodeText, "Unicode Text (*.txt)|*.txt" }
            , { XlFileFormat.xlXMLSpreadsheet, "XML Spreadsheet 2003 (*.xml)|*.xml" }
            , { XlFileFormat.xlExcel5, "Microsoft Excel 5.0/95 Workbook (*.xls)|*.xls" }
            , { XlFileFormat.xlCSV, "CSV (Comma delimited) (*.csv)|*.csv" }
            , { XlFileFormat.xlTextPrinter, "Formatted Text (Space delimited) (*.prn)|*.prn" }
            , { XlFileFormat.xlTextMac, "Text (Macintosh) (*.txt)|*.txt" }
            , { XlFileFormat.xlTextMSDOS, "Text (MS-DOS) (*.txt)|*.txt" }
            , { XlFileFormat.xlCSVMac, "CSV (Macintosh) (*.csv)|*.csv" }
            , { XlFileFormat.xlCSVMSDOS, "CSV (MS-DOS) (*.csv)|*.csv" }
            , { XlFileFormat.xlDIF, "DIF (Data Interchange Format) (*.dif)|*.dif" }
            , { XlFileFormat.xlSYLK, "SYLK (Symbolic Link) (*.slk)|*.slk" }
            , { XlFileFormat.xlOpenXMLAddIn, "Excel Add-in (*.xlam)|*.xlam" }
            , { XlFileFormat.xlAddIn, "Excel 97-2003 Add-in (*.xla)|*.xla" }
            , { XlFixedFormatType.xlTypePDF, "PDF (*.pdf)|*.pdf" }
            , { XlFixedFormatType.xlTypeXPS, "XPS Document (*.xps)|*.xps" }
            , { XlFileFormat.xlOpenXMLStrictWorkbook, "Strict Open XML Spreadsheet (*.xlsx)|*.xlsx" }
            , { XlFileFormat.xlOpenDocumentSpreadsheet, "OpenDocument Spreadsheet (*.ods)|*.ods" } };

        public ExcelSaveUtil(IViewFactory view)
        {
            this.FileService = new FileService();
            this.Dialog = view.CreateCustomDialog();
            this.Views = view;
        }

        public ExcelSaveUtil(IFileService fileService, ICustomDialog dialog)
        {
            this.FileService = fileService;
            this.Dialog = dialog;
        }

        /// <summary>
        /// The cancel flag is passed by reference. It is both read as a stop condition and set when
        /// the user picks Cancel.
        /// </summary>
        public void DefaultSaveExcel(Workbook wb, ref bool cancel)
        {
            try
            {
                // A name that is not an absolute URI makes the Uri constructor throw; the
                // exception is swallowed and the prompt loop still runs. A non-file URI or a
                // shared workbook returns without any prompt.
                if (!new Uri(wb.FullName).IsFile)
                {
                    return;
                }

                if (wb.MultiUserEditing)
                {
                    return;
                }
            }
            catch (Exception)
            {
            }

            // Unless Yes takes the in-use branch, the loop re-checks wb.Saved after each answer.
            // The prompt therefore reappears after a cancelled Save As window or a fixed-format
            // export, which leaves the workbook unsaved.
            while (!wb.Saved && !cancel)
            {
                DialogResponse response = this.ShowMessageDialogSave();

                if (response == DialogResponse.YES)
                {
                    // Exists is checked first because IsInUse also reports true for a missing
                    // file.
                    if (this.FileService.Exists(wb.FullName) && this.FileService.IsInUse(wb.FullName))
                    {
                        this.SaveExcel(wb);
                        return;
                    }
                    else
                    {
                        this.SaveAsExcel(wb);
                    }
                }
                else if (response == DialogResponse.NO)
                {
                    // Marking the workbook saved discards its changes and ends the loop.
                    wb.Saved = true;
                }
                else if (response == DialogResponse.Cancel)
                {
                    cancel = true;
                }
            }
        }

        /// <summary>
        /// The result is true when the file already exists and is in use. Otherwise it reports
        /// whether the Save As succeeded, and it is false if the user declines.
        /// </summary>
        public void ShowUnsavedExcel(Workbook wb, ref bool result)
        {
            if (this.FileService.Exists(wb.FullName) && this.FileService.IsInUse(wb.FullName))
            {
                result = true;
                return;
            }

            string title = language.RL0077;
            string text = language.RL0084;
            if (this.Dialog.ShowMessageBox(title, text) == DialogResponse.YES)
            {
                result = this.SaveAsExcel(wb);
            }
            else
            {
                result = false;
            }
        }

        /// <summary>
        /// Returns true after an export or a successful SaveAs. It returns false if the window is
        /// cancelled or SaveAs throws.
        /// </summary>
        private bool SaveAsExcel(Workbook wb)
        {
            // These strings are used only for the failure message box, which receives the message
            // first and the title second.
            string title = language.RL0153;
            string message = language.RL0210;
            SaveDialogResult response = this.Dialog.ShowExcelSaveWindow(wb.FullName, _ExcelSaveFilter);
            if (response.Result == DialogResponse.YES)
            {
                string saveLocation = response.File;

                // An existing target is deleted only when it can be opened exclusively; a locked
                // target is left in place.
                if (this.FileService.Exists(saveLocation) && !this.FileService.IsInUse(saveLocation))
                {
                    this.FileService.Delete(saveLocation);
                }

                object selectedFormat = response.Format;

                // The FullName check also accepts an enum of the same name whose Type object
                // differs.
                if (selectedFormat.GetType() == typeof(XlFixedFormatType) || selectedFormat.GetType().FullName == typeof(XlFixedFormatType).FullName)
                {
                    wb.ExportAsFixedFormat((XlFixedFormatType)selectedFormat, saveLocation);

                    // ExportAsFixedFormat writes a copy only, so the workbook keeps its unsaved state.
                }
                else if (selectedFormat.GetType() == typeof(XlFileFormat) || selectedFormat.GetType().FullName == XlFileFormat.xlOpenXMLWorkbook.GetType().FullName)
                {
                    try
                    {
                        // The save keeps the current access mode. An exception is logged, reported
                        // to the user and turned into false.
                        wb.SaveAs(saveLocation, selectedFormat, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, XlSaveAsAccessMode.xlNoChange, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                        wb.Save();
                    }
                    catch (Exception e)
                    {
                        Log.LogEntry(e);
                        this.Dialog.ShowMessageBox_Custom(message, title);
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Setting Saved again makes the workbook count as saved after the in-place save.
        /// </summary>
        private void SaveExcel(Workbook wb)
        {
            wb.Save();
            wb.Saved = true;
        }

        /// <summary>
        /// Returns the user's Yes, No or Cancel choice, shown under the caption "Microsoft Excel".
        /// </summary>
        private DialogResponse ShowMessageDialogSave()
        {
            string message = language.RL0088;
            return this.Dialog.ShowMessageBoxCancel(message, "Microsoft Excel");
        }
    }
}
