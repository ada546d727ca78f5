/*
 * Gathers COGO points for a table. GetPointData merges the user's Select result and any selected
 * point groups into this list, skipping duplicates, gives each point an alignment, and attaches
 * profiles only when a settings column needs them. SortPoints then orders SortedPoints by the
 * configured column, and GetPointProperty turns one point's value into cell text. The alignment
 * mode is kept in fields because setAlignment and getProfileData read it later in the same call.
 */
using System.Collections.Generic;
using System.Linq;
using PrivaNex.AutoCAD;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using PrivaNex.Civil3D.COM;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetProfile;
using PointNotOnEntityException = Autodesk.Civil.PointNotOnEntityException;

namespace PrivaNex.Civil3D.PointTable.Objects
{
    public partial class Points : List<Point>
    {
        private readonly List<AlignmentBase> _alignments;
        /// <summary>
        /// Profiles found for the collected alignments; they are matched to points by
        /// AlignmentBase.
        /// </summary>
        private readonly List<ProfileBase> _profiles;
        /// <summary>
        /// 0 means every point uses _alignmentBase, and 1 means each point gets its closest
        /// alignment. Other values leave both alignments and profiles unset.
        /// </summary>
        private int _alignmentSelection;
        private AlignmentBase _alignmentBase;
        public List<PointGroup> PointGroups { get; set; }
        public SelectionSet SelectionSet { get; set; }
        /// <summary>
        /// A field, not a property, because SortPoints passes it by ref to be replaced by the
        /// sorted list.
        /// </summary>
        public List<Point> SortedPoints;

        /// <summary>
        /// Loads every point in the drawing, with no alignment data, and leaves PointGroups unset.
        /// </summary>
        public Points()
        {
            _alignments = new List<AlignmentBase>();
            _profiles = new List<ProfileBase>();

            // add all points
            foreach (Autodesk.AECC.Interop.Land.AeccPoint point in COM.COM.C3D_Doc.Points)
            {
                Add(new Point(point));
            }
        }

        /// <summary>
        /// Starts empty; GetPointData later adds points from the selection set and from groups
        /// marked IsSelected.
        /// </summary>
        public Points(List<PointGroup> pointGroups)
        {
            _alignments = new List<AlignmentBase>();
            _profiles = new List<ProfileBase>();

            PointGroups = pointGroups;
        }

        // get point information
        public void GetPointData(int alignmentSelection, AlignmentBase alignmentBase)
        {
            _alignmentSelection = alignmentSelection;
            _alignmentBase = alignmentBase;

            // Runs only after a successful Select. The document is locked and the points are read
            // through a transaction.
            if (SelectionSet != null)
                using (Active.Document.LockDocument())
                {
                    using (var trans = Active.Database.TransactionManager.StartTransaction())
                    {
                        foreach (var objectId in SelectionSet.GetObjectIds())
                        {
                            var sourcePoint = trans
                                .GetObject(objectId, OpenMode.ForRead, false).AcadObject as Autodesk.AECC.Interop.Land.AeccPoint;
                            var point = new Point(sourcePoint);

                            setAlignment(point);

                            // Contains uses Point's own equality, so a point that is both picked
                            // and in a selected group is added once.
                            if (!Contains(point))
                                Add(point);
                        }

                        // Commit ends the read-only transaction instead of letting dispose abort
                        // it.
                        trans.Commit();
                    }
                }

            // add points from selected point groups
            foreach (var pointGroup in PointGroups.Where(pointGroup => pointGroup.IsSelected))
                addFromPointGroup(pointGroup.Name);

            getProfileData();

            Sort(); // ascending by number (for tables)
            // This is the same list, not a copy, so until SortPoints replaces it SortedPoints
            // shows this list's Sort order.
            SortedPoints = this; // ascending in CogoPoints order
        }

        public void SortPoints(Settings.Settings settings)
        {
            var sortColumn = settings.SortColumn;
            // just make sure the value is valid
            if (sortColumn < 1) sortColumn = 1;
            if (sortColumn > settings.Columns.Count) sortColumn = settings.Columns.Count;

            try
            {
                var column = settings.Columns[sortColumn - 1];
                // Resets to the full list first, so each sort starts from this list even after an
                // earlier SortPoints.
                SortedPoints = this;
                Support.Support.SortByPropertyName(ref SortedPoints, column.Contents, settings.SortDirection);
            }
            catch (System.Exception e)
            {
                Active.WriteMessage("\nUnable to Sort Points: {0}", e.Message);
            }
        }

        private void addFromPointGroup(string pointGroupName)
        {
            // Every group whose name matches is read, so groups that share a name all contribute.
            foreach (Autodesk.AECC.Interop.Land.AeccPointGroup pointGroup in COM.COM.C3D_Doc.PointGroups)
            {
                if (pointGroup.Name == pointGroupName)
                {
                    // Points holds the group's point numbers, and each one is resolved with Find
                    // on the drawing's point collection.
                    foreach (var pointNumber in (int[]) pointGroup.Points)
                    {
                        var sourcePoint = COM.COM.C3D_Doc.Points.Find(pointNumber);
                        var point = new Point(sourcePoint);

                        setAlignment(point);

                        if (!Contains(point))
                            Add(point);
                    }
                }
            }
        }

        public void Select()
        {
            try
            {
                // filter for COGO Points -- no duplicates -- can manually select multiple points
                var filter = new SelectionFilter(new[] {new TypedValue((int)DxfCode.Start, "AECC_COGO_POINT")});
                var options = new PromptSelectionOptions
                {
                    MessageForAdding = "\nSelect points: ",
                    AllowDuplicates = false,
                    SingleOnly = false
                };
                var selection = Active.Editor.GetSelection(options, filter);
                // On cancel or any other non-OK status, SelectionSet keeps its earlier value.
                if (selection.Status != PromptStatus.OK)
                    Active.WriteMessage("\nProblem selecting points.");

                else
                {
                    SelectionSet = selection.Value;
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception e)
            {
                Active.WriteMessage("\nProblem occured because: {0}", e.Message);
            }
        }

        /// <summary>
        /// Returns the alignment with the smallest absolute offset from the point, or null when
        /// none gives an offset. For example, offsets -3.2 and 1.5 become 3.2 and 1.5, so the
        /// second alignment wins. On equal offsets the first one found is kept, because the test is
        /// strict.
        /// </summary>
        public static AlignmentBase FindClosestAlignment(Point point)
        {
            AlignmentBase result = null;
            var alignments = new Alignments();
            var closest = double.MaxValue;

            // loop thru alignments, find the offset
            foreach (var alignment in alignments)
                try
                {
                    double rawStation = 0;
                    double offset = 0;

                    alignment.Alignment.StationOffset(point.Easting, point.Northing, ref rawStation,
                        ref offset);

                    offset = System.Math.Abs(offset);
                    if (offset < closest)
                    {
                        closest = offset;
                        result = alignment;
                    }
                }
                catch (PointNotOnEntityException)
                {
                }

            return result;
        }

        private void setAlignment(Point point)
        {
            // In mode 0 with a null alignment, the point's AlignmentBase is left untouched.
            if (_alignmentSelection == 0)
            {
                // use provided alignment
                if (_alignmentBase != null)
                    point.AlignmentBase = _alignmentBase;
            }
            else if (_alignmentSelection == 1)
            {
                // find closest alignment
                point.AlignmentBase = FindClosestAlignment(point);
                // Distinct alignments are collected so each profile is looked up once, not once
                // per point; a point on no alignment adds none.
                if (point.AlignmentBase != null && !_alignments.Contains(point.AlignmentBase))
                    _alignments.Add(point.AlignmentBase);
            }
        }

        /// <summary>
        /// Runs after all points are gathered, so mode 0 can give every point one profile and mode
        /// 1 can match against the alignments that setAlignment collected.
        /// </summary>
        private void getProfileData()
        {
            var settings = Support.Support.ReadSettings();
            // This is a substring test, so both "Profile" and "ProfileElevation" columns trigger
            // the lookup.
            var hasProfile = settings.Columns.Any(c => c.Contents.Contains("Profile"));
            if (!hasProfile) return;

            if (_alignmentSelection == 0)
            {
                var getProfile = new GetProfile(_alignmentBase);

                // When the given alignment has no profile, the points get no ProfileBase.
                if (getProfile.ProfileBase == null) return;
                foreach (var point in this) point.ProfileBase = getProfile.ProfileBase;
            }
            else if (_alignmentSelection == 1)
            {
                // One GetProfile is made per distinct alignment, and alignments without a profile
                // are dropped.
                foreach (var getProfile in _alignments.Select(alignment => new GetProfile(alignment))
                    .Where(getProfile => getProfile.ProfileBase != null)) _profiles.Add(getProfile.ProfileBase);

                // Each point takes the profile whose alignment equals its own; if several match,
                // the last one in _profiles wins.
                foreach (var point in this)
                foreach (var profile in _profiles)
                    if (profile.AlignmentBase.Equals(point.AlignmentBase))
                        point.ProfileBase = profile;
            }
        }


        /// <summary>
        /// Maps a column's Contents name to the cell text for one point. Text fields are
        /// uppercased, Station and Offset need an alignment, and ProfileElevation needs a profile.
        /// Unknown names or missing values give an empty string.
        /// </summary>
        public static string GetPointProperty(string property, Point point)
        {
            string result = null;

            switch (property)
            {
                case "Number":
                    result = point.Number.ToString();
                    break;
                case "Name":
                    if (!string.IsNullOrWhiteSpace(point.Name)) result = point.Name.ToUpper();
                    break;
                case "Northing":
                    result = point.NorthingFormatted;
                    break;
                case "Easting":
                    result = point.EastingFormatted;
                    break;
                case "Elevation":
                    result = point.ElevationFormatted;
                    break;
                case "Description":
                    if (!string.IsNullOrWhiteSpace(point.Description)) result = point.Description.ToUpper();
                    break;
                case "RawDescription":
                    if (!string.IsNullOrWhiteSpace(point.RawDescription)) result = point.RawDescription.ToUpper();
                    break;
                case "Station":
                    if (point.AlignmentBase != null) result = point.StationFormatted;
                    break;
                case "Offset":
                    if (point.AlignmentBase != null) result = point.OffsetFormatted;
                    break;
                case "Alignment":
                    if (!string.IsNullOrWhiteSpace(point.Alignment)) result = point.Alignment.ToUpper();
                    break;
                case "Profile":
                    if (!string.IsNullOrWhiteSpace(point.Profile)) result = point.Profile.ToUpper();
                    break;
                case "ProfileElevation":
                    if (point.ProfileBase != null) result = point.ProfileElevationFormatted;
                    break;
            }

            return result ?? "";
        }
    }
}
