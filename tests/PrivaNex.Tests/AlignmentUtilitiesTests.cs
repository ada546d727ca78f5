/*
 * Runs the EvdeTix alignment tools end to end in the stub host. Each test opens a fresh drawing
 * with Drawing.New and builds the input objects. It then queues the command-line answers with
 * Drawing.Answer, runs a command or a view model, and checks the entities, points and printed
 * output left behind. SOEForm is driven through its controls by name. The labelling tests fill it
 * and press OK before their command runs, so the command finds the settings that OK stored.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.Civil3D.COM;
using PrivaNex.Civil3D.Objects;
using PrivaNex.EvdeTix;
using PrivaNex.EvdeTix.AlignmentUtilities.Labeling;
using PrivaNex.EvdeTix.AlignmentUtilities.Stakeout;
using Xunit;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;

namespace PrivaNex.Tests
{
    public class AlignmentUtilitiesTests
    {
        [Fact]
        public void SettingsFormListsTheDrawingsLayersAndStylesRefusesABadNumberAndStoresWhatItsFieldsHold()
        {
            Document document = Drawing.New();
            new Layer(document, "C-TEXT");
            using (Transaction tr = document.Database.TransactionManager.StartTransaction())
            {
                ((DimStyleTable)tr.GetObject(document.Database.DimStyleTableId, OpenMode.ForWrite)).Add(new DimStyleTableRecord { Name = "Civil" });
                tr.Commit();
            }
            using (var form = new SOEForm())
            {
                form.Show();
                Assert.Equal(new[] { "*Current*", "0", "C-TEXT" }, ((ComboBox)control(form, "AboveLayer")).Items.Cast<object>().Select(i => i.ToString()));
                Assert.Equal(new[] { "*Current*", "Civil", "Standard" }, ((ComboBox)control(form, "DimStyleCombo")).Items.Cast<object>().Select(i => i.ToString()));
                // "6O" ends in a capital letter O, not a zero, so the width does not parse; the
                // form shows its message and stores nothing, as the next assertion checks.
                ok(form, ("CorridorWidth", "6O"));
                Assert.Equal("Corridor Width MUST be a numeric value", control(form, "MessageLabel").Text);
                Assert.False(EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS"));
                ok(form, ("CorridorWidth", "60"), ("AboveLayer", "C-TEXT"), ("DimStyleCombo", "Civil"), ("Polyline", "1"));
            }

            // The record holds every field in a fixed order: the changed fields show as 60 and
            // C-TEXT in the 16th and 17th values and Civil last, and the other values are what the
            // form starts with.
            Assert.Equal("1|0|1|0|0|5|{Station} {+/-}{Offset}|TC {Elevation}|0|0|0|0|0|*Current*|0.18|60|C-TEXT|*Current*|0.1|0|0|0|0|*Current*|Civil",
                string.Join("|", new SettingsDictionary("EVDETIX_SETTINGS", "STATION_LABEL_SETTINGS").Data.AsArray().Select(v => v.Value)));
            // A second form reads the stored record back into its fields, so the values outlive
            // the first form.
            using (var again = new SOEForm())
            {
                again.Show();
                Assert.Equal(new[] { "60", "C-TEXT", "Civil" }, new[] { "CorridorWidth", "AboveLayer", "DimStyleCombo" }.Select(name => control(again, name).Text));
                Assert.True(((RadioButton)control(again, "Polyline")).Checked);
            }
        }

        [Fact]
        public void SingleLabelsEachAcceptedPointAtATypedElevationRejectsOnePastTheCorridorAndAddsThePoints()
        {
            // Manual elevations, point setting and a 60 wide corridor are switched on through the
            // form before the command runs.
            Database database = labelling(("EnterManually", "1"), ("SetPoints", "1"), ("CorridorWidth", "60"));
            // The point 20,-40 lies 40 right of the eastward road, more than half the 60 width, so
            // it is refused; 20,5 and 40,-10 lie 5 left and 10 right and are taken.
            Drawing.Answer(road + "\n20,5\n100\n30,15\n\nTC\n20,-40\n40,-10\n101\n50,-20\n\nEP\n");

            new SOELabels().SOELabelSingle();

            MText[] texts = database.Objects.OfType<MText>().ToArray();
            // 20,5, left of the road, reads as offset -5.00 and 40,-10, right of it, as +10.00;
            // both second lines say TC, as in the stored TC {Elevation} format, while the points
            // keep the typed TC and EP.
            Assert.Equal(new[] { "0+20.00 -5.00\\PTC 100.00", "0+40.00 +10.00\\PTC 101.00" }, texts.Select(t => t.Contents));
            // Each leader's annotation is the matching label's MText, in the same order.
            Assert.Equal(texts.Select(t => t.ObjectId), database.Objects.OfType<Leader>().Select(l => l.Annotation));
            Assert.Contains("\nPoint chosen is outside of corridor.", Drawing.Output.ToString());
            Assert.Equal(new[] { "20,5,100 TC", "40,-10,101 EP" }, database.Objects.OfType<CogoPoint>().Select(p => $"{p.Easting},{p.Northing},{p.Elevation} {p.RawDescription}"));
        }

        [Fact]
        public void MultipleLinesAreLabelledAlongThemAtTheirNearerEndsAndNoProblemIsReported()
        {
            Database database = labelling();
            string near = Drawing.Add(new Line(new Point3d(20, 5, 0), new Point3d(20, 30, 0)));
            string far = Drawing.Add(new Line(new Point3d(45, -30, 0), new Point3d(40, -8, 0)));
            Drawing.Answer(road + "\n" + near + " " + far);

            new SOELabels().SOELabelMultipleLines();

            // Each line is labelled at its end nearer the road and turned along the line away from
            // that end: (20,5) to (20,30) gives station 20, offset -5 and 90 degrees; (40,-8)
            // towards (45,-30) gives station 40, offset +8 and about 283 degrees.
            Assert.Equal(new[] { "0+20.00 -5.00 90", "TC 0.00 90", "0+40.00 +8.00 283", "TC 0.00 283" },
                database.Objects.OfType<MText>().Select(t => t.Contents + " " + Math.Round(t.Rotation * 180 / Math.PI)));
            Assert.DoesNotContain("Problem", Drawing.Output.ToString());
        }

        [Fact]
        public void ListPrintsTheStationAndOffsetOfEachPointAndStopsAtOneOffTheAlignment()
        {
            Drawing.New();
            // (20,5) is at station 20, 5 left; (100,60) is 10 past the arc's end at (100,50) on
            // the north tangent, so 128.54 + 10 = 138.54 with no offset; (-5,5) lies before
            // station 0, which ends the listing.
            Drawing.Answer(Drawing.Add(lineArc()) + "\n20,5\n100,60\n-5,5\n");

            new SOELabels().SOEList();

            Assert.EndsWith("\nSta: 0+20.00  Offset: -5.00\nNext Point: 100,60\nSta: 1+38.54  Offset: 0.00\nNext Point: -5,5\nPoint Chosen is not parallel to the alignment.", Drawing.Output.ToString());
        }

        [Fact]
        public void StakeoutPointsAreTheRangesFeaturesAndCurveIncrementsAndOkSetsThemAtTheirOffsets()
        {
            Document document = Drawing.New();
            COM.C3D_Doc = document;
            Alignment alignment = lineArc();
            Drawing.Add(alignment);
            var profile = new Profile("FG", alignment.ObjectId);
            Drawing.Add(profile);
            profile.PVIs.AddPVI(0, 100);
            profile.PVIs.AddPVI(90, 110).SetCurve(ProfileEntityType.ParabolaSymmetric, 30, 30);
            profile.PVIs.AddPVI(alignment.EndingStation, 100);

            var viewModel = new ViewModel(new AlignmentBase(alignment.ObjectId), new ProfileBase(profile.ObjectId))
            {
                Curves = true, StartStation = 45, EndStation = 95, CenterSOffset = 2, AtLeft = true, LeftOffset = -10, LeftSOffset = -0.5,
                GradeValue = 2, PointDescription = "{Feature} {Station} {Offset} {RT/LT}"
            };
            // The range 45 to 95 takes the arc's start at 50 (PC), the vertical curve's start at
            // 90 - 30 = 60 (BVC), 75 with no feature, and the high point: grades of +10/90 and
            // -10/88.54 over the 60 long curve put it at 60 + 29.75 = 89.75.
            Assert.Equal(new[] { "50 PC", "60 BVC", "75 ", "89.75 HP" }, viewModel.StakeoutPoints.Select(p => Math.Round(p.Station, 2) + " " + p.Feature));
            viewModel.OKCommand.Execute(null);

            CogoPoint[] points = document.Database.Objects.OfType<CogoPoint>().ToArray();
            // Points come in pairs, centre then left, for each stakeout station in station order.
            Assert.Equal(new[] { "PC 0+50.00", "PC 0+50.00 10.00 LT", "BVC 0+60.00", "BVC 0+60.00 10.00 LT", "0+75.00", "0+75.00 10.00 LT", "HP 0+89.75", "HP 0+89.75 10.00 LT" },
                points.Select(p => p.RawDescription));
            // The centre point lies 2 right at (50,-2), at the tangent elevation 100 + 50 × 10/90
            // = 105.556; the left point lies 10.5 left and 0.2 higher, which is 2 percent of the
            // 10 offset.
            Assert.Equal(new[] { "50,-2,105.556", "50,10.5,105.756" }, points.Take(2).Select(p => FormattableString.Invariant($"{p.Easting:0.###},{p.Northing:0.###},{p.Elevation:0.###}")));
            Assert.Equal(2, new ViewModel(new AlignmentBase(alignment.ObjectId), null).CenterSOffset);
        }

        /// <summary>
        /// Set by labelling to the string Drawing.Add returned for the road, which the labelling
        /// tests give first in their answers, so it holds only after labelling has run.
        /// </summary>
        private static string road;

        /// <summary>East from (0,0), a left quarter turn of radius 50 about (50,50), then north: stations 0, 50, 128.54, 178.54.</summary>
        private static Alignment lineArc() => new Alignment("Road", new[] { new Point2d(0, 0), new Point2d(100, 0), new Point2d(100, 100) }, new double[] { 0, 50, 0 });

        /// <summary>A drawing with the road and the label settings of the settings form, its named fields changed.</summary>
        private static Database labelling(params (string name, string value)[] fields)
        {
            Document document = Drawing.New();
            COM.C3D_Doc = document;
            road = Drawing.Add(lineArc());
            using (var form = new SOEForm())
            {
                form.Show();
                // With no fields given, the form's starting values are stored as they are.
                ok(form, fields);
            }
            return document.Database;
        }

        /// <summary>Sets the fields (a check box or radio button by "1") and presses OK.</summary>
        private static void ok(Form form, params (string name, string value)[] fields)
        {
            foreach (var (name, value) in fields)
            {
                Control field = control(form, name);
                // Any value other than "1" unchecks, so "0" clears a box or radio button.
                if (field is CheckBox box) box.Checked = value == "1";
                else if (field is RadioButton radio) radio.Checked = value == "1";
                else field.Text = value;
            }
            ((Button)control(form, "OkayButton")).PerformClick();
        }

        /// <summary>
        /// Find searches nested containers too; Single throws unless exactly one control has the
        /// name, so a renamed control fails the test here.
        /// </summary>
        private static Control control(Form form, string name) => form.Controls.Find(name, true).Single();
    }
}
