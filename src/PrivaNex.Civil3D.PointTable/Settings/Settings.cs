/*
 * The serializable root of all point table options, which SettingsModel and Support.ReadSettings
 * store as XML in the drawing. The parameterless constructor leaves Columns and CellStyles null,
 * and Settings(true) fills both with defaults. Readers call CreateColumns or CreateCellStyles when
 * a loaded list is null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// The order of this list is the table's column order; ExportToExcel writes the columns
        /// left to right in it.
        /// </summary>
        public List<ColumnSetting> Columns;
        public List<CellStyleSetting> CellStyles;
        public string TableTitle = "POINT TABLE";
        /// <summary>
        /// "*Current*" is the placeholder that SettingsViewModel falls back to when a saved style
        /// or layer name is not in the drawing.
        /// </summary>
        public string TableStyle = "*Current*";
        public string TableLayer = "*Current*";
        public int SortColumn = 1;
        public string SortDirection = "Ascending";
        public bool ApplyOverrides = true;

        public bool ExportExcelIncludeTitleRow = true;
        public bool ExportExcelFormatData = true;
        public bool ExportExcelAddBlankRow = false;
        public double HorizontalMargin = 0.04;
        public double VerticalMargin = 0.02;

        public Settings()
        {
        }
        public Settings(bool defaults)
        {
            if (defaults)
            {
                CreateColumns();
                CreateCellStyles();
            }
        }
        /// <summary>
        /// Eight default columns, all centered, with Width left at 0.
        /// </summary>
        public void CreateColumns()
        {
            Columns = new List<ColumnSetting>
            {
                new ColumnSetting { Contents = "Number", Title = "POINT#", Justification = "Center" },
                new ColumnSetting { Contents = "Northing", Title = "NORTHING", Justification = "Center" },
                new ColumnSetting { Contents = "Easting", Title = "EASTING", Justification = "Center" },
                new ColumnSetting { Contents = "Elevation", Title = "ELEVATION", Justification = "Center" },
                new ColumnSetting { Contents = "Description", Title = "DESCRIPTION", Justification = "Center" },
                new ColumnSetting { Contents = "Station", Title = "STATION", Justification = "Center" },
                new ColumnSetting { Contents = "Offset", Title = "OFFSET", Justification = "Center" },
                new ColumnSetting { Contents = "Alignment", Title = "ALIGNMENT", Justification = "Center" }
            };
        }
        /// <summary>
        /// Three default cell styles, Title, Header and Data, with text heights of 0.15, 0.125 and
        /// 0.1.
        /// </summary>
        public void CreateCellStyles()
        {
            CellStyles = new List<CellStyleSetting>
            {
                new CellStyleSetting { Name = "Title", TextStyle = "*Current*", TextHeight = 0.15 },
                new CellStyleSetting { Name = "Header", TextStyle = "*Current*", TextHeight = 0.125 },
                new CellStyleSetting { Name = "Data", TextStyle = "*Current*", TextHeight = 0.1 }
            };
        }
        #region SERIALIZATION

        [OnDeserializing]
        public void SetOptionalFieldDefaults(StreamingContext context)
        {
        }

        #endregion SERIALIZATION

    } // class Settings
}
