using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using AutoCAD = PrivaNex.AutoCAD;
using Civil3D = PrivaNex.Civil3D;
using Settings = PrivaNex.Civil3D.PointTable.Settings;
using Support = PrivaNex.Civil3D.PointTable.Support;

namespace PrivaNex.Civil3D.PointTable.Update
{
    public partial class UpdateTable
    {
        /// <summary>
        /// Update settings live under their own key, separate from the create command's settings in
        /// the same dictionary.
        /// </summary>
        private AutoCAD.Dictionary.SettingsDictionary _settingsDictionary;
        public Settings.UpdateSettings UpdateSettings { get; protected set; }
        /// <summary>
        /// Get or set selected alignment
        /// </summary>
        public Civil3D.Objects.AlignmentBase AlignmentBase { get; set; }
        private ObjectId _objectId;
        private Table _table;
        /// <summary>
        /// All alignments are loaded once so an alignment name read from a table cell can be
        /// matched.
        /// </summary>
        private readonly Civil3D.Objects.Alignments _alignments;
        private readonly Objects.Points _points;
        private readonly List<Settings.ColumnSetting> _columnSettings;
        private Settings.ColumnSetting _columnSettingKey;
        /// <summary>
        /// Caches the profile found for each alignment name so it is looked up only once across
        /// many rows.
        /// </summary>
        private Dictionary<string, Civil3D.Objects.ProfileBase> alignmentProfile;

        public UpdateTable()
        {
            _alignments = new Civil3D.Objects.Alignments();
            _points = new Objects.Points();
            _columnSettings = new List<Settings.ColumnSetting>();
            alignmentProfile = new Dictionary<string, Civil3D.Objects.ProfileBase>();

            readSettings();
        }

        private void readSettings()
        {
            _settingsDictionary = new AutoCAD.Dictionary.SettingsDictionary("EVDETIX_SETTINGS", "POINT_TABLE_UPDATE_SETTINGS");

            ResultBuffer resultBuffer = _settingsDictionary.Data;
            
            if (resultBuffer != null)
            {
                try
                {
                    UpdateSettings = AutoCAD.Dictionary.Serialization.DeSerializeXrecordData(resultBuffer) as Settings.UpdateSettings ?? new Settings.UpdateSettings();
                }
                catch
                {
                    // Error reading settings, reinitialize settings.
                    UpdateSettings = new Settings.UpdateSettings();
                }
            }
            else
            {
                UpdateSettings = new Settings.UpdateSettings();
            }
        }

        public void WriteSettings()
        {
            _settingsDictionary.Data = AutoCAD.Dictionary.Serialization.SerializeXrecordData(UpdateSettings);
        }

        /// <summary>
        /// OK Button Click
        /// </summary>
        public void Proceed()
        {
            // Unlike the create command, here 2 means reading the alignment name from a table
            // column and 3 means no alignment.
            if (UpdateSettings.AlignmentSelection == 0)
            {
                // User selected to use a single Alignment
                AlignmentBase = Support.Support.SelectAlignment();
                if (AlignmentBase == null) return; // Escape was pressed
            }

            Autodesk.AutoCAD.EditorInput.PromptEntityResult entityResult = AutoCAD.Selection.Selection.GetEntity(typeof(Table), "\nSelect a Point Table: ", "\nThe object selected was not an AutoCAD Table.");
            // A cancelled or failed pick ends the update with no change to the drawing.
            if (entityResult.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK) return;

            _objectId = entityResult.ObjectId;
            using (AutoCAD.Active.Document.LockDocument())
            {
                using (Transaction transaction = AutoCAD.Active.Database.TransactionManager.StartTransaction())
                {
                    _table = (Table)transaction.GetObject(_objectId, OpenMode.ForRead);
                    // Opened for read and then upgraded to write, because update() changes cell
                    // text.
                    _table.UpgradeOpen();


                    update();
                    _table.DowngradeOpen();

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Execute the Update
        /// </summary>
        private void update()
        {
            // Counts changed cells only to choose the final message.
            int counter = 0;
            int rowStart = 0;

            // A title row shifts everything down by one: the header row is then row 1 and data
            // starts at row 2; otherwise the header is row 0 and data starts at row 1.
            if (_table.Cells[0, -1].Style == "_TITLE")
            {
                rowStart = 1;
            }
            
            // Get columns of table
            getColumns(rowStart);
            
            // Update row start
            rowStart += 1;

            // Find Point Number and Point Name columns
            if (!findKeyColumn()) return;

            //Iterate through table rows and update the cells of each point
            for (int rowCounter = rowStart; rowCounter < _table.Rows.Count; rowCounter++)
            {
                // Find point associated with table row
                Civil3D.Objects.Point point = findPoint(rowCounter);
                // Rows whose key is blank or not found are skipped; findPoint has already reported
                // why.
                if (point == null) continue;

                // Update cells with new point properties
                setAlignment(point, rowCounter);
                setProfile(point, rowCounter);

                foreach (Settings.ColumnSetting columnSetting in _columnSettings)
                {
                    // Columns without stored contents were not written by the point table, so they
                    // are left alone.
                    if (columnSetting.Contents == null) continue;

                    Cell cell = _table.Cells[rowCounter, columnSetting.ColumnNumber];
                    string value = Civil3D.PointTable.Objects.Points.GetPointProperty(columnSetting.Contents, point);

                    // Only cells whose text differs are written and highlighted, which keeps
                    // unchanged cells untouched and the count exact.
                    if (cell.Contents[0].TextString != value)
                    {
                        AutoCAD.Active.WriteMessage(string.Format("\nCell({0},{1}) Value updated from '{2}' to '{3}'.", rowCounter, columnSetting.ColumnNumber, cell.Contents[0].TextString, value));
                        cell.Contents[0].TextString = value;
                        counter += 1;
                        
                        // Draw square around updated cell
                        Autodesk.AutoCAD.Geometry.Point3dCollection cellExtents = cell.GetExtents();
                        // Four temporary green vectors (color 3) join the corners of the cell
                        // extents to outline the cell. They are highlight-only graphics, not
                        // saved, and vanish on regen.
                        AutoCAD.Active.Editor.DrawVector(cellExtents[0], cellExtents[1], 3, true);
                        AutoCAD.Active.Editor.DrawVector(cellExtents[1], cellExtents[3], 3, true);
                        AutoCAD.Active.Editor.DrawVector(cellExtents[2], cellExtents[3], 3, true);
                        AutoCAD.Active.Editor.DrawVector(cellExtents[0], cellExtents[2], 3, true);
                    }
                }
            }

            AutoCAD.Active.WriteMessage(counter == 0 ? "\nAll cells are already up to date." : "\nUpdated cells are denoted in green.");
        }

        /// <summary>
        /// Get columns of table for the given row number
        /// </summary>
        /// <param name="rowNumber">speciying title of table or first row</param>
        private void getColumns(int rowNumber)
        {
            // Gets the column settings including data if available
            for (int columnCounter = 0; columnCounter < _table.Columns.Count; columnCounter++)
            {
                // Column meaning comes from custom data stored on the header cell, not from the
                // visible title, so renamed headers still map correctly.
                Settings.ColumnSetting columnSetting = new Settings.ColumnSetting();
                Cell cell = _table.Cells[rowNumber, columnCounter];
                columnSetting.Title = cell.TextString;

                try
                {
                    // The read is wrapped because a cell without this custom data can throw;
                    // Contents stays null then and the column is skipped later.
                    columnSetting.Contents = cell.GetCustomData("CALTANOR_POINTTABLE") as string;
                }
                catch { }
                columnSetting.ColumnNumber = columnCounter;
                _columnSettings.Add(columnSetting);
            }
        }

        /// <summary>
        /// Find the key column. Return true if key column found.
        /// </summary>
        /// <returns></returns>
        private bool findKeyColumn()
        {
            // Find point number column
            _columnSettingKey = _columnSettings.Find(c => c.Contents == "Number");
            
            // If point number column not found, check for point name column
            if (_columnSettingKey == null)
            {
                _columnSettingKey = _columnSettings.Find(c => c.Contents == "Name");
            }

            if (_columnSettingKey == null)
            {
                AutoCAD.Active.WriteMessage("\nNo key column can be found in table. Unable to update.");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Matches the key text against the point's number as a string, or its name upper-cased as
        /// the table writes it; returns null, and reports it, when the key is blank or matches no
        /// point.
        /// </summary>
        private Civil3D.Objects.Point findPoint(int rowNumber)
        {
            Cell cell = _table.Cells[rowNumber, _columnSettingKey.ColumnNumber];
            string key = cell.TextString;
            
            // Ensure key is not empty
            if (string.IsNullOrWhiteSpace(key))
            {
                AutoCAD.Active.WriteMessage("\nNo point found since key value is blank.");
                return null;
            }

            // Number keys compare as strings, so a cell holding text such as "05" will not match
            // point 5.
            Civil3D.Objects.Point returnPoint = _columnSettingKey.Contents == "Number" ? _points.Find(p => p.Number.ToString() == key) : _points.Find(p => Civil3D.PointTable.Objects.Points.GetPointProperty("Name", p) == key);
            if (returnPoint == null)
            {
                AutoCAD.Active.WriteMessage("\nNo point can be found for key value of '{0}'.", key);
            }

            return returnPoint;
        }

        private void setAlignment(Civil3D.Objects.Point point, int rowNumber)
        {
            // Option 2 reads the alignment from the table's Alignment column.
            switch (UpdateSettings.AlignmentSelection)
            {
                case 0: // Single Alignment
                    point.AlignmentBase = AlignmentBase;
                    break;
                case 1: // Closest Alignment
                    point.AlignmentBase = Civil3D.PointTable.Objects.Points.FindClosestAlignment(point);
                    break;
                case 2: // Column within Table
                    // A table without an Alignment column leaves the point with no alignment.
                    Settings.ColumnSetting columnSetting = _columnSettings.Find(c => c.Contents == "Alignment");
                    if (columnSetting == null) break;
                    Cell cell = _table.Cells[rowNumber, columnSetting.ColumnNumber];
                    string alignmentName = cell.TextString;

                    if (string.IsNullOrWhiteSpace(alignmentName))
                    {
                        AutoCAD.Active.WriteMessage("\nAlignment Name is null for point '{0}'.", point.Number);
                    }
                    else
                    {
                        // Names match without regard to case.
                        Civil3D.Objects.AlignmentBase alignmentBase = _alignments.Find(a => a.Name.ToUpper() == alignmentName.ToUpper());
                        point.AlignmentBase = alignmentBase;

                        if (point.AlignmentBase == null)
                        {
                            AutoCAD.Active.WriteMessage("\nUnable to find alignment with name '{0}'.", alignmentName);
                        }
                    }
                    break;
                case 3: // No Alignment
                    break;
            }
        }

        /// <summary>
        /// Search table columns for 'Profile' contents. Then, find which profile the point belongs to
        /// </summary>
        /// <param name="point"></param>
        /// <param name="rowNumber"></param>
        private void setProfile(Civil3D.Objects.Point point, int rowNumber)
        {
            // Search columns for 'Profile' contents. If no 'Profile' columns, then just exit method
            bool hasProfileColumn = _columnSettings.Any(c => c.Contents != null && c.Contents.Contains("Profile"));
            if (!hasProfileColumn) return;

            switch (UpdateSettings.AlignmentSelection)
            {
                case 0: // Single Alignment
                case 1: // Closest Alignment
                case 2: // Column within Table
                    // Without an alignment there is no profile to find, so the point's profile is
                    // left unchanged.
                    if (point.AlignmentBase == null) return;

                    if (alignmentProfile.ContainsKey(point.AlignmentBase.Name))
                    {
                        point.ProfileBase = alignmentProfile[point.AlignmentBase.Name];
                    }
                    else
                    {
                        Civil3D.Objects.GetProfile.GetProfile getProfile = new Civil3D.Objects.GetProfile.GetProfile(point.AlignmentBase);
                        // A null profile is not cached, so each later point on that alignment
                        // searches again.
                        if (getProfile.ProfileBase != null)
                        {
                            point.ProfileBase = getProfile.ProfileBase;
                            alignmentProfile.Add(point.AlignmentBase.Name, point.ProfileBase);
                        }
                    }
                    break;
                case 3: // No Alignment
                    break;
            }
        }

        /// <summary>
        /// Estimates the column width needed for a cell's text by measuring an unbounded MText.
        /// </summary>
        private double getColumnWidth(Cell cell)
        {
            double returnValue;

            // Create an mtext to measure the width of the cell text
            using (MText mText = new MText())
            {
                mText.Contents = cell.TextString;
                mText.Attachment = AttachmentPoint.MiddleCenter;
                // Width 0 lets the MText size to its text without wrapping, so the measured width
                // is the full text width.
                mText.Width = 0;
                mText.TextHeight = (double)cell.TextHeight;
                mText.TextStyleId = (ObjectId)cell.TextStyleId;

                Autodesk.AutoCAD.Geometry.Point3dCollection points = mText.GetBoundingPoints();

                // The difference in X of the bounding points is the width of the text
                double rawWidth = points[1].X - points[2].X;

                // Add the horizontal cell margins
                if (cell.Borders.Horizontal.Margin != null)
                {
                    // Adds three margins to the raw text width, e.g. text 10.0 wide with margin
                    // 0.5 gives 11.5.
                    returnValue = (rawWidth + (((double)cell.Borders.Horizontal.Margin) * 3.0));
                }
                else
                {
                    returnValue = rawWidth;
                }
            }

            return returnValue;
        }
    }
}
