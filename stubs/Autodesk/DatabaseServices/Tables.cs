// Stands in for the host (AutoCAD): table entities, their rows, columns and cells, table styles, the
// current text style and the width of multiline text, with only the members the project calls. A
// table is a grid of cells below and right of its position; a new table's rows are a title, a
// header and data rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum CellAlignment { MiddleLeft, MiddleCenter, MiddleRight }

    public enum CellMargins { Bottom }

    public partial class Database
    {
        public ObjectId Textstyle => ((TextStyleTable)TextStyleTableId.Object)[(string)Variables["TEXTSTYLE"]];
    }

    public partial class MText
    {
        /// <summary>The width its lines wrap at; the project sets 0, no wrapping, which the stand-in's text has (it breaks only at "\P").</summary>
        public double Width { get; set; }
    }

    public partial class TableStyle
    {
        private readonly Dictionary<string, double> margins = new Dictionary<string, double>();

        public string[] CellStyles { get; } = { "_TITLE", "_HEADER", "_DATA" };
        public double HorizontalCellMargin { get; set; }
        public double VerticalCellMargin { get; set; }

        public void SetMargin(CellMargins nFlag, double fMargin, string cellStyle)
        {
            Touch();
            margins[cellStyle + nFlag] = fMargin;
        }
    }

    public partial class Table : Entity
    {
        /// <summary>Radians counterclockwise from the X axis to the table's rows.</summary>
        private double rotation;

        public ObjectId TableStyle { get; set; }
        public Point3d Position { get; set; }
        public List<Row> Rows { get; } = new List<Row>();
        public List<Column> Columns { get; } = new List<Column>();
        /// <summary>Cells[row, column]; column -1 stands for the whole row.</summary>
        public TableCells Cells => new TableCells(this);
        internal override string DxfName => "ACAD_TABLE";

        public void SetSize(int rows, int columns)
        {
            Touch();
            Rows.Clear();
            Columns.Clear();
            for (int c = 0; c < columns; c++) Columns.Add(new Column());
            for (int r = 0; r < rows; r++) Rows.Add(new Row(this, r == 0 ? "_TITLE" : r == 1 ? "_HEADER" : "_DATA", columns));
        }

        public void DeleteRows(int row, int rows)
        {
            Touch();
            Rows.RemoveRange(row, rows);
        }

        /// <summary>Row heights follow the cells' text when read, so there is nothing left to lay out.</summary>
        public void GenerateLayout() { }

        public void TransformBy(Matrix3d transform)
        {
            Touch();
            CoordinateSystem3d cs = transform.CoordinateSystem3d;
            Vector3d z = cs.Xaxis.CrossProduct(cs.Yaxis);
            Position = new Point3d(cs.Origin.X + Position.X * cs.Xaxis.X + Position.Y * cs.Yaxis.X + Position.Z * z.X,
                cs.Origin.Y + Position.X * cs.Xaxis.Y + Position.Y * cs.Yaxis.Y + Position.Z * z.Y,
                cs.Origin.Z + Position.X * cs.Xaxis.Z + Position.Y * cs.Yaxis.Z + Position.Z * z.Z);
            rotation += Math.Atan2(cs.Xaxis.Y, cs.Xaxis.X);
        }

        /// <summary>The drawing point at (across, down) from the table's position.</summary>
        internal Point3d At(double across, double down) =>
            new Point3d(Position.X + across * Math.Cos(rotation) + down * Math.Sin(rotation), Position.Y + across * Math.Sin(rotation) - down * Math.Cos(rotation), Position.Z);
    }

    public partial class TableCells
    {
        private readonly Table table;
        internal TableCells(Table table) { this.table = table; }
        public Cell this[int row, int column] => column < 0 ? new Cell(table.Rows[row]) : table.Rows[row].Cells[column];
    }

    public partial class Row
    {
        internal readonly Table Table;
        internal readonly string Style;
        internal readonly List<Cell> Cells = new List<Cell>();

        internal Row(Table table, string style, int columns)
        {
            Table = table;
            Style = style;
            for (int c = 0; c < columns; c++) Cells.Add(new Cell(this));
        }

        /// <summary>The tallest cell's text with its top and bottom margins.</summary>
        internal double Height => Cells.Select(c => (c.TextHeight ?? 0) + (c.Borders.Top.Margin ?? 0) + (c.Borders.Bottom.Margin ?? 0)).DefaultIfEmpty(0).Max();
    }

    public partial class Column
    {
        public double Width { get; set; }
    }

    /// <summary>A cell's text, unless set, has the drawing's current text style and size (TEXTSTYLE, TEXTSIZE).</summary>
    public partial class Cell
    {
        private readonly Row row;
        private readonly Dictionary<string, object> customData = new Dictionary<string, object>();

        internal Cell(Row row) { this.row = row; }

        public string Style => row.Style;
        public CellContentsCollection Contents { get; } = new CellContentsCollection();
        public CellAlignment Alignment { get; set; }
        public string ToolTip { get; set; }
        public CellBorders Borders { get; } = new CellBorders();
        public string TextString => Contents.Count > 0 ? Contents[0].TextString : "";
        public double? TextHeight => Contents.Count > 0 ? Contents[0].TextHeight ?? (double)database.Variables["TEXTSIZE"] : (double?)null;
        public ObjectId? TextStyleId => Contents.Count > 0 ? Contents[0].TextStyleId ?? database.Textstyle : (ObjectId?)null;

        public void SetCustomData(string key, object data) => customData[key] = data;
        public object GetCustomData(string key) => customData.TryGetValue(key, out object data) ? data : null;

        /// <summary>The corners top left, top right, bottom left, bottom right.</summary>
        public Point3dCollection GetExtents()
        {
            Table table = row.Table;
            int r = table.Rows.IndexOf(row), c = row.Cells.IndexOf(this);
            double left = table.Columns.Take(c).Sum(k => k.Width), top = table.Rows.Take(r).Sum(k => k.Height);
            double right = left + table.Columns[c].Width, bottom = top + row.Height;
            return new Point3dCollection { table.At(left, top), table.At(right, top), table.At(left, bottom), table.At(right, bottom) };
        }

        private Database database => row.Table.Database ?? Application.DocumentManager.MdiActiveDocument.Database;
    }

    public partial class CellContentsCollection : List<CellContent>
    {
        public void Add() => Add(new CellContent());
    }

    public partial class CellContent
    {
        public string TextString { get; set; } = "";
        public double? TextHeight { get; set; }
        public ObjectId? TextStyleId { get; set; }
    }

    public partial class CellBorders
    {
        public CellBorder Horizontal { get; } = new CellBorder();
        public CellBorder Top { get; } = new CellBorder();
        public CellBorder Bottom { get; } = new CellBorder();
    }

    public partial class CellBorder
    {
        public double? Margin { get; set; }
    }
}
