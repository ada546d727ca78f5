/*
 * Tests the EvdeTix profile utilities: the marker settings form and marker placement, the
 * direction check between neighbouring alignments, and the PVI lists behind crossing, offset,
 * 3D-polyline and point-based profiles. It also covers ShiftProfile's private PVI search and shift
 * checks, the station-range dialog, and profile links kept in a drawing dictionary. Modal WinForms
 * dialogs are driven by a Forms.Timer whose ticks click or close the open forms, and private
 * members are reached by reflection. The helpers build straight alignments from coordinate pairs
 * and layout profiles from station-elevation pairs, then create profiles and format each as its
 * name followed by its PVIs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Objects;
using PrivaNex.EvdeTix.AlignmentUtilities;
using PrivaNex.EvdeTix.Dictionary;
using PrivaNex.EvdeTix.ProfileUtilities;
using PrivaNex.EvdeTix.ProfileUtilities.CreateProfile;
using PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile;
using PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile;
using PrivaNex.EvdeTix.ProfileUtilities.Markers;
using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.ViewModel;
using Xunit;
using Forms = System.Windows.Forms;
using Links = PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks;
using NameStyle = PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.ProfileNameStyle.Model;

namespace PrivaNex.Tests
{
    public class ProfileUtilitiesTests
    {
        [Fact]
        public void MarkerSettingsFormOpensWithItsImageAndOkStoresTheSettings()
        {
            Drawing.New();
            // The form is found in OpenForms as soon as this call returns, so it is shown without
            // blocking the test.
            new AlignmentToProfile().ProfileMarkerSettings();
            Forms.Form form = Forms.Application.OpenForms.OfType<ProfileMarkers>().Single();
            Assert.NotNull(control<Forms.PictureBox>(form, "ElevationImage").Image);
            control<Forms.RadioButton>(form, "EnterManually").Checked = true;
            control<Forms.ComboBox>(form, "MarkerLayer").Text = "MARKERS";
            control<Forms.ComboBox>(form, "GradeLayer").Text = "0";

            // OK stores the settings as a serialized xrecord under the EVDETIX_SETTINGS dictionary
            // and closes the form, as the asserts below check.
            control<Forms.Button>(form, "OkayButton").PerformClick();

            var stored = (Settings)Serialization.DeSerializeXrecordData(new SettingsDictionary("EVDETIX_SETTINGS", "PROFMARKER_LABEL_SETTINGS").Data);
            // The stored flags are shorts, so the expected values are cast to short for Equal to
            // match them.
            Assert.Equal(new object[] { (short)1, "MARKERS", (short)1 }, new object[] { stored.FromAlignProf, stored.MarkerLayer, stored.MarkerType });
            Assert.Empty(Forms.Application.OpenForms.OfType<ProfileMarkers>());
        }

        [Fact]
        public void MarkerWithTypedElevationSitsAtTheViewsPointForItsStation()
        {
            Drawing.New();
            Alignment road = alignment("Road", 0, 0, 200, 0);
            string view = Drawing.Add(new ProfileView(road, new Point3d(1000, 500, 0), 90));
            // The settings are written straight to the dictionary here instead of through the
            // form. FromAlignProf is 1, as the EnterManually choice stored it in the form test.
            new SettingsDictionary("EVDETIX_SETTINGS", "PROFMARKER_LABEL_SETTINGS").Data = Serialization.SerializeXrecordData(new Settings { FromAlignProf = 1, DrawGradeLine = 1, MarkerType = 2 });
            // The prompt answers are the alignment, the profile view, the point 50,3 and then the
            // typed elevation 102.5.
            Drawing.Answer(road.Handle + "\n" + view + "\n50,3\n102.5\n");

            new AlignmentToProfile().MarkAlignmentPointonProfile();

            BlockReference marker = road.Database.Objects.OfType<BlockReference>().Single();
            // The point 50,3 is at station 50 on the eastward road, so x is 1000 + 50. y is where
            // the view places elevation 102.5.
            Assert.Equal(new Point3d(1050, 625, 0), marker.Position);
            Assert.Equal("caltanor_cmt_mp1", ((BlockTableRecord)marker.BlockTableRecord.Object).Name);
        }

        [Fact]
        public void NeighbouringAlignmentHeadsTheSameWayWhenTheBearingsAreWithinAQuarterTurnAcrossNorth()
        {
            Drawing.New();
            // Road heads 0.05 rad above the x axis, rising 200·tan 0.05 over 200.
            var road = new AlignmentBase(alignment("Road", 0, 0, 200, 200 * Math.Tan(0.05)).ObjectId);
            // Both stations are 50, and each call adds a new Next alignment to the drawing.
            bool same(params double[] xy) =>
                new Marker(new Settings(), new Point3d(), road) { AlignmentBaseNeighbor = new AlignmentBase(alignment("Next", xy).ObjectId), Station1 = 50, Station2 = 50 }.SameDirection;

            // The first neighbour heads 0.05 rad below the x axis, 0.1 rad from Road and on the
            // other side of angle zero, and it counts as the same direction. The second neighbour
            // is the same line drawn backwards, about half a turn off, and it does not.
            Assert.Equal(new[] { true, false }, new[] { same(0, 20, 200, 20 - 200 * Math.Tan(0.05)), same(200, 20 - 200 * Math.Tan(0.05), 0, 20) });
        }

        [Fact]
        public void CrossingProfileTakesAPviWhereEachOtherAlignmentCrosses()
        {
            Drawing.New();
            AlignmentBase road = new AlignmentBase(alignment("Road", 0, 0, 200, 0).ObjectId);
            // A and B run north across Road at x 50 and x 150, and each crosses Road at its own
            // station 100.
            profile(alignment("A", 50, -100, 50, 100), "A", 0, 90, 200, 110);
            profile(alignment("B", 150, -100, 150, 100), "B", 0, 100, 200, 120);

            var rows = new CrossingPVIViewModels(new CrossingPVIs(road));

            // A's profile rises from 90 to 110 over 200, giving 100 at station 100. B's rises from
            // 100 to 120, giving 110. The stations shown are Road's 50 and 150.
            Assert.Equal(new[] { "0+50.00 100 True", "1+50.00 110 True" }, rows.Select(r => r.StationWithEquations + " " + Math.Round(r.Elevation, 6) + " " + r.Create));
            // PointToPVI is given the northing (Y) before the easting (X), as in the offset test.
            Assert.Equal("Road-FG (1) (50,100) (150,110)", create(road, rows.CrossingPVIs.Where(p => p.Create).Select(p => new PointToPVI(p.AlignmentBase, p.Point3d.Y, p.Point3d.X, p.Elevation))));
        }

        [Fact]
        public void OffsetProfileTakesTheNearestAlignmentsProfileByGradeAtEachGeometryPoint()
        {
            Drawing.New();
            // Road has geometry points at stations 0, 100 and 100 + √(150² + 50²) = 258.11.
            AlignmentBase road = new AlignmentBase(alignment("Road", 0, 0, 100, 0, 250, 50).ObjectId);
            // Kerb runs 10 north of Road's first tangent, only as far as x 200, with a grade of
            // 20/200 = 0.1.
            profile(alignment("Kerb", 0, 10, 200, 10), "Kerb", 0, 100, 200, 120);

            var rows = new OffsetPVIViewModels(new OffsetPVIs(road));

            // The end point (250,50) has no Kerb beside it, because Kerb stops at x 200, so its
            // row names no alignment.
            Assert.Equal(new[] { "0+00.00 Kerb", "1+00.00 Kerb", "2+58.11 " }, rows.Select(r => r.StationWithEquations + " " + r.OffsetAlignmentBase?.Name));
            // Only the two rows with Kerb are created. Their elevations, 100.3 and 110.3, are each
            // 0.3 above Kerb's 100 and 110 at stations 0 and 100.
            Assert.Equal("Road-FG (1) (0,100.3) (100,110.3)", create(road, rows.OffsetPVIs.Where(p => p.Create).Select(p => new PointToPVI(p.AlignmentBase, p.Northing, p.Easting, p.Elevation))));
        }

        [Fact]
        public void ProfileFrom3DPolylineKeepsTheVerticesBesideTheAlignment()
        {
            Drawing.New();
            Alignment road = alignment("Road", 0, 0, 200, 0);
            var polyline = new Polyline3d();
            Drawing.Add(polyline);
            // The vertices are out of station order. (-20,0) lies before Road's start and is
            // expected to be left out.
            foreach (var p in new[] { new Point3d(150, 2, 103), new Point3d(-20, 0, 99), new Point3d(20, -4, 101) }) polyline.AppendVertex(new PolylineVertex3d(p));
            Drawing.Answer(road.Handle + "\n" + polyline.Handle);

            // The kept vertices come out sorted by station: (20,101) and then (150,103).
            Assert.Equal("Road-FG (1) Profile from 3D Poly (20,101) (150,103)", createdBy<ProfileFrom3DPoly>(road, "polylineVertices", "Profile from 3D Poly"));
        }

        [Fact]
        public void ProfileFromPointsKeepsThePointsBesideTheAlignment()
        {
            Drawing.New();
            Alignment road = alignment("Road", 0, 0, 200, 0);
            // Select is lazy, so the CogoPoints are added when string.Join enumerates points.
            // (250,0) lies past Road's end at 200, so only the points at x 30 and x 120 remain.
            var points = new[] { new Point3d(120, 5, 104), new Point3d(250, 0, 90), new Point3d(30, -3, 100) }.Select((p, i) => Drawing.Add(new CogoPoint(i + 1, p, "")));
            Drawing.Answer(road.Handle + "\n" + string.Join(" ", points));

            Assert.Equal("Road-FG (1) Profile from Points (30,100) (120,104)", createdBy<ProfileFromPoints>(road, "pointsToPVI", "Profile from Points"));
        }

        [Fact]
        public void ShiftFitsUntilThePreviousAsymmetricCurvesForwardEnd()
        {
            Drawing.New();
            Alignment road = alignment("Road", 0, 0, 178.544, 0);
            // The PVIs are at stations 0, 60, 120 and 170. PVI 1 gets an asymmetric curve of 10
            // and 40, which the shift checks treat as ending at 60 + 40 = 100.
            Profile fg = profile(road, "FG", 0, 100, 60, 104, 120, 100, 170, 103);
            fg.PVIs[1].SetCurve(ProfileEntityType.ParabolaAsymmetric, 10, 40);
            var (al, pr) = (new AlignmentBase(road.ObjectId), new ProfileBase(fg.ObjectId));
            double[] range;
            // GetStationRange shows a modal dialog, so a timer on the UI thread clicks its OK
            // button, accepting the default range.
            using (var timer = new Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => Forms.Application.OpenForms.OfType<SelectStationRange>().ToList().ForEach(f => control<Forms.Button>(f, "OkayButton").PerformClick());
                timer.Start();
                range = SelectStationRange.GetStationRange(al, pr);
            }

            // The default range is Road's full length, with 178.544 shown to two places.
            Assert.Equal(new[] { 0, 178.54 }, range);
            // From station 110 to the range end, the PVIs inside are 2 (at 120) and 3 (at 170).
            Assert.Equal(new[] { 2, 3 }, shift("FindBoundingPVIs", 110.0, range[1], pr));
            // Moving PVI 2 back by 20 puts it at 100, the end of PVI 1's curve, and is allowed.
            // Moving it back by 30 puts it at 90, inside that curve, and is refused.
            Assert.Equal(new[] { true, false }, new[] { -20.0, -30.0 }.Select(d => (bool)shift("ShiftPossible", d, 2, 3, pr, al)));
        }

        [Fact]
        public void StationRangeShowsTheRangeMessageForAClearedStation()
        {
            Drawing.New();
            Alignment road = alignment("Road", 0, 0, 178.544, 0);
            var (al, pr) = (new AlignmentBase(road.ObjectId), new ProfileBase(profile(road, "FG", 0, 100, 170, 103).ObjectId));
            var shown = new List<string>();
            int ticks = 0;
            double[] range;
            using (var timer = new Forms.Timer { Interval = 100 })
            {
                // Each tick either closes a form other than the dialog, such as a message box, or
                // acts on the dialog. Clicks are posted with BeginInvoke so that the tick returns
                // before anything modal opens.
                timer.Tick += (s, e) =>
                {
                    Forms.Form dialog = Forms.Application.OpenForms.OfType<SelectStationRange>().SingleOrDefault();
                    Forms.Form other = Forms.Application.OpenForms.Cast<Forms.Form>().FirstOrDefault(f => f != dialog);
                    if (other != null)
                    {
                        shown.Add(other.GetType().Name);
                        other.Close();
                    }
                    else if (dialog != null)
                    {
                        // Clicked after the tick, so that the tick closes the message box it shows.
                        if (ticks++ == 0) control<Forms.TextBox>(dialog, "BeginningStation").Text = "";
                        // ticks counts dialog ticks. The first clears the beginning station and
                        // clicks OK, which raises the message. The next dialog tick clicks OK
                        // again, and Cancel is reached only from the third dialog tick on.
                        dialog.BeginInvoke((Action)control<Forms.Button>(dialog, ticks < 3 ? "OkayButton" : "Cancel").PerformClick);
                    }
                };
                timer.Start();
                range = SelectStationRange.GetStationRange(al, pr);
            }

            // Exactly one message box is expected, so after the message the second OK succeeds
            // with the full range.
            Assert.Equal(new[] { "MessageBoxForm" }, shown);
            Assert.Equal(new[] { 0, 178.54 }, range);
        }

        [Fact]
        public void ShiftFindsNoPviInARangeBesideTheProfile()
        {
            Drawing.New();
            Alignment road = alignment("Road", 0, 0, 200, 0);
            // The PVIs are at stations 20, 60, 120 and 160, with indices 0 to 3.
            var pr = new ProfileBase(profile(road, "FG", 20, 100, 60, 104, 120, 100, 160, 103).ObjectId);

            // 170 to 200 lies past the last PVI. The first index, 4, is one past the end and
            // exceeds the last index, 3, so no PVI lies in the range.
            Assert.Equal(new[] { 4, 3 }, shift("FindBoundingPVIs", 170.0, 200.0, pr));
            // 0 to 10 lies before the first PVI at 20, giving 0 and -1. 0 to 30 holds only PVI 0.
            Assert.Equal(new[] { 0, -1 }, shift("FindBoundingPVIs", 0.0, 10.0, pr));
            Assert.Equal(new[] { 0, 0 }, shift("FindBoundingPVIs", 0.0, 30.0, pr));
        }

        [Fact]
        public void ALinkIsWrittenAndMovesTheLinkedPviWhenTheMasterChanges()
        {
            Drawing.New();
            // Avenue runs east, and its PVI 1 is at station 50, where Cross runs north across it.
            Profile linked = profile(alignment("Avenue", 0, 0, 200, 0), "FG", 0, 100, 50, 101, 200, 104);
            // Cross starts at y -100, so it meets Avenue at Cross station 100, where Main's grade
            // from 90 to 110 gives 100.
            Profile master = profile(alignment("Cross", 50, -100, 50, 100), "Main", 0, 90, 200, 110);
            ProfileLinksDict.CreateDictionary();
            ProfileLinksDict.VerifyLinks();
            var window = new MainWindowViewModel();
            // PVILinks[1] is the row for Avenue's PVI at station 50.
            PVILinkViewModel row = window.PVILinks[1];
            row.MasterAlignment = new MasterAlignmentViewModel(window.Vm.Alignment, null).MasterAlignments.Single();
            row.Link = true;
            // With an elevation of 0.5, the linked PVI becomes 100 + 0.5 = 100.5.
            row.Elevation = 0.5;

            window.WritePVILinksCommand.Execute(null);
            ProfileLinksDict.ProfileLink link = ProfileLinksDict.GetProfileLinks().Single();
            Assert.Equal(new object[] { 50.0, true, 0.5, master.Handle }, new object[] { link.PVIStation, link.Link, link.Elevation, link.MasterProfileHandle });
            Assert.Equal(100.5, linked.PVIs[1].Elevation, 6);

            void change(double elevation)
            {
                using (Transaction tr = master.Database.TransactionManager.StartTransaction())
                {
                    ((Profile)tr.GetObject(master.ObjectId, OpenMode.ForWrite)).PVIs[1].Elevation = elevation;
                    tr.Commit();
                }
            }
            // Main's PVI 1 is the one at station 200. Setting it to 130 makes the grade 40/200, so
            // the crossing is at 90 + 20 = 110 and the linked PVI at 110.5. Nothing in this test
            // attaches a Modified handler itself.
            change(130);
            Assert.Equal(110.5, linked.PVIs[1].Elevation, 6);

            Links.Commands.DeleteProfileLinks();
            Assert.False(ProfileLinksDict.Exists());
            // Once the links are deleted, a change to the master leaves the linked PVI at 110.5.
            change(140);
            Assert.Equal(110.5, linked.PVIs[1].Elevation, 6);
        }

        [Fact]
        public void LinksThatFormACycleAreEachAppliedOnceWhenAMasterChanges()
        {
            Drawing.New();
            // Three parallel roads at y 0, 10 and 20, each with PVI 1 at station 100.
            Profile[] fg = new[] { 0, 10, 20 }.Select(y => profile(alignment("Road" + y, 0, y, 200, y), "FG", 0, 100, 100, 101, 200, 102)).ToArray();
            for (int i = 0; i < 3; i++)
            {
                // Links run from 0 to 1, 1 to 2 and 2 back to 0, closing a cycle. Each master gets
                // the event handler attached by hand.
                Profile master = fg[i], linked = fg[(i + 1) % 3];
                link(master, linked, 100, true);
                master.Modified += Links.Events.Callback_ProfileModified;
            }

            using (Transaction tr = fg[0].Database.TransactionManager.StartTransaction())
            {
                ((Profile)tr.GetObject(fg[0].ObjectId, OpenMode.ForWrite)).PVIs[1].Elevation = 110;
                tr.Commit();
            }

            // Setting road 0 to 110 gives road 1 110.5 and road 2 111. Road 0 then takes 111.5
            // from road 2, and the chain stops there, with each link applied once.
            Assert.Equal(new[] { 111.5, 110.5, 111 }, fg.Select(p => Math.Round(p.PVIs[1].Elevation, 6)));
        }

        [Fact]
        public void ALinkWrittenAgainAtItsStationReplacesTheEntryAndErasesItsRecord()
        {
            Drawing.New();
            Profile linked = profile(alignment("Avenue", 0, 0, 200, 0), "FG", 0, 100, 50, 101, 200, 104);
            Profile master = profile(alignment("Cross", 50, -100, 50, 100), "Main", 0, 90, 200, 110);
            link(master, linked, 50, true);
            // The second call at the same station replaces the first entry rather than adding a
            // second one.
            link(master, linked, 50, false);

            Assert.False(ProfileLinksDict.GetProfileLinks().Single().Link);
            Xrecord record = master.Database.Objects.OfType<Xrecord>().Single(x => !x.IsErased);
            // One live Xrecord remains, and its fifth value is expected to carry type code 1.
            Assert.Equal(1, record.Data.AsArray()[4].TypeCode);
        }

        [Fact]
        public void DeletedAndStaleLinksEraseTheirRecords()
        {
            Drawing.New();
            Profile linked = profile(alignment("Avenue", 0, 0, 200, 0), "FG", 0, 100, 50, 101, 150, 103, 200, 104);
            Profile master = profile(alignment("Cross", 50, -100, 150, 100), "Main", 0, 90, 200, 110);
            Profile gone = profile(alignment("Lane", 0, 10, 200, 10), "Lane", 0, 100, 200, 104);
            link(master, linked, 50, true);
            link(master, linked, 150, true);
            // Deleting by the linked alignment and profile handles erases both records.
            ProfileLinksDict.DeleteProfileLinks(linked.AlignmentId.Object.Handle, linked.Handle);
            Assert.DoesNotContain(master.Database.Objects.OfType<Xrecord>(), x => !x.IsErased);

            link(gone, linked, 50, true);
            link(gone, linked, 150, true);
            // Gone's two links and master's one link at station 200 make three entries before gone
            // is erased.
            link(master, linked, 200, true);
            erase(gone);
            // VerifyLinks drops the links whose master profile is erased, leaving master's single
            // link and its record.
            ProfileLinksDict.VerifyLinks();
            Assert.Equal(200, ProfileLinksDict.GetProfileLinks().Single().PVIStation);
            Assert.Single(master.Database.Objects.OfType<Xrecord>(), x => !x.IsErased);
        }

        [Fact]
        public void DeletingEveryLinkGoesPastAMasterProfileNoLongerInTheDrawing()
        {
            Drawing.New();
            Profile linked = profile(alignment("Avenue", 0, 0, 200, 0), "FG", 0, 100, 50, 101, 200, 104);
            Profile master = profile(alignment("Cross", 50, -100, 50, 100), "Main", 0, 90, 200, 110);
            link(master, linked, 50, true);
            // The link's master is erased before the delete command runs, and the dictionary is
            // still expected to be removed.
            erase(master);

            Links.Commands.DeleteProfileLinks();

            Assert.False(ProfileLinksDict.Exists());
        }

        /// <summary>Runs the job up to its name window (WPF, which cannot open here), then makes the profile from the PVIs it kept, named as the window's model names it.</summary>
        private static string createdBy<T>(Alignment alignment, string field, string suffix)
        {
            // An uninitialized instance lets the constructor run on an object the test keeps, so
            // its fields can still be read after the constructor throws.
            object job = FormatterServices.GetUninitializedObject(typeof(T));
            // ConstructorInfo.Invoke(obj, args) runs the parameterless constructor on job. It is
            // expected to fail at the WPF window, wrapped in a TargetInvocationException.
            var window = Assert.Throws<TargetInvocationException>(() => typeof(T).GetConstructor(Type.EmptyTypes).Invoke(job, null));
            Assert.Contains("PresentationFramework", window.InnerException.Message);
            // field names the private PointToPVI list that the constructor filled before reaching
            // the window.
            return create(new AlignmentBase(alignment.ObjectId), (List<PointToPVI>)typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(job), suffix);
        }

        private static string create(AlignmentBase road, IEnumerable<PointToPVI> pvis, string suffix = null)
        {
            var model = new NameStyle(road, suffix);
            ObjectId id = Support.CreateProfile(road, pvis.ToList(), model.ProfileName, model.ProfileStyle, model.LabelSet);
            // Returns the profile's name, a space and then the string form of its PVI collection,
            // which the asserts compare, for example Road-FG (1) (50,100) (150,110).
            return ((Profile)id.Object).Name + " " + ((Profile)id.Object).PVIs;
        }

        /// <summary>
        /// Find with true also searches nested controls, and Single fails if the name matches no
        /// control or several.
        /// </summary>
        private static T control<T>(Forms.Form form, string name) where T : Forms.Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// ShiftProfile's methods are private and static, so null is passed as the target.
        /// </summary>
        private static object shift(string method, params object[] arguments) =>
            typeof(ShiftProfile).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);

        private static void link(Profile master, Profile linked, double station, bool on)
        {
            ProfileLinksDict.CreateDictionary();
            // The arguments are the master's alignment and profile handles, the linked alignment
            // and profile handles, the link flag, the linked PVI station, 0 and 0.5. The 0.5
            // matches the rise each link adds in the cycle test.
            ProfileLinksDict.AddProfileLink(master.AlignmentId.Object.Handle, master.Handle, linked.AlignmentId.Object.Handle, linked.Handle, on, station, 0, 0.5);
        }

        private static void erase(DBObject obj)
        {
            using (Transaction tr = obj.Database.TransactionManager.StartTransaction())
            {
                tr.GetObject(obj.ObjectId, OpenMode.ForWrite).Erase();
                tr.Commit();
            }
        }

        private static Alignment alignment(string name, params double[] xy)
        {
            // xy holds x,y pairs. Every radius is zero, so the alignment has no arcs, and integer
            // halving ignores an odd trailing value.
            var alignment = new Alignment(name, Enumerable.Range(0, xy.Length / 2).Select(i => new Point2d(xy[2 * i], xy[2 * i + 1])).ToList(), new double[xy.Length / 2]);
            Drawing.Add(alignment);
            return alignment;
        }

        private static Profile profile(Alignment alignment, string name, params double[] pvis)
        {
            // The profile is laid out on the alignment found by name, on layer 0 with the Standard
            // style and label set. pvis holds station and elevation pairs.
            var profile = (Profile)Profile.CreateByLayout(name, CivilApplication.ActiveDocument, alignment.Name, "0", "Standard", "Standard").Object;
            for (int i = 0; i < pvis.Length; i += 2) profile.PVIs.AddPVI(pvis[i], pvis[i + 1]);
            return profile;
        }
    }
}
