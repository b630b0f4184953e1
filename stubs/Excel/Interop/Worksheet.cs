// Stand-in for Excel's sheets and what they hold (Microsoft.Office.Interop.Excel): _Worksheet,
// Worksheet (cells, merged areas, validation, selection, custom properties, pictures and shapes),
// Chart (a chart sheet, empty), held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Stores each sheet's cells sparsely by row and column, with merged areas, pictures and the
    /// selection alongside, and sends public actions through the application's host before marking
    /// the workbook changed. Unlike Excel, pictures are the only shapes and drawing objects, and
    /// copying goes to the host's clipboard rather than the system clipboard.
    /// </summary>
    public interface _Worksheet
    {
        string Name { get; set; }
        dynamic Parent { get; }
        Range Cells { get; }
        Range Rows { get; }
        Range UsedRange { get; }
        Shapes Shapes { get; }
        CustomProperties CustomProperties { get; }
        dynamic Pictures(object Index = null);
        void Activate();
        void Delete();
        void Paste(object Destination = null, object Link = null);
    }

    /// <summary>One cell's content: a constant (double, string, bool, DateTime or ExcelError) or a formula and its result.</summary>
    internal class Cell
    {
        public object Value;
        public string Formula;
        public Validation.Data Validation;
    }

    public class Worksheet : _Worksheet
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        private static readonly Dictionary<IntPtr, Worksheet> ids = new Dictionary<IntPtr, Worksheet>();
        private static int lastId;
        private readonly Workbook workbook;
        private string name;

        internal Worksheet(Workbook workbook, string name)
        {
            this.workbook = workbook;
            this.name = name;
            lock (ids)
            {
                SheetId = new IntPtr(++lastId);
                ids[SheetId] = this;
            }
            ActiveCell = new Range(this, 1, 1, 1, 1);
            Selection = ActiveCell;
        }

        internal IntPtr SheetId { get; }
        internal Application App => workbook.Application;
        internal readonly Dictionary<long, Cell> CellMap = new Dictionary<long, Cell>();
        internal readonly List<Range> Merges = new List<Range>();
        internal readonly List<Picture> PictureList = new List<Picture>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal object Selection { get; set; }
        internal Range ActiveCell { get; set; }

        public string Name
        {
            get => name;
            set
            {
                // Only duplicates are refused here; Excel also rejects names longer than 31
                // characters or containing characters such as : \ / ? * [ ], and it throws a
                // COMException rather than an ArgumentException.
                if (workbook.SheetList.Any(s => s != this && string.Equals(Workbook.SheetName(s), value, StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ArgumentException("That name is already taken.");
                }
                name = value;
                workbook.Saved = false;
                App.Changed();
            }
        }

        public dynamic Parent => workbook;

        public int Index => workbook.SheetList.IndexOf(this) + 1;

        public Range Cells => new Range(this, 1, 1, MaxRows, MaxColumns);

        /// <summary>All rows: Rows[n] is row n.</summary>
        public Range Rows => new Range(this, 1, 1, MaxRows, MaxColumns, 'r');

        /// <summary>Range["A1"], Range["A1:B2"], Range["A1", "B2"], Range[cell1, cell2].</summary>
        public RangeIndexer Range => new RangeIndexer(this);

        /// <summary>From the first to the last row and column holding something ($A$1 when empty).</summary>
        public Range UsedRange
        {
            get
            {
                // Excel's UsedRange also counts cells that carry only formatting; here only
                // values, formulas, validation and merged areas count.
                var used = CellsIn(Cells).Where(x => x.Cell.Value != null || x.Cell.Formula != null || x.Cell.Validation != null).ToList();
                var rows = used.Select(x => x.Row).Concat(Merges.SelectMany(m => new[] { m.Row1, m.Row2 })).ToList();
                var cols = used.Select(x => x.Column).Concat(Merges.SelectMany(m => new[] { m.Col1, m.Col2 })).ToList();
                return rows.Count == 0 ? new Range(this, 1, 1, 1, 1) : new Range(this, rows.Min(), cols.Min(), rows.Max(), cols.Max());
            }
        }

        public Shapes Shapes => new Shapes(this);

        public CustomProperties CustomProperties { get; } = new CustomProperties();

        public event DocEvents_SelectionChangeEventHandler SelectionChange;

        /// <summary>All pictures (no index), or one by 1-based index or name.</summary>
        public dynamic Pictures(object Index = null)
        {
            var all = new Pictures(this, PictureList.ToList());
            return Index == null || Index == Type.Missing || Index == System.Reflection.Missing.Value ? all : all.Item(Index);
        }

        public void Activate() => App.Host.Invoke(() => workbook.ActivateSheet(this));

        /// <summary>Raises SheetBeforeDelete, then removes the sheet (the last one cannot be deleted).</summary>
        public void Delete()
        {
            App.Host.Invoke(() =>
            {
                if (workbook.SheetList.Count == 1)
                {
                    throw new InvalidOperationException("A workbook must contain at least one visible sheet.");
                }
                App.Calculation.Forget(this);
                workbook.DeleteSheet(this);
            });
        }

        /// <summary>Pastes the clipboard (a picture or a range) at Destination or at the active cell.</summary>
        public void Paste(object Destination = null, object Link = null)
        {
            App.Host.Invoke(() =>
            {
                // Link is ignored here; in Excel, Link true pastes a link to the source.
                var at = Destination as Range ?? ActiveCell;
                if (App.Clipboard is Picture picture)
                {
                    var copy = AddPicture(picture.Png, at.Left, at.Top, picture.Width, picture.Height);
                    Selection = copy;
                }
                else if (App.Clipboard is Range range)
                {
                    at.PasteSpecial();
                }
                else
                {
                    throw new InvalidOperationException("The clipboard is empty.");
                }
                App.Changed();
            });
        }

        // ----- cells -----

        internal static long Key(int row, int column) => (long)row * (MaxColumns + 1) + column;

        /// <summary>The stored cells inside the range, in row order.</summary>
        internal List<(int Row, int Column, Cell Cell)> CellsIn(Range range)
        {
            return CellMap.OrderBy(p => p.Key).Select(p => (Row: (int)(p.Key / (MaxColumns + 1)), Column: (int)(p.Key % (MaxColumns + 1)), Cell: p.Value))
                .Where(x => range.Contains(x.Row, x.Column)).ToList();
        }

        internal Cell GetCell(int row, int column) => CellMap.TryGetValue(Key(row, column), out var cell) ? cell : null;

        internal Cell GetOrAddCell(int row, int column)
        {
            var key = Key(row, column);
            if (!CellMap.TryGetValue(key, out var cell))
            {
                cell = new Cell();
                CellMap[key] = cell;
            }
            return cell;
        }

        internal Range MergeAreaOf(int row, int column) => Merges.FirstOrDefault(m => m.Contains(row, column));

        internal void Touch()
        {
            workbook.Saved = false;
            App.Changed();
        }

        /// <summary>Selects the range (keeping the active cell when inside it) and raises SelectionChange.</summary>
        internal void SelectRange(Range range, Range activeCell = null)
        {
            if (workbook.ActiveSheet != this || App.ActiveWorkbook != workbook)
            {
                // Excel raises a COMException with this message; here it is an
                // InvalidOperationException.
                throw new InvalidOperationException("Select method of Range class failed: the sheet is not active.");
            }
            Selection = range;
            ActiveCell = activeCell ?? (ActiveCell != null && range.Contains(ActiveCell.Row1, ActiveCell.Col1) ? ActiveCell : new Range(this, range.Row1, range.Col1, range.Row1, range.Col1));
            SelectionChange?.Invoke(range);
            App.Changed();
        }

        internal Picture AddPicture(byte[] png, double left, double top, double width, double height)
        {
            int n = 1;
            while (PictureList.Any(p => p.Name == "Picture " + n))
            {
                n++;
            }
            var picture = new Picture(this, "Picture " + n, png) { Left = left, Top = top };
            using (var image = picture.CreateImage())
            {
                picture.Width = width < 0 ? image.Width * 0.75 : width;
                picture.Height = height < 0 ? image.Height * 0.75 : height;
            }
            PictureList.Add(picture);
            Touch();
            return picture;
        }

        internal static Worksheet FromId(IntPtr id)
        {
            lock (ids)
            {
                return ids.TryGetValue(id, out var sheet) ? sheet : null;
            }
        }
    }

    /// <summary>A chart sheet: the add-in only tells it from a worksheet.</summary>
    public class Chart
    {
        private readonly Workbook workbook;

        internal Chart(Workbook workbook, string name)
        {
            this.workbook = workbook;
            Name = name;
        }

        /// <summary>
        /// Unlike Worksheet.Name and Excel, this setter does not check for duplicate or invalid
        /// names.
        /// </summary>
        public string Name { get; set; }

        public dynamic Parent => workbook;

        public void Activate() => workbook.Application.Host.Invoke(() => workbook.ActivateSheet(this));

        /// <summary>
        /// Unlike Worksheet.Delete, this does not refuse the last sheet, while Excel will not
        /// delete a workbook's last visible sheet.
        /// </summary>
        public void Delete() => workbook.Application.Host.Invoke(() => workbook.DeleteSheet(this));
    }

    public class CustomProperties : IEnumerable
    {
        internal readonly List<CustomProperty> Items = new List<CustomProperty>();

        public int Count => Items.Count;

        public CustomProperty Add(string Name, object Value)
        {
            var property = new CustomProperty(this) { Name = Name, Value = Value };
            Items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }

    public class CustomProperty
    {
        private readonly CustomProperties owner;

        internal CustomProperty(CustomProperties owner)
        {
            this.owner = owner;
        }

        public string Name { get; internal set; }

        public dynamic Value { get; set; }

        public void Delete() => owner.Items.Remove(this);
    }

    /// <summary>A picture on a worksheet (the PNG it was made from, its name and place in points).</summary>
    public class Picture
    {
        private readonly Worksheet sheet;

        internal Picture(Worksheet sheet, string name, byte[] png)
        {
            this.sheet = sheet;
            Name = name;
            Png = png;
        }

        internal byte[] Png { get; }

        public string Name { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>Puts the picture on the host's clipboard (Worksheet.Paste pastes it).</summary>
        public dynamic Copy()
        {
            // Excel puts the picture on the system clipboard, where other programs can read it;
            // this copy is not visible outside this host.
            sheet.App.Clipboard = this;
            return true;
        }

        public dynamic Delete()
        {
            sheet.PictureList.Remove(this);
            if (sheet.Selection == this)
            {
                sheet.Selection = sheet.ActiveCell;
            }
            sheet.Touch();
            return true;
        }

        /// <summary>Selects the picture alone (Replace true) or adds it to the selected pictures.</summary>
        public dynamic Select(object Replace = null)
        {
            sheet.App.Host.Invoke(() =>
            {
                var selected = Replace is bool replace && !replace ? DrawingObjects.Of(sheet.Selection) : new List<Picture>();
                selected.Add(this);
                sheet.Selection = selected.Count == 1 ? (object)this : new DrawingObjects(selected);
                sheet.App.Changed();
            });
            return true;
        }

        internal Image CreateImage() => Image.FromStream(new MemoryStream(Png));
    }

    public class Pictures : IEnumerable
    {
        private readonly Worksheet sheet;
        private readonly List<Picture> items;

        internal Pictures(Worksheet sheet, List<Picture> items)
        {
            this.sheet = sheet;
            this.items = items;
        }

        public int Count => items.Count;

        /// <summary>A picture by 1-based index or by name.</summary>
        public dynamic Item(object Index)
        {
            return Index is string name ? items.First(p => p.Name == name) : items[Convert.ToInt32(Index) - 1];
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    /// <summary>Several selected drawing objects (here pictures).</summary>
    public class DrawingObjects : IEnumerable
    {
        private readonly List<Picture> items;

        internal DrawingObjects(List<Picture> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public IEnumerator GetEnumerator() => items.GetEnumerator();

        internal static List<Picture> Of(object selection) => selection is Picture p ? new List<Picture> { p } : selection is DrawingObjects d ? d.items.ToList() : new List<Picture>();
    }

    public class Shapes : IEnumerable
    {
        private readonly Worksheet sheet;

        internal Shapes(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.PictureList.Count;

        public Shape Item(object Index)
        {
            return new Shape(Index is string name ? sheet.PictureList.First(p => p.Name == name) : sheet.PictureList[Convert.ToInt32(Index) - 1]);
        }

        /// <summary>Adds a picture from an image file; Width or Height -1 keeps the image's own size.</summary>
        public Shape AddPicture(string Filename, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            // LinkToFile and SaveWithDocument are ignored and the image is always embedded; Excel
            // links to the file when LinkToFile is true and requires SaveWithDocument when it is
            // false.
            return new Shape(sheet.AddPicture(File.ReadAllBytes(Filename), Left, Top, Width, Height));
        }

        public IEnumerator GetEnumerator() => sheet.PictureList.Select(p => new Shape(p)).ToList().GetEnumerator();
    }

    /// <summary>A shape: here always a picture, seen through the Shape members.</summary>
    public class Shape
    {
        private readonly Picture picture;

        internal Shape(Picture picture)
        {
            this.picture = picture;
        }

        public string Name { get => picture.Name; set => picture.Name = value; }
        public float Top { get => (float)picture.Top; set => picture.Top = value; }
        public float Left { get => (float)picture.Left; set => picture.Left = value; }
        public float Width { get => (float)picture.Width; set => picture.Width = value; }
        public float Height { get => (float)picture.Height; set => picture.Height = value; }

        public void Delete() => picture.Delete();
    }
}
