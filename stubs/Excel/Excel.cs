// Stand-in for the Excel application object. Excel is not on this machine and cannot be reached
// through COM under Mono; this in-memory application, workbook, worksheet and range object has only
// the members PrivaNex.Excel reaches by name, each doing the plain work. Tests hand it in through
// ExcelApplication.Application.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Excel
{
    public class Application
    {
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public Workbook ActiveWorkbook => Workbooks.Active;
    }

    public class Workbooks
    {
        private readonly List<Workbook> _books = new List<Workbook>();
        public Workbook Active { get; private set; }

        public Workbook Add()
        {
            Active = new Workbook("Book" + (_books.Count + 1));
            _books.Add(Active);
            return Active;
        }
    }

    public class Workbook
    {
        public Workbook(string name)
        {
            Name = name;
            Worksheets.Add("Sheet1");
        }

        public string Name { get; }
        public Worksheets Worksheets { get; } = new Worksheets();
    }

    public class Worksheets
    {
        private readonly List<Worksheet> _sheets = new List<Worksheet>();
        public int Count => _sheets.Count;

        /// <summary>1-based, as in Excel.</summary>
        public Worksheet this[int index] => _sheets[index - 1];

        public Worksheet Add(string name)
        {
            var sheet = new Worksheet { Name = name };
            _sheets.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        /// <summary>The number of rows a sheet has.</summary>
        public const int MaxRows = 1048576;
        private readonly Dictionary<string, Range> _cells = new Dictionary<string, Range>();

        public string Name { get; set; }
        public Rows Rows { get; } = new Rows();
        public Range Cells => new Range("A1", "XFD" + MaxRows);

        [IndexerName("Range")]
        public Range this[object cell1, object cell2 = null] =>
            cell2 is string corner ? new Range((string)cell1, corner) : cell((string)cell1);

        private Range cell(string address)
        {
            address = address.ToUpperInvariant();
            if (!_cells.TryGetValue(address, out var range))
                _cells[address] = range = new Range(address, address);
            return range;
        }
    }

    public class Rows
    {
        public int Count => Worksheet.MaxRows;
    }

    public class Range
    {
        public Range(string first, string last)
        {
            First = first;
            Last = last;
        }

        public string First { get; }
        public string Last { get; }
        public object Value { get; set; }
        public object HorizontalAlignment { get; set; }
        public Font Font { get; } = new Font();
        public Columns Columns { get; } = new Columns();
    }

    public class Font
    {
        public object Size { get; set; }
        public object Bold { get; set; }
    }

    public class Columns
    {
        /// <summary>Whether Autofit has been asked for these columns.</summary>
        public bool Fitted { get; private set; }

        public void Autofit()
        {
            Fitted = true;
        }
    }
}
