/*
 * Writes a sorted point list into a new Excel worksheet using the saved settings. The constructor
 * reads the settings, has the Points object sort itself and exports at once, so creating the
 * object is the whole operation. Each column setting, in list order, becomes one worksheet column,
 * and each point becomes one row. Cells are filled through getCellContents or
 * getCellContentsUnFormatted and aligned through getAlignment.
 */
using System.Windows.Forms;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.PointTable.Objects;
using PrivaNex.Civil3D.PointTable.Settings;
using PrivaNex.Excel;
using Point = PrivaNex.Civil3D.Objects.Point;

namespace PrivaNex.Civil3D.PointTable.Support
{
    public partial class ExportToExcel
    {
        /// <summary>
        /// Read once per export; the same settings drive the sorting, the column order and the
        /// three export options.
        /// </summary>
        private readonly Settings.Settings _settings;
        private readonly Points _points;

        #region CONSTRUCTOR

        public ExportToExcel(Points points)
        {
            _settings = Support.ReadSettings();
            _points = points;
            _points.SortPoints(_settings);
            exportToExcel();
        }

        #endregion CONSTRUCTOR

        private void exportToExcel()
        {
            var app = new ExcelApplication();

            // With no Excel connection, a message box is shown and nothing is written.
            if (app.Application == null)
            {
                MessageBox.Show("\nUnable to connect to Excel.", "Excel Connection", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            var workbook = new ExcelWorkbook(app, true);
            var worksheet = workbook.Worksheets[0];
            worksheet.Name = "POINTS from CIVIL3D";
            // Excel stays hidden while the cells are filled and is shown only after AutoFit.
            app.Visible = false;
            worksheet.SetFontSize(14);
            int row = 1;
            int col = 1;
            if (_settings.ExportExcelIncludeTitleRow)
            {
                foreach (var columnSetting in _settings.Columns)
                {
                    worksheet.SetCellValue(row, col, columnSetting.Title);
                    worksheet.SetHorizontalAlignment(getAlignment(columnSetting.Justification), row, col);
                    col++;
                }
                // Bold and size 16 cover the fixed range A1 to AA1, the first 27 columns of the
                // heading row; the rest of the sheet uses size 14.
                worksheet.SetFontBold(true, "A1", "AA1");
                worksheet.SetFontSize(16, "A1", "AA1");
                // Skips a row, so with headings row 2 stays empty and data starts on row 3;
                // without headings, data starts on row 1.
                row += 2;
            }
            foreach (var point in _points.SortedPoints)
            {
                col = 1;
                foreach (var columnSetting in _settings.Columns)
                {
                    // Formatted output is always a string; unformatted output keeps numbers as
                    // numbers.
                    if (_settings.ExportExcelFormatData) worksheet.SetCellValue(row, col, getCellContents(columnSetting.Contents, point));
                    else worksheet.SetCellValue(row, col, getCellContentsUnFormatted(columnSetting.Contents, point));
                    worksheet.SetHorizontalAlignment(getAlignment(columnSetting.Justification), row, col);
                    col++;
                }
                // Example: with headings and blank rows, three points land on rows 3, 5 and 7.
                if (_settings.ExportExcelAddBlankRow) row += 2;
                else row++;
            }
            // Column widths are fitted over A1 to AA10000.
            worksheet.AutoFit("A1", "AA10000");
            app.Visible = true;
        }
        /// <summary>
        /// Maps the justification text to the number passed to SetHorizontalAlignment: "Left" gives
        /// 2, "Right" gives 4, and "Center", null or any other text gives 3.
        /// </summary>
        private int getAlignment(string justification)
        {
            switch (justification)
            {
                case "Left":
                    return 2;
                case "Right":
                    return 4;
                default:
                    return 3;
            }
        }
        /// <summary>
        /// Returns the formatted text for one cell. Station and Offset need an alignment on the
        /// point, and ProfileElevation needs a profile. When that is missing, or when the contents
        /// key is not recognised, the cell gets an empty string.
        /// </summary>
        private string getCellContents(string contents, Point point)
        {
            string output = null;
            switch (contents)
            {
                case "Number":
                    output = point.Number.ToString();
                    break;
                case "Name":
                    output = point.Name;
                    break;
                case "Northing":
                    output = point.NorthingFormatted;
                    break;
                case "Easting":
                    output = point.EastingFormatted;
                    break;
                case "Elevation":
                    output = point.ElevationFormatted;
                    break;
                case "Description":
                    output = point.Description;
                    break;
                case "RawDescription":
                    output = point.RawDescription;
                    break;
                case "Station":
                    if (point.AlignmentBase != null) output = point.StationFormatted;
                    break;
                case "Offset":
                    if (point.AlignmentBase != null) output = point.OffsetFormatted;
                    break;
                case "Alignment":
                    output = point.Alignment;
                    break;
                case "Profile":
                    output = point.Profile;
                    break;
                case "ProfileElevation":
                    if (point.ProfileBase != null) output = point.ProfileElevationFormatted;
                    break;
            }
            return output ?? "";
        }
        /// <summary>
        /// Uses the same keys and blanks as getCellContents, but returns raw values such as the
        /// numeric Northing or Station instead of their formatted text.
        /// </summary>
        private object getCellContentsUnFormatted(string contents, Point point)
        {
            object output = null;
            switch (contents)
            {
                case "Number":
                    output = point.Number;
                    break;
                case "Name":
                    output = point.Name;
                    break;
                case "Northing":
                    output = point.Northing;
                    break;
                case "Easting":
                    output = point.Easting;
                    break;
                case "Elevation":
                    output = point.Elevation;
                    break;
                case "Description":
                    output = point.Description;
                    break;
                case "RawDescription":
                    output = point.RawDescription;
                    break;
                case "Station":
                    if (point.AlignmentBase != null) output = point.Station;
                    break;
                case "Offset":
                    if (point.AlignmentBase != null) output = point.Offset;
                    break;
                case "Alignment":
                    output = point.Alignment;
                    break;
                case "Profile":
                    output = point.Profile;
                    break;
                case "ProfileElevation":
                    if (point.ProfileBase != null) output = point.ProfileElevation;
                    break;
            }
            return output ?? "";
        }
    } // class ExportToExcel
}
