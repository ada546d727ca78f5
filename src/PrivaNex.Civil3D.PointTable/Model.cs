using AutoCAD = PrivaNex.AutoCAD;
using Civil3D = PrivaNex.Civil3D;
using Objects = PrivaNex.Civil3D.PointTable.Objects;
using Settings = PrivaNex.Civil3D.PointTable.Settings;

namespace PrivaNex.Civil3D.PointTable
{
    public partial class Model
    {
        /// <summary>
        /// Holds the stored command settings in a named dictionary of the drawing so the choices
        /// persist between runs.
        /// </summary>
        private AutoCAD.Dictionary.SettingsDictionary _settingsDictionary;
        public Settings.CommandSettings CommandSettings { get; protected set; }
        public long PointCount { get { return Points.Count; } }
        public Objects.Points Points { get; set; }
        public Objects.PointGroups PointGroups { get; set; }
        public string PointGroup { get; set; }
        public Civil3D.Objects.AlignmentBase AlignmentBase { get; set; }
    
        /// <summary>
        /// Settings are read first, and the points are given the same PointGroups instance so group
        /// selections in the dialog drive which points are collected.
        /// </summary>
        public Model()
        {
            readSettings();
            
            PointGroups = new Objects.PointGroups();

            // Setup the points, passing Point Groups by reference
            Points = new Objects.Points(PointGroups);
        }

        /// <summary>
        /// Missing data, data that fails to deserialize and a stored object of another type all
        /// fall back to default settings, so CommandSettings is non-null after a read.
        /// </summary>
        private void readSettings()
        {
            _settingsDictionary = new AutoCAD.Dictionary.SettingsDictionary("EVDETIX_SETTINGS", "POINT_TABLE_COMMAND_SETTINGS");

            Autodesk.AutoCAD.DatabaseServices.ResultBuffer resultBuffer = _settingsDictionary.Data;

            if (resultBuffer != null)
            {
                try
                {
                    CommandSettings = AutoCAD.Dictionary.Serialization.DeSerializeXrecordData(resultBuffer) as Settings.CommandSettings ?? new Settings.CommandSettings();
                }
                catch
                {
                    // Error reading settings, reinitialize settings.
                    CommandSettings = new Settings.CommandSettings();
                }
            }
            else
            {
                CommandSettings = new Settings.CommandSettings();
            }
        }

        /// <summary>
        /// Overwrites the stored settings with the current choices, including the alignment
        /// selection.
        /// </summary>
        public void WriteSettings()
        {
            _settingsDictionary.Data = AutoCAD.Dictionary.Serialization.SerializeXrecordData(CommandSettings);
        }

        /// <summary>
        /// Based on selection in Point Group, select the associated Points
        /// </summary>
        public void SelectOnScreen()
        {
            Points.Select();
        }

        /// <summary>
        /// Export to Excel Button Click
        /// </summary>
        public void ExportToExcel()
        {
            if (!getPointData()) return;

            new Support.ExportToExcel(Points);
        }

        /// <summary>
        /// OK Button Click
        /// </summary>
        public void Proceed()
        {
            if (!getPointData()) return;

            new Objects.Table(Points);
        }

        /// <summary>
        /// AlignmentSelection 0 means a single alignment, picked here; 1 and 2 need no pick.
        /// Returns false on escape at the pick, so the caller builds nothing.
        /// </summary>
        private bool getPointData()
        {
            if (CommandSettings.AlignmentSelection == 0)
            {
                // User selected to use a single Alignment
                AlignmentBase = Support.Support.SelectAlignment();

                if (AlignmentBase == null) return false; // Escape was pressed
            }

            // Get point data
            Points.GetPointData(CommandSettings.AlignmentSelection, AlignmentBase);
            return true;
        }
    }
}
