/*
 * Plain data objects shared by the multi-piece report dialog and its controller. They hold the
 * source selection with its warning flags, the list of candidate pieces with their destinations,
 * the event arguments the form raises, and the localized labels.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PolyWorksObmeVo.Controller.Forms
{
    public class ReportMultiPiecesData
    {
        public SourceInfoData SourceInfoData { get; set; }
        public NewPiecesData NewPiecesData { get; set; }

        public ReportMultiPiecesData()
        {
            SourceInfoData = new SourceInfoData();
            NewPiecesData = new NewPiecesData();
        }
    }

    public class SourceInfoData
    {
        public string SelectedCells { get; set; }

        public bool DisplayWarning { get; set; }

        /// <summary>
        /// Set when the source selection contains formulas.
        /// </summary>
        public bool RangeHasUDFs { get; set; }

        public SourceInfoData()
        {
            DisplayWarning = false; ;
        }
    }

    public class UpdateDestinationCellEvent
    {
        public int IndexPiece { get; set; }
        public string DestinationCellNewValue { get; set; }

        public UpdateDestinationCellEvent()
        { }
    }

    public class ConfirmEventParams
    {
        public string SelectedCells { get; set; }

        public ConfirmEventParams()
        { }
    }

    [ExcludeFromCodeCoverage]
    public class SelectedCellsEdited
    {
        public string SelectedCells { get; set; }

        public SelectedCellsEdited()
        {
        }
    }

    public class NewPiecesData
    {
        public List<PieceData> Pieces { get; set; }
        /// <summary>
        /// Index of the grid row whose destination is being picked, or -1 when no row is chosen.
        /// </summary>
        public int CurrentRow { get; set; }
        public bool RenamedPieces { get; set; }
        public string PreviousCell { get; set; }

        public NewPiecesData()
        {
            Pieces = new List<PieceData>();
            CurrentRow = -1;
            RenamedPieces = false;
        }
    }

    public class PieceData
    {
        public string PieceId { get; set; }
        /// <summary>
        /// Ticked rows are the only ones turned into replacements on confirm.
        /// </summary>
        public bool Selected { get; set; }
        public string AvailablePiece { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// DestinationCell is the top-left cell address used for the replacement. DestinationRange
        /// is the full block, and its size is kept when the top-left cell is moved.
        /// </summary>
        public string DestinationCell { get; set; }
        public string DestinationRange { get; set; }

        public PieceData()
        {
            DestinationRange = "()";
        }
    }

    public class MultiPieceCellLangModel
    {
        public string FormTitle { get; set; }
        public string LblSourceCells { get; set; }
        public string LblDestinationCells { get; set; }
        public string BtnAddCells { get; set; }
        public string BtnCancel { get; set; }
        public string BtnClose { get; set; }
        public string AvailablePieces { get; set; }
        public string DestinationCell { get; set; }
        public string ColumnStatus { get; set; }
        public string TooltipMsgDirectionByColumn { get; set; }
        public string TooltipMsgDirectionByRow { get; set; }
        public string LblWarningManyPieces { get; set; }
        public string LblWarningEmptyCells { get; set; }
        public string WarningValidRange { get; set; }
        public string WarningValidCells { get; set; }
        public string WarningOutOfRange { get; set; }
    }

    public class GridCellEvent
    {
        public int RowIndex { get; set; }
    }
}
