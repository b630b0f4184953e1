// Stand-in for Excel's Range and Validation (Microsoft.Office.Interop.Excel): a rectangle of cells of
// an in-memory worksheet. COM indexed properties (Worksheet.Range[..], Range.Address[..]) are
// properties returning the small indexer types below; Variant results are dynamic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ExcelDna.Integration;

namespace Microsoft.Office.Interop.Excel
{
    public class Range : IEnumerable
    {
        /// <summary>
        /// Every column is taken as 48 points wide, so Left and Width never reflect a changed
        /// column width, unlike Excel, where each column keeps its own width.
        /// </summary>
        internal const double ColumnWidth = 48, DefaultRowHeight = 15;
        internal readonly Worksheet Sheet;
        internal readonly int Row1, Col1, Row2, Col2;
        private readonly char mode;

        /// <summary>mode: 'c' cells, 'r' rows, 'k' columns (what Count and foreach walk).</summary>
        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2, char mode = 'c')
        {
            Sheet = sheet;
            Row1 = Math.Min(row1, row2);
            Col1 = Math.Min(col1, col2);
            Row2 = Math.Max(row1, row2);
            Col2 = Math.Max(col1, col2);
            this.mode = mode;
        }

        private bool IsSingle => Row1 == Row2 && Col1 == Col2;

        /// <summary>Cells[row, column] relative to the top-left cell (1-based); with one index, the n-th cell, row or column.</summary>
        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex) - 1;
                if (ColumnIndex != null && ColumnIndex != Type.Missing)
                {
                    // A column index given as a letter such as "B" fails in Convert.ToInt32 here,
                    // while Excel's Cells accepts it.
                    int row = Row1 + i, col = Col1 + Convert.ToInt32(ColumnIndex) - 1;
                    return new Range(Sheet, row, col, row, col);
                }
                if (mode == 'r')
                {
                    return new Range(Sheet, Row1 + i, Col1, Row1 + i, Col2);
                }
                if (mode == 'k')
                {
                    return new Range(Sheet, Row1, Col1 + i, Row2, Col1 + i);
                }
                int width = Col2 - Col1 + 1;
                return new Range(Sheet, Row1 + i / width, Col1 + i % width, Row1 + i / width, Col1 + i % width);
            }
        }

        public AddressIndexer Address => new AddressIndexer(this);

        public Range Cells => new Range(Sheet, Row1, Col1, Row2, Col2);

        public Range Rows => new Range(Sheet, Row1, Col1, Row2, Col2, 'r');

        public Range Columns => new Range(Sheet, Row1, Col1, Row2, Col2, 'k');

        public int Row => Row1;

        public int Column => Col1;

        public int Count => mode == 'r' ? Row2 - Row1 + 1 : mode == 'k' ? Col2 - Col1 + 1 : (Row2 - Row1 + 1) * (Col2 - Col1 + 1);

        public Worksheet Worksheet => Sheet;

        public dynamic Parent => Sheet;

        public double Left => (Col1 - 1) * ColumnWidth;

        public double Top => (Row1 - 1) * DefaultRowHeight + Sheet.RowHeights.Where(h => h.Key < Row1).Sum(h => h.Value - DefaultRowHeight);

        /// <summary>The rows' height in points (null when they differ); setting it sets every row's.</summary>
        public dynamic RowHeight
        {
            get
            {
                var custom = Sheet.RowHeights.Where(h => h.Key >= Row1 && h.Key <= Row2).Select(h => h.Value).ToList();
                var heights = custom.Concat(custom.Count < Row2 - Row1 + 1 ? new[] { DefaultRowHeight } : new double[0]).Distinct().ToList();
                return heights.Count == 1 ? heights[0] : (double?)null;
            }
            set
            {
                for (int r = Row1; r <= Row2; r++)
                {
                    Sheet.RowHeights[r] = (double)value;
                }
                Sheet.Touch();
            }
        }

        public double Width => (Col2 - Col1 + 1) * ColumnWidth;

        public double Height => (Row2 - Row1 + 1) * DefaultRowHeight + Sheet.RowHeights.Where(h => h.Key >= Row1 && h.Key <= Row2).Sum(h => h.Value - DefaultRowHeight);

        /// <summary>The formula, or the constant as text ("" when empty); object[,] for several cells.</summary>
        public dynamic Formula
        {
            get => Read(c => c?.Formula ?? DisplayText(c?.Value));
            set => Write(value);
        }

        /// <summary>The value (an error as its COM code); object[,] for several cells.</summary>
        public dynamic Value
        {
            get => Read(c => ToCom(c?.Value));
            set => Write(value);
        }

        public void set_Value(object RangeValueDataType, object value) => Write(value);

        /// <summary>The top-left cell's value as shown.</summary>
        public dynamic Text => DisplayText(Sheet.GetCell(Row1, Col1)?.Value);

        /// <summary>true / false, or null when the cells differ.</summary>
        public dynamic HasFormula => All(c => Sheet.GetCell(c.Row1, c.Col1)?.Formula != null);

        /// <summary>true / false, or null when only some cells are merged; setting it merges or unmerges.</summary>
        public dynamic MergeCells
        {
            get => All(c => Sheet.MergeAreaOf(c.Row1, c.Col1) != null);
            set
            {
                Sheet.Merges.RemoveAll(m => m.Intersects(this));
                if (value == true)
                {
                    foreach (Range cell in this)
                    {
                        if (cell.Row1 != Row1 || cell.Col1 != Col1)
                        {
                            Sheet.CellMap.Remove(Worksheet.Key(cell.Row1, cell.Col1));
                        }
                    }
                    Sheet.Merges.Add(Cells);
                }
                Sheet.Touch();
            }
        }

        /// <summary>The merged area holding this range, or the range itself.</summary>
        public Range MergeArea
        {
            get
            {
                var area = Sheet.MergeAreaOf(Row1, Col1);
                return area != null && area.Contains(Row2, Col2) ? area.Cells : this;
            }
        }

        public Validation Validation => new Validation(this);

        /// <summary>Copies to Destination, or onto the host's clipboard for PasteSpecial / Worksheet.Paste.</summary>
        public dynamic Copy(object Destination = null)
        {
            Sheet.App.Clipboard = this;
            if (Destination is Range destination)
            {
                destination.PasteSpecial();
            }
            return true;
        }

        /// <summary>Pastes the clipboard's range here: xlPasteAll copies contents, merges and validation; column widths are not kept.</summary>
        public dynamic PasteSpecial(XlPasteType Paste = XlPasteType.xlPasteAll, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone,
            object SkipBlanks = null, object Transpose = null)
        {
            var source = Sheet.App.Clipboard as Range ?? throw new InvalidOperationException("PasteSpecial method of Range class failed: nothing copied.");
            // Paste types other than xlPasteAll do nothing but still return true, and Operation,
            // SkipBlanks and Transpose are ignored; Excel applies each of them, and
            // xlPasteColumnWidths copies the widths.
            if (Paste != XlPasteType.xlPasteAll)
            {
                return true;
            }
            Sheet.App.Host.Invoke(() =>
            {
                int dr = Row1 - source.Row1, dc = Col1 - source.Col1;
                var cells = source.Sheet.CellsIn(source);
                var merges = source.Sheet.Merges.Where(m => source.Contains(m.Row1, m.Col1)).ToList();
                var target = new Range(Sheet, Row1, Col1, source.Row2 + dr, source.Col2 + dc);
                Sheet.Merges.RemoveAll(m => m.Intersects(target));
                foreach (var (row, col, _) in Sheet.CellsIn(target))
                {
                    Sheet.CellMap.Remove(Worksheet.Key(row, col));
                }
                foreach (var m in merges)
                {
                    Sheet.Merges.Add(new Range(Sheet, m.Row1 + dr, m.Col1 + dc, m.Row2 + dr, m.Col2 + dc));
                }
                foreach (var (row, col, cell) in cells)
                {
                    var copy = Sheet.GetOrAddCell(row + dr, col + dc);
                    copy.Validation = cell.Validation?.Copy();
                    copy.Value = cell.Value;
                    // The formula text is copied unchanged, whereas Excel shifts its relative
                    // references by the paste offset.
                    copy.Formula = cell.Formula;
                    if (cell.Formula != null)
                    {
                        Sheet.App.Calculation.Compute(Sheet, row + dr, col + dc);
                    }
                }
                Sheet.Touch();
            });
            return true;
        }

        /// <summary>Selects the range on its (active) sheet and raises SelectionChange.</summary>
        public dynamic Select()
        {
            Sheet.App.Host.Invoke(() => Sheet.SelectRange(this));
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            if (mode == 'r')
            {
                return Enumerable.Range(Row1, Row2 - Row1 + 1).Select(r => new Range(Sheet, r, Col1, r, Col2)).GetEnumerator();
            }
            if (mode == 'k')
            {
                return Enumerable.Range(Col1, Col2 - Col1 + 1).Select(c => new Range(Sheet, Row1, c, Row2, c)).GetEnumerator();
            }
            return Enumerable.Range(Row1, Row2 - Row1 + 1).SelectMany(r => Enumerable.Range(Col1, Col2 - Col1 + 1).Select(c => new Range(Sheet, r, c, r, c))).GetEnumerator();
        }

        // ----- helpers -----

        internal bool Contains(int row, int column) => row >= Row1 && row <= Row2 && column >= Col1 && column <= Col2;

        internal bool Intersects(Range other) => other.Row1 <= Row2 && other.Row2 >= Row1 && other.Col1 <= Col2 && other.Col2 >= Col1;

        private IEnumerable<Range> CellList => this.Cells.Cast<Range>();

        private dynamic All(Func<Range, bool> test)
        {
            bool any = false, all = true;
            foreach (var cell in CellList)
            {
                bool ok = test(cell);
                any |= ok;
                all &= ok;
            }
            return all ? true : any ? (bool?)null : false;
        }

        private object Read(Func<Cell, object> read)
        {
            if (IsSingle)
            {
                return read(Sheet.GetCell(Row1, Col1));
            }
            var values = (object[,])Array.CreateInstance(typeof(object), new[] { Row2 - Row1 + 1, Col2 - Col1 + 1 }, new[] { 1, 1 });
            for (int r = Row1; r <= Row2; r++)
            {
                for (int c = Col1; c <= Col2; c++)
                {
                    values[r - Row1 + 1, c - Col1 + 1] = read(Sheet.GetCell(r, c));
                }
            }
            return values;
        }

        /// <summary>Enters the value (or one value per cell from an array) as if typed, and computes formulas.</summary>
        private void Write(object value)
        {
            Sheet.App.Host.Invoke(() =>
            {
                // Clearing walks the stored cells only, so a whole column or sheet can be cleared.
                foreach (var cell in value == null ? Sheet.CellsIn(this).Select(x => new Range(Sheet, x.Row, x.Column, x.Row, x.Column)) : CellList)
                {
                    var area = Sheet.MergeAreaOf(cell.Row1, cell.Col1);
                    if (area != null && (area.Row1 != cell.Row1 || area.Col1 != cell.Col1))
                    {
                        continue;
                    }
                    var item = value is Array array && array.Rank == 2
                        ? array.GetValue(array.GetLowerBound(0) + cell.Row1 - Row1, array.GetLowerBound(1) + cell.Col1 - Col1)
                        : value;
                    Enter(cell.Row1, cell.Col1, item);
                }
                Sheet.Touch();
            });
        }

        private void Enter(int row, int col, object input)
        {
            var cell = Sheet.GetOrAddCell(row, col);
            cell.Formula = null;
            cell.Value = null;
            switch (input)
            {
                case null:
                    break;
                case string s when s.Length > 1 && s[0] == '=':
                    cell.Formula = s;
                    break;
                // Only invariant-culture numbers are converted, so text such as "TRUE" or "10%"
                // stays a string here; Excel enters it as typed, giving a boolean or the number
                // 0.1.
                case string s when double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var number):
                    cell.Value = number;
                    break;
                case string s:
                    cell.Value = s.Length == 0 ? null : s;
                    break;
                case ErrorWrapper e:
                    cell.Value = (ExcelError)(e.ErrorCode - ErrorBase);
                    break;
                case bool _:
                case DateTime _:
                case ExcelError _:
                    cell.Value = input;
                    break;
                default:
                    cell.Value = Convert.ToDouble(input, CultureInfo.InvariantCulture);
                    break;
            }
            Sheet.App.Calculation.Compute(Sheet, row, col);
        }

        /// <summary>The COM code of Excel's first error value (#NULL!); ExcelError values are added to it.</summary>
        internal const int ErrorBase = -2146826288;

        private static object ToCom(object value) => value is ExcelError e ? (object)(ErrorBase + (int)e) : value;

        internal static string DisplayText(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case double d:
                    // Numbers are shown without any number format, unlike Excel's Text, which
                    // applies the cell's format and the column width.
                    return d.ToString(CultureInfo.InvariantCulture);
                case bool b:
                    return b ? "TRUE" : "FALSE";
                case ExcelError e:
                    return ErrorText(e);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        internal static string ErrorText(ExcelError e)
        {
            switch (e)
            {
                case ExcelError.ExcelErrorNull: return "#NULL!";
                case ExcelError.ExcelErrorDiv0: return "#DIV/0!";
                case ExcelError.ExcelErrorValue: return "#VALUE!";
                case ExcelError.ExcelErrorRef: return "#REF!";
                case ExcelError.ExcelErrorName: return "#NAME?";
                case ExcelError.ExcelErrorNum: return "#NUM!";
                case ExcelError.ExcelErrorNA: return "#N/A";
                default: return "#GETTING_DATA";
            }
        }

        internal static string ColumnName(int column)
        {
            var name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        /// <summary>Parses "A1", "$A$1", "A1:B2" or "Sheet!A1:B2" into corners (row1, col1, row2, col2).</summary>
        internal static int[] ParseA1(string address)
        {
            // Only A1-style cells or rectangles parse, and a failure throws ArgumentException;
            // Excel also accepts defined names and whole columns or rows such as "A:A", and
            // reports a bad address as a COMException.
            var match = Regex.Match(address.Substring(address.LastIndexOf('!') + 1),
                @"^\$?([A-Za-z]{1,3})\$?(\d+)(?::\$?([A-Za-z]{1,3})\$?(\d+))?$");
            if (!match.Success)
            {
                throw new ArgumentException("Not a cell address: " + address);
            }
            int Col(string letters) => letters.ToUpperInvariant().Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            int r1 = int.Parse(match.Groups[2].Value), c1 = Col(match.Groups[1].Value);
            return match.Groups[3].Success ? new[] { r1, c1, int.Parse(match.Groups[4].Value), Col(match.Groups[3].Value) } : new[] { r1, c1, r1, c1 };
        }
    }

    /// <summary>Worksheet.Range[Cell1, Cell2]: an address, or the rectangle spanning two addresses or ranges.</summary>
    public class RangeIndexer
    {
        private readonly Worksheet sheet;

        internal RangeIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2 = null]
        {
            get
            {
                var a = Corners(Cell1);
                var b = Cell2 == null || Cell2 == Type.Missing || Cell2 == System.Reflection.Missing.Value ? a : Corners(Cell2);
                return new Range(sheet, Math.Min(a[0], b[0]), Math.Min(a[1], b[1]), Math.Max(a[2], b[2]), Math.Max(a[3], b[3]));
            }
        }

        private static int[] Corners(object cell) => cell is Range r ? new[] { r.Row1, r.Col1, r.Row2, r.Col2 } : Range.ParseA1((string)cell);
    }

    /// <summary>Range.Address[RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo].</summary>
    public class AddressIndexer
    {
        private readonly Range range;

        internal AddressIndexer(Range range)
        {
            this.range = range;
        }

        public string this[object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null]
        {
            get
            {
                bool rowAbs = !(RowAbsolute is bool r) || r, colAbs = !(ColumnAbsolute is bool c) || c;
                // In R1C1 style the address is always absolute and RelativeTo is ignored; Excel
                // writes the relative parts as R[n]C[n] when RowAbsolute or ColumnAbsolute is
                // false.
                string Cell(int row, int col) => ReferenceStyle == XlReferenceStyle.xlR1C1
                    ? "R" + row + "C" + col
                    : (colAbs ? "$" : "") + Range.ColumnName(col) + (rowAbs ? "$" : "") + row;
                var address = Cell(range.Row1, range.Col1);
                if (range.Row2 != range.Row1 || range.Col2 != range.Col1)
                {
                    address += ":" + Cell(range.Row2, range.Col2);
                }
                if (External is bool external && external)
                {
                    var prefix = "[" + ((Workbook)range.Sheet.Parent).Name + "]" + range.Sheet.Name;
                    // Only a space triggers the quotes here, while Excel also quotes workbook or
                    // sheet names holding other characters such as a hyphen.
                    address = (prefix.Contains(" ") ? "'" + prefix + "'" : prefix) + "!" + address;
                }
                return address;
            }
        }

        public static implicit operator string(AddressIndexer address) => address[true, true];

        public override string ToString() => this[true, true];
    }

    /// <summary>The data validation of a range's cells (the input message the add-in shows).</summary>
    public class Validation
    {
        private readonly Range range;

        internal Validation(Range range)
        {
            this.range = range;
        }

        internal class Data
        {
            public XlDVType Type;
            public object AlertStyle, Operator, Formula1, Formula2;
            public string InputTitle, InputMessage;
            public bool ShowInput = true;

            public Data Copy() => (Data)MemberwiseClone();
        }

        private IEnumerable<Cell> Cells => range.Cells.Cast<Range>().Select(c => range.Sheet.GetOrAddCell(c.Row1, c.Col1));

        private Data First => range.Sheet.GetCell(range.Row1, range.Col1)?.Validation ?? throw new COMException("The range has no validation.");

        public void Add(XlDVType Type, object AlertStyle = null, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            foreach (var cell in Cells)
            {
                cell.Validation = new Data { Type = Type, AlertStyle = AlertStyle, Operator = Operator, Formula1 = Formula1, Formula2 = Formula2 };
            }
            range.Sheet.Touch();
        }

        public void Delete()
        {
            foreach (var (_, _, cell) in range.Sheet.CellsIn(range))
            {
                cell.Validation = null;
            }
            range.Sheet.Touch();
        }

        public XlDVType Type => First.Type;

        public string InputTitle { get => First.InputTitle; set => Set(d => d.InputTitle = value); }

        public string InputMessage { get => First.InputMessage; set => Set(d => d.InputMessage = value); }

        public bool ShowInput { get => First.ShowInput; set => Set(d => d.ShowInput = value); }

        private void Set(Action<Data> set)
        {
            foreach (var cell in Cells)
            {
                set(cell.Validation ?? throw new COMException("The range has no validation."));
            }
        }
    }
}
