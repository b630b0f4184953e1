/*
 * Plain data models for an ID migration form. MigrationIdsFormModel holds the form's localized
 * texts, one MigrationIdPieceData row per entry, and flags that set which controls show and
 * whether conversion is enabled. Each row carries its own list of MigrationIdComboPiecesModel
 * choices and keeps the picked one in SelectedPiece. MigrationIdsFormLangModel only groups display
 * strings, and none of the types hold logic beyond constructor defaults.
 */
using System;
using System.Collections.Generic;

namespace PolyWorksObmeVo.Controller.Forms.Migration
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class MigrationIdsFormModel
    {
        public MigrationIdsFormLangModel Strings { get; set; }
        public List<MigrationIdPieceData> Data { get; set; }

        // Visible?
        public bool ShowConvertButton { get; set; }
        public bool ShowCancelButton { get; set; }
        public bool ShowProgress { get; set; }
        public bool ShowWarning { get; set; }

        // Enable Status ?
        public bool EnableConvertButton { get; set; }

        /// <summary>
        /// Both lists start non-null and empty, so callers can add rows and read Strings without
        /// null checks. Convert, cancel and the warning are visible at first, but convert is
        /// disabled and progress is hidden until other code changes these flags.
        /// </summary>
        public MigrationIdsFormModel()
        {
            this.Strings = new MigrationIdsFormLangModel();
            this.Data = new List<MigrationIdPieceData>();
            this.ShowConvertButton = true;
            this.ShowCancelButton = true;
            this.ShowProgress = false;
            this.ShowWarning = true;
            this.EnableConvertButton = false;
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class MigrationIdPieceData
    {
        public string PieceId { get; set; }
        public List<MigrationIdComboPiecesModel> PieceNames { get; set; }
        public string ProjectName { get; set; }
        public string SheetName { get; set; }
        public string FirstMatchFormula { get; set; }
        public string FirstMatchCell { get; set; }
        public string CellValue { get; set; }
        public MigrationIdComboPiecesModel SelectedPiece { get; set; }
        public string SnapId { get; set; }
        public string SnapSheet { get; set; }


        /// <summary>
        /// Sets nothing, so PieceNames, SelectedPiece and every string stay null until they are
        /// assigned.
        /// </summary>
        public MigrationIdPieceData()
        {

        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class MigrationIdComboPiecesModel
    {
        public string PieceId { get; set; }
        public string PieceName { get; set; }
        public string DefaultValue { get; set; }
        public string DefaultId { get; set; }

        /// <summary>
        /// DefaultId is "0" on a new instance, while the other three strings stay null.
        /// </summary>
        public MigrationIdComboPiecesModel()
        {
            DefaultId = "0";
        }

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class MigrationIdsFormLangModel
    {
        public string Title { get; set; }
        public string Messsage { get; set; }
        public string ColPieceId { get; set; }
        public string ColPieceName { get; set; }
        public string ColProjectName { get; set; }
        public string ColSheet { get; set; }
        public string ColFirstMatchFormula { get; set; }
        public string ColFirstMatchCell { get; set; }
        public string ColCellValue { get; set; }
        public string ColStatus { get; set; }
        public string Convert { get; set; }
        public string Cancel { get; set; }
        public string WarningPieceNotSelected { get; set; }
        public string Close { get; set; }
        public string SuccessMsg { get; set; }
        public string WarningNotConverted { get; set; }
        public string Stop { get; set; }
    }
}
