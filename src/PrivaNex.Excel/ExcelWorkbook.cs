using System.Collections.Generic;

namespace PrivaNex.Excel
{
    /// <summary>
    /// A class for interacting with a workbook in Excel
    /// </summary>
    public class ExcelWorkbook
    {
        /// <summary>
        /// The name of the workbook
        /// </summary>
        public string Name => (string) Wrappers.GetProperty(_workbook, "Name");

        private object _workbook;

        private object _worksheets;

        public List<ExcelWorksheet> Worksheets = new List<ExcelWorksheet>();

        /// <summary>
        /// Gets a new excel workbook or active workbook
        /// </summary>
        /// <param name="excel">The excel application</param>
        /// <param name="createNew">Whether to a new workbook regardless</param>
        public ExcelWorkbook(ExcelApplication excel, bool createNew)
        {
            _workbook = Wrappers.GetProperty(excel.Application, "ActiveWorkbook");
            // The non-short-circuit '|' evaluates both sides, which is harmless here. A null
            // argument binds to the object[] overload, so "Add" is called with no arguments.
            if (_workbook == null | createNew) _workbook = Wrappers.InvokeMethod(excel.WorkBooks, "Add", null);

            _worksheets = Wrappers.GetProperty(_workbook, "Worksheets");
            var count = Wrappers.GetProperty(_worksheets, "Count");
            // The worksheet collection is 1-based, so indexes run from 1 to Count inclusive. The
            // list is filled once here, so sheets added later are not in Worksheets.
            for (var i = 1; i <= (int)count; i++)
            {
                var worksheet = Wrappers.GetProperty(_worksheets, "Item", i);
                Worksheets.Add(new ExcelWorksheet(worksheet));
            }
        }
    }
}
