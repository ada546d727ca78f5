/*
 * Drives the workbook and worksheet wrappers over an Excel application object, writing a cell by
 * row and column and reading it back through both the wrapper and the raw worksheet.
 */
using PrivaNex.Excel;
using Xunit;

namespace PrivaNex.Tests
{
    public class ExcelTests
    {
        [Fact]
        public void WorkbookAndWorksheetReadAndWriteCellsThroughTheApplicationObject()
        {
            var excel = new ExcelApplication { Application = new global::Excel.Application() };
            var workbook = new ExcelWorkbook(excel, true);
            var sheet = Assert.Single(workbook.Worksheets);

            // Row 3, column 28 is cell AB3 in A1 notation, which the raw range read below
            // confirms.
            sheet.SetCellValue(3, 28, "Layer");
            sheet.SetFontSize(12, "A1", "AB3");

            Assert.Equal("Layer", sheet.GetCellValue(3, 28));
            Assert.Equal("Layer", ((global::Excel.Worksheet)sheet.Worksheet)["AB3", null].Value);
            Assert.Null(sheet.GetCellValue(1, 1));
            Assert.Equal(1048576, sheet.RowCount);
            Assert.False(ExcelApplication.IsExcelOpen());
        }
    }
}
