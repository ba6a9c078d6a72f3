// Stand-in for Microsoft Excel, a host program that is not rebuilt here: the workbook, its sheets and
// the cells the program writes into them are kept in memory, with the members the program calls. As in
// the interop assembly, sheets are handed out as dynamic objects.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>An indexed property of the Excel object model (Item, _Default, Range).</summary>
    public class Indexed<TKey, TValue>
    {
        private readonly System.Func<TKey, TValue> get;
        public Indexed(System.Func<TKey, TValue> get) { this.get = get; }
        public TValue this[TKey key] => get(key);
    }

    public class Indexed2<TValue>
    {
        private readonly System.Func<object, object, TValue> get;
        public Indexed2(System.Func<object, object, TValue> get) { this.get = get; }
        public TValue this[object first, object second] => get(first, second);
    }

    /// <summary>The Excel program: visible or not, with its workbooks.</summary>
    public class Application
    {
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks : List<Workbook>
    {
        public Workbook Add() { Workbook book = new Workbook(); base.Add(book); return book; }
        public Workbook Add(object template) { return Add(); }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();
        public Sheets Sheets => Worksheets;
        public void Close(object saveChanges = null) { }
    }

    /// <summary>The sheets of a workbook, numbered from 1; a new workbook has one sheet.</summary>
    public class Sheets
    {
        private readonly List<Worksheet> sheets = new List<Worksheet> { new Worksheet { Name = "Лист1" } };

        [IndexerName("Sheet")]
        public dynamic this[object index] => get_Item(index);
        public Indexed<object, dynamic> Item => new Indexed<object, dynamic>(get_Item);
        public Indexed<object, dynamic> _Default => new Indexed<object, dynamic>(get_Item);
        public int Count => sheets.Count;

        public dynamic get_Item(object index)
        {
            if (index is string name)
                return sheets.Find(s => s.Name == name);
            return sheets[System.Convert.ToInt32(index) - 1];
        }

        public dynamic get__Default(object index) { return get_Item(index); }
    }

    public class Worksheet
    {
        internal readonly Dictionary<(int, int), Range> cells = new Dictionary<(int, int), Range>();

        public string Name { get; set; }
        public Range Cells => new Range(this, 1, 1, int.MaxValue, int.MaxValue);
        public Range Columns => Cells;
        public Range Rows => Cells;
        public Indexed2<Range> Range => new Indexed2<Range>((a, b) => ((Range)a).Join((Range)b));

        internal Range Cell(int row, int column)
        {
            Range cell;
            if (!cells.TryGetValue((row, column), out cell))
                cells[(row, column)] = cell = new Range(this, row, column, row, column);
            return cell;
        }
    }

    /// <summary>A block of cells from (Row, Column) to (LastRow, LastColumn); one cell holds a value.</summary>
    public class Range
    {
        private readonly Worksheet sheet;
        private object value;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            Row = row; Column = column; LastRow = lastRow; LastColumn = lastColumn;
        }

        public int Row { get; }
        public int Column { get; }
        internal int LastRow { get; }
        internal int LastColumn { get; }

        /// <summary>The cell at (row, column), counted from this block's first cell.</summary>
        [IndexerName("Cell")]
        public Range this[object row, object column] =>
            sheet.Cell(Row + System.Convert.ToInt32(row) - 1, Column + System.Convert.ToInt32(column) - 1);

        public Range Cells => this;
        public Range EntireColumn => new Range(sheet, 1, Column, int.MaxValue, LastColumn);
        public Range EntireRow => new Range(sheet, Row, 1, LastRow, int.MaxValue);
        public Interior Interior { get; } = new Interior();
        public object NumberFormat { get; set; }
        public object ColumnWidth { get; set; }
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }

        /// <summary>One cell's value; an object[,] fills the block from its first cell.</summary>
        public object Value
        {
            get { return Value2; }
            set { Value2 = value; }
        }

        public object Value2
        {
            get { return value; }
            set
            {
                if (value is object[,] block)
                {
                    for (int r = 0; r < block.GetLength(0); r++)
                        for (int c = 0; c < block.GetLength(1); c++)
                            sheet.Cell(Row + r, Column + c).value = block[r, c];
                }
                else
                {
                    this.value = value;
                }
            }
        }

        internal Range Join(Range last)
        {
            return new Range(sheet, Row, Column, last.LastRow, last.LastColumn);
        }

        public void Clear()
        {
            sheet.cells.Clear();
        }

        public object AutoFit() { return null; }
    }

    public class Interior
    {
        public object ColorIndex { get; set; }
    }
}
