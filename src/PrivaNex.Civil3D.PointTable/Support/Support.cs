/*
 * Static helpers shared by the point table code. They supply the fixed choice lists for column
 * contents and justification, read the saved Settings from the drawing, pick an alignment, and
 * sort points by a property chosen at run time. ReadSettings mirrors SettingsModel's loading and
 * falls back to defaults when the entry is missing or the read fails.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.PointTable.Settings;
using System.Collections.ObjectModel;

namespace PrivaNex.Civil3D.PointTable.Support
{
    public static class Support
    {
        /// <summary>
        /// Each key here is matched by the switch statements in ExportToExcel. A new entry needs a
        /// case there as well, or its cells stay empty.
        /// </summary>
        public static ObservableCollection<string> ContentEntries()
        {
            return new ObservableCollection<string>
            {
                "Number",
                "Name",
                "Northing",
                "Easting",
                "Elevation",
                "Description",
                "RawDescription",
                "Station",
                "Offset",
                "Alignment",
                "Profile",
                "ProfileElevation"
            };
        }
        public static ObservableCollection<string> Justifications()
        {
            return new ObservableCollection<string>
            {
                "Left",
                "Center",
                "Right"
            };
        }
        public static Settings.Settings ReadSettings()
        {
            var settingsDict = new SettingsDictionary("EVDETIX_SETTINGS", "POINT_TABLE_SETTINGS");
            var data = settingsDict.Data;
            if (data != null)
            {
                try
                {
                    return XMLSerialization.DeSerializeXrecordData(data, typeof(Settings.Settings)) as Settings.Settings;
                }
                catch
                {
                    return new Settings.Settings(true);
                }
            }
            return new Settings.Settings(true);

        } // ReadSettings
        public static AlignmentBase SelectAlignment()
        {
            var getAlignment = new GetAlignment();
            if (getAlignment.AlignmentBase == null) return null;
            return getAlignment.AlignmentBase;
        }
        /// <summary>
        /// Replaces the caller's list with a new sorted one. Only exactly "Ascending" sorts
        /// ascending; any other direction, including null, sorts descending. The property values
        /// must be comparable with each other.
        /// </summary>
        public static void SortByPropertyName(ref List<Point> list, string propertyName, string direction)
        {
            list = direction == "Ascending"
                ? list.OrderBy(point => GetPropertyValue(point, propertyName)).ToList()
                : list.OrderByDescending(point => GetPropertyValue(point, propertyName)).ToList();
        }
        /// <summary>
        /// Looks up a public property by reflection. A null obj gives null, and a name with no such
        /// property throws NullReferenceException.
        /// </summary>
        public static object GetPropertyValue(object obj, string propertyName)
        {
            return obj == null ? null : obj.GetType().GetProperty(propertyName).GetValue(obj, null);
        }
    } // class Support
}
