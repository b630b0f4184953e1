/*
 * Defines the columns of the dimensions grid and an abstract base that fills the grid and acts on
 * it. DimensionsHeaders gives each column a fixed Id and a localized header, and CreateColumns
 * returns them in display order. DimensionsGridLogic holds the current Context, a panel logic that
 * owns the DataTable, and a UDF builder. UpdateModel stores the context, clears the table, gets
 * rows from the subclass through GetRows and builds the table from them. Sorting, filtering and
 * UDF range work are handed to the panel, while the UDF text for a single cell comes from the
 * subclass's GetUDFFromTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Resources.Language;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Logic.UI.TaskPane;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.UI.Controls
{

    /// <summary>
    /// One ColumnModel per grid column; the Id is a fixed key and Name is the header text from the
    /// language resources.
    /// </summary>
    public class DimensionsHeaders
    {
        public ColumnModel CharNo { get; set; }
        public ColumnModel CharName { get; set; }
        public ColumnModel ObjectName { get; set; }
        public ColumnModel Control { get; set; }
        public ColumnModel Nom { get; set; }
        public ColumnModel Meas { get; set; }
        public ColumnModel Deviation { get; set; }
        public ColumnModel Test { get; set; }
        public ColumnModel TolUp { get; set; }
        public ColumnModel TolUpWarn { get; set; }
        public ColumnModel TolLoWarn { get; set; }
        public ColumnModel TolLo { get; set; }
        public ColumnModel PercentTol { get; set; }
        public ColumnModel OutTol { get; set; }
        public ColumnModel DimCSys { get; set; }
        public ColumnModel DimDataAlign { get; set; }
        public ColumnModel CustomProps { get; set; }
        public ColumnModel Note { get; set; }
        public ColumnModel MeasDateAndTime { get; set; }

        public DimensionsHeaders()
        {
            CharNo = new ColumnModel { Id = "CharNo", Name = language.RL0171 };
            CharName = new ColumnModel { Id = "CharName", Name = language.RL0172 };
            ObjectName = new ColumnModel { Id = "ObjectName", Name = language.RL0189 };
            Control = new ColumnModel { Id = "Control", Name = language.RL0184 };
            Nom = new ColumnModel { Id = "Nom", Name = language.RL0175 };
            Meas = new ColumnModel { Id = "Meas", Name = language.RL0176 };
            Deviation = new ColumnModel { Id = "Dev.Value", Name = language.RL0178 };
            Test = new ColumnModel { Id = "Test", Name = language.RL0181 };
            TolUp = new ColumnModel { Id = "Tol.Up", Name = language.RL0185 };
            TolUpWarn = new ColumnModel { Id = "Tol.UpWarn", Name = language.RL0186 };
            TolLoWarn = new ColumnModel { Id = "Tol.LoWarn", Name = language.RL0187 };
            TolLo = new ColumnModel { Id = "Tol.Lo", Name = language.RL0188 };
            PercentTol = new ColumnModel { Id = "PercentTol", Name = language.RL0179 };
            OutTol = new ColumnModel { Id = "OutTol", Name = language.RL0180 };
            DimCSys = new ColumnModel { Id = "DimCSys", Name = language.RL0173 };
            DimDataAlign = new ColumnModel { Id = "DimDataAlign", Name = language.RL0174 };
            // This is the only column given no Name, so its header text stays unset here.
            CustomProps = new ColumnModel { Id = "CustomProperties" };
            Note = new ColumnModel { Id = "Note", Name = language.RL0183 };
            MeasDateAndTime = new ColumnModel { Id = "MeasDateAndTime", Name = language.RL0182 };
        }

        /// <summary>
        /// Builds a new DimensionsHeaders on every call, so each caller gets its own ColumnModel
        /// objects. The list has 19 columns, starting with CharNo and ending with MeasDateAndTime.
        /// </summary>
        public static List<ColumnModel> CreateColumns()
        {
            var headers = new DimensionsHeaders();
            return new List<ColumnModel> {
                headers.CharNo, headers.CharName,
                headers.ObjectName, headers.Control, headers.Nom,
                headers.Meas, headers.Deviation, headers.Test, headers.TolUp,
                headers.TolUpWarn, headers.TolLoWarn, headers.TolLo,
                headers.PercentTol, headers.OutTol, headers.DimCSys,
                headers.DimDataAlign, headers.CustomProps, headers.Note,
                headers.MeasDateAndTime
            };
        }
    }
    /// <summary>
    /// Subclasses supply the rows and the single-cell UDF text, and everything else is handed to
    /// the panel logic. The class is also its own IUDFCreator for the table creator it builds.
    /// </summary>
    public abstract class DimensionsGridLogic: LogicBase, IUDFCreator
    {
        protected IUDFBuilder UDFBuilder { get; set; }

        public PWInspector.Common.Models.Context Context { get; set; }

        /// <summary>
        /// Reads the panel's DataTable directly; the setter throws away any value assigned to it.
        /// </summary>
        public DataTable Model { get => DimensionsPanel.DataTable; set { } }

        protected IDimensionsPanelLogic DimensionsPanel { get; set; }

        public DimensionsGridLogic()
        {
            // Hands this object, as an IUDFCreator, to the UDFTableCreator, so the panel's table
            // creator works with this grid's UDF creation.
            Init(new DimensionsPanelLogic(ReportWorkbook, new UDFTableCreator(this as IUDFCreator)), new UDFBuilder());
        }

        public DimensionsGridLogic(IReportWorkbook book) : base(book)
        {
            Init(new DimensionsPanelLogic(ReportWorkbook, new UDFTableCreator(this as IUDFCreator)), new UDFBuilder());
        }

        /// <summary>
        /// Uses the given panel logic and builder instead of creating DimensionsPanelLogic and
        /// UDFBuilder.
        /// </summary>
        public DimensionsGridLogic(IReportWorkbook book, IDimensionsPanelLogic logic, IUDFBuilder builder) : base(book)
        {
            Init(logic, builder);
        }

        private void Init(IDimensionsPanelLogic logic, IUDFBuilder builder)
        {
            DimensionsPanel = logic;
            UDFBuilder = builder;
            // Context starts as an empty Context until UpdateModel stores the caller's one.
            Context = new PWInspector.Common.Models.Context();
        }

        /// <summary>
        /// The context is stored before GetRows runs, so subclasses read the new context while
        /// building rows. The table is cleared before fetching, and cleared again if fetching or
        /// building fails, so the grid never keeps rows from an earlier context. The exception is
        /// then passed on.
        /// </summary>
        async public Task UpdateModel(string controlViewId, PWInspector.Common.Models.Context context)
        {
            try
            {
                Context = context;
                DimensionsPanel.ClearTable();
                var rows = await GetAllControls();
                DimensionsPanel.CreateTable(rows);
            }
            catch (Exception)
            {
                DimensionsPanel.ClearTable();
                throw;
            }
        }

        /// <summary>
        /// A null value is passed through as is; the panel decides what it means.
        /// </summary>
        public void Sort(bool? ascendent)
        {
            DimensionsPanel.Sort(ascendent);
        }

        public void SortAsNumber(bool? ascendent, String columnName)
        {
            DimensionsPanel.SortAsNumber(ascendent, columnName);
        }

        public async Task<List<DimensionRow>> GetAllControls()
        {
            return await GetRows();
        }

        /// <summary>
        /// Produces the grid rows for the current Context; UpdateModel reaches it through
        /// GetAllControls.
        /// </summary>
        protected abstract Task<List<DimensionRow>> GetRows();

        /// <summary>
        /// The row and column indexes are handed unchanged to the subclass, which builds the
        /// formula text for that one cell.
        /// </summary>
        public string CreateUDFFromCell(int indexRow, int indexColumn)
        {
            return GetUDFFromTable(indexRow, indexColumn);
        }

        protected abstract string GetUDFFromTable(int indexRow, int indexCol);

        /// <summary>
        /// Inserts the UDFs of a block of the grid; the column mapping and hidden-column flags go
        /// to the panel unchanged.
        /// </summary>
        public async Task InsertUDFRangeAsync(int indexRow, int indexCol, int numberRows, int numberCols, int[,] displayColumns, bool[] hiddelCols)
        {
            await DimensionsPanel.InsertUDFRangeAsync(indexRow, indexCol, numberRows, numberCols, displayColumns, hiddelCols);
        }

        /// <summary>
        /// Same arguments as InsertUDFRangeAsync, but the panel inserts the block transposed.
        /// </summary>
        public async Task InsertUDFRangeTransposedAsync(int indexRow, int indexCol, int numberRows, int numberCols, int[,] displayColumns, bool[] hiddenCols)
        {
            await DimensionsPanel.InsertUDFRangeTransposedAsync(indexRow, indexCol, numberRows, numberCols, displayColumns, hiddenCols);
        }

        /// <summary>
        /// Builds the same range of UDFs as text and returns it instead of inserting it.
        /// </summary>
        public string CreateUDFRangeAsString(int rowIndex, int colIndex, int rows, int cols, int[,] displayCols, bool[] hiddenCols)
        {
            return DimensionsPanel.CreateUDFRangeAsString(rowIndex, colIndex, rows, cols, displayCols, hiddenCols);
        }

        /// <summary>
        /// The filter text and how it is matched are left to the panel; ResetDimensionsFilter
        /// removes it again.
        /// </summary>
        public void SetModelFilter(string txtInput)
        {
            DimensionsPanel.SetModelFilter(txtInput);
        }

        public void ResetDimensionsFilter()
        {
            DimensionsPanel.ResetFilter();
        }
    }
}
