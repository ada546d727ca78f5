using System;
using System.Reflection;

namespace PrivaNex.Excel
{
    /// <summary>
    /// A class to wrap a worksheet in excel
    /// </summary>
    public class ExcelWorksheet
    {
        /// <summary>
        /// The actiiveX interface for worksheet
        /// </summary>
        public object Worksheet { get; set; }
        /// <summary>
        /// Gets and sets the name
        /// </summary>
        public string Name
        {
            get => (string) Wrappers.GetProperty(Worksheet, "Name");
            set => Wrappers.SetProperty(Worksheet, "Name", value);
        }
        /// <summary>
        /// Gets the Rows object
        /// </summary>
        public object Rows => Wrappers.GetProperty(Worksheet, "Rows");

        /// <summary>
        /// The number of rows in the worksheet
        /// </summary>
        public int RowCount => (int) Wrappers.GetProperty(Rows, "Count");

        public ExcelWorksheet(object worksheet)
        {
            Worksheet = worksheet;
        }

        /// <summary>
        /// Sets the cell value of the worksheet
        /// </summary>
        /// <param name="row">The row to set</param>
        /// <param name="col">The column to set</param>
        /// <param name="value">The value</param>
        public void SetCellValue(int row, int col, object value)
        {
            // The address is built in A1 form. For example, row 3 and column 28 give "AB3".
            // Missing.Value stands in for the optional second corner, so the range is a single
            // cell.
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", getExcelColumnName(col) + row, Missing.Value);
            Wrappers.SetProperty(excelCell, "Value", value);
        }

        /// <summary>
        /// Gets the value of a cell
        /// </summary>
        /// <param name="row">The row to get</param>
        /// <param name="col">The col toe get</param>
        /// <returns>Gets the value of a cell</returns>
        /// <remarks>Top left corner is is 1-based</remarks>
        public object GetCellValue(int row, int col)
        {
            // This uses the same A1 address as SetCellValue, so row and col are 1-based. An empty
            // cell comes back as whatever the COM object returns for Value.
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", getExcelColumnName(col) + row, Missing.Value);
            return Wrappers.GetProperty(excelCell, "Value");
        }

        /// <summary>
        /// Sets the auto fit condition of the specified range
        /// </summary>
        /// <param name="range1">The top left cell</param>
        /// <param name="range2">The bottom right cell</param>
        public void AutoFit(string range1, string range2)
        {
            // Both corners are A1 strings, such as "A1" and "D10". They bound the rectangle whose
            // columns are fitted.
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", range1, range2);
            var excelColumns = Wrappers.GetProperty(excelCell, "Columns");
            Wrappers.InvokeMethod(excelColumns, "Autofit", null);
        }

        /// <summary>
        /// Sets the auto-fit condition of the specified cell
        /// </summary>
        /// <param name="row">The row number</param>
        /// <param name="col">The col number</param>
        public void AutoFit(int row, int col)
        {
            // Only the column holding this cell is fitted, so the row number has no effect on the
            // result.
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", getExcelColumnName(col) + row, Missing.Value);
            var excelColumns = Wrappers.GetProperty(excelCell, "Columns");
            Wrappers.InvokeMethod(excelColumns, "Autofit", null);
        }

        /// <summary>
        /// Sets the font size in the specified range of the workbook
        /// </summary>
        /// <param name="value">The font to set</param>
        /// <param name="range1">The top left cell</param>
        /// <param name="range2">The bottom right cell</param>
        public void SetFontSize(object value, string range1, string range2)
        {
            // The value is passed through untouched. Its type and range are checked only by the
            // COM object when it is set.
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", range1, range2);
            var excelFont = Wrappers.GetProperty(excelCell, "Font");
            Wrappers.SetProperty(excelFont, "Size", value);
        }

        /// <summary>
        /// Sets the font size for the entire worksheet
        /// </summary>
        /// <param name="value"></param>
        public void SetFontSize(object value)
        {
            // "Cells" covers every cell on the sheet, so this also applies to cells that are empty
            // now.
            var excelCell = Wrappers.GetProperty(Worksheet, "Cells");
            var excelFont = Wrappers.GetProperty(excelCell, "Font");
            Wrappers.SetProperty(excelFont, "Size", value);
        }

        /// <summary>
        /// Sets the font weight in the specified range of the worksheet
        /// </summary>
        /// <param name="value">The font weight to set</param>
        /// <param name="range1">The top left cell</param>
        /// <param name="range2">The bottom right cell</param>
        public void SetFontBold(object value, string range1, string range2)
        {
            // Setting the font through the range applies it to every cell between the two corners
            // inclusive.
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", range1, range2);
            var excelFont = Wrappers.GetProperty(excelCell, "Font");
            Wrappers.SetProperty(excelFont, "Bold", value);
        }

        /// <summary>
        /// Sets the horizontal alignment of the range
        /// </summary>
        /// <param name="value">The value to set</param>
        /// <param name="range1">The top left cell</param>
        /// <param name="range2">The bottom right cell</param>
        public void SetHorizontalAlignment(object value, string range1, string range2)
        {
            //Set the alignment of a range
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", range1, range2);
            // The value must be one the COM object accepts for HorizontalAlignment. Nothing is
            // converted or checked here.
            Wrappers.SetProperty(excelCell, "HorizontalAlignment", value);
        }

        /// <summary>
        /// Sets the horizontal alignment of the cell
        /// </summary>
        /// <param name="value">The value to set</param>
        /// <param name="row">The row of the cell</param>
        /// <param name="col">The column of the cell</param>
        public void SetHorizontalAlignment(object value, int row, int col)
        {
            //Set the alignment of a range
            var excelCell = Wrappers.GetProperty(Worksheet, "Range", getExcelColumnName(col) + row, Missing.Value);
            // The row and column are 1-based, and the single cell is addressed the same way as in
            // GetCellValue.
            Wrappers.SetProperty(excelCell, "HorizontalAlignment", value);
        }

        /// <summary>
        /// Converts a column number into the relevant character code
        /// </summary>
        /// <param name="columnNumber">The column number</param>
        /// <returns>The characters of the column, eg. B for 2, AA for 27</returns>
        private string getExcelColumnName(int columnNumber)
        {
            // This is bijective base 26, with no zero digit. For example, with 27: (27-1)%26=0
            // gives 'A', and then (27-0)/26=1. Next, (1-1)%26=0 gives 'A', and then 0. The result
            // is "AA".
            var dividend = columnNumber;
            var columnName = String.Empty;
            // A column number of zero or less skips the loop and returns an empty string.
            while (dividend > 0)
            {
                var modulo = (dividend - 1) % 26;
                // 65 is 'A', so modulo values 0 to 25 map to 'A' to 'Z'. Each new letter is
                // prepended because the least significant digit comes out first.
                columnName = Convert.ToChar(65 + modulo) + columnName;
                // Subtracting modulo first makes the division exact. For example, 26 gives modulo
                // 25 ('Z') and then (26-25)/26=0, so the result is "Z".
                dividend = (dividend - modulo) / 26;
            }
            return columnName;
        }
    }
}
