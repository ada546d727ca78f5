/*
 * Runs the multiple-labelling command along an alignment going east 100 then north 100, creating
 * station-offset labels for picked points, lines and nested lines. The start helper builds that
 * drawing, adds a label style with a profile elevation reference text, saves the settings and
 * queues the alignment's handle ahead of the test's answers; it also keeps that handle in the road
 * field for tests that queue their own answers. Labels are then read straight from the database.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.Civil3D.LabelMultiple;
using PrivaNex.Civil3D.LabelMultiple.Settings;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;
using Settings = PrivaNex.Civil3D.LabelMultiple.Settings.Settings;

namespace PrivaNex.Tests
{
    public class LabelMultipleTests
    {
        [Fact]
        public void PointsInsideTheCorridorAreLabelledAndSelectedOthersRejected()
        {
            // Point 20,5 is labelled with the 30 that gives the π/6 rotation below; 20,-70 lies 70
            // off the alignment and -10,5 lies before its start, each rejected with its own
            // message; the empty answer ends picking.
            Database database = start("20,5", "30", "20,-70", "-10,5", "");

            new LabelMultiple(LabelMultiple.LabelingType.Points);

            StationOffsetLabel label = Assert.Single(labels(database));
            Assert.Equal(new Point3d(20, 5, 0), label.Location);
            Assert.Equal(Math.PI / 6, label.RotationAngle, 9);
            Assert.True(label.AnchorMarkerStyleId.IsNull);
            Assert.Contains("Point chosen is outside of corridor", Drawing.Output.ToString());
            Assert.Contains("Point chosen is not adjacent to alignment", Drawing.Output.ToString());
            // The new label is left as the pick-first selection.
            Assert.Equal(new[] { label.ObjectId }, Application.DocumentManager.MdiActiveDocument.Editor.PickFirst);
        }

        [Fact]
        public void LinesAreLabelledAtTheEndNearerTheAlignmentTurnedAlongTheLine()
        {
            Database database = start();
            string near = Drawing.Add(new Line(new Point3d(20, 5, 0), new Point3d(20, 30, 0)));
            string far = Drawing.Add(new Line(new Point3d(70, -40, 0), new Point3d(60, -5, 0)));
            var polyline = new Polyline();
            polyline.AddVertexAt(0, new Point2d(30, 5), 0, 0, 0);
            polyline.AddVertexAt(1, new Point2d(30, 30), 0, 0, 0);
            string segment = Drawing.Add(new ParcelSegment { StartPoint = new Point3d(40, 5, 0), EndPoint = new Point3d(40, 30, 0) });
            // After the alignment, one selection holds every line-like object: two lines, a
            // polyline and a parcel segment.
            Drawing.Answer(road + "\n" + near + " " + far + " " + Drawing.Add(polyline) + " " + segment);

            new LabelMultiple(LabelMultiple.LabelingType.Lines);

            // Each label sits at the end nearer the alignment and turns along the object: the
            // first line runs north from (20,5), so 90°; for the far line (60,-5) is nearer, and
            // the direction from it to (70,-40) is about -74°, which reads 286° after rounding.
            Assert.Equal(new[] { "(20,5,0) 90", "(60,-5,0) 286", "(30,5,0) 90", "(40,5,0) 90" }, labels(database).Select(l => l.Location + " " + Math.Round(l.RotationAngle * 180 / Math.PI)));
        }

        [Fact]
        public void NestedLinesAreLabelledAndOtherNestedPicksRejected()
        {
            Database database = start();
            var block = new BlockTableRecord { Name = "Curb" };
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                ((BlockTable)tr.GetObject(database.BlockTableId, OpenMode.ForWrite)).Add(block);
                // The nested line's end (40,-3) is 3 from the alignment, nearer than (40,-20), so
                // that is where the label goes.
                block.AppendEntity(new Line(new Point3d(40, -20, 0), new Point3d(40, -3, 0)));
                tr.Commit();
            }
            string insert = Drawing.Add(new BlockReference(new Point3d(0, 0, 0), block.ObjectId));
            // Two nested picks follow the alignment, the block reference and the one line inside
            // its definition; only the line yields a label, and the other pick draws the
            // not-a-line message.
            Drawing.Answer(road + "\n" + insert + "\n" + block.Cast<ObjectId>().Single().Handle);

            new LabelMultiple(LabelMultiple.LabelingType.NestedLines);

            Assert.Equal(new Point3d(40, -3, 0), Assert.Single(labels(database)).Location);
            Assert.Contains("Selected nested entity is not a line", Drawing.Output.ToString());
        }

        [Fact]
        public void SettingsOkIsEnabledOnceALabelStyleIsChosenAndSavesWhatIsReadBack()
        {
            Drawing.New();
            var settings = new Settings();
            var viewModel = new ViewModel(settings) { CorridorWidth = 60 };
            // OK stays disabled until a label style is chosen, even with a corridor width set.
            Assert.False(viewModel.OKCommand.CanExecute(null));

            viewModel.LabelStyle = settings.LabelStyleCollection[0];
            Assert.True(viewModel.OKCommand.CanExecute(null));
            viewModel.OKCommand.Execute(null);

            var read = new Settings();
            // A fresh Settings reads back what OK saved: the style name, width 60 and a record
            // that is not null.
            Assert.Equal(new object[] { "Standard", 60.0, false }, new object[] { read.LabelStyle.Name, read.CorridorWidth, read.IsNull });
        }

        [Fact]
        public void CreateMakesTheStationElevationStyleOnceThenTakesTheOneThere()
        {
            Drawing.New();
            var settings = new Settings();

            // The first call creates the style and shows no form; the second finds it already
            // there and shows one form, and no second copy is added.
            Assert.Equal(0, Drawing.ClosingForms(settings.CreateLabelStyle));
            Assert.Equal(1, Drawing.ClosingForms(settings.CreateLabelStyle));

            Assert.Equal("CALTANOR Station Elevation", settings.LabelStyle.Name);
            Assert.Single(settings.LabelStyleCollection, s => s.Name == settings.LabelStyleName);
            using (Transaction tr = settings.LabelStyle.ObjectId.Database.TransactionManager.StartTransaction())
            {
                var style = (LabelStyle)tr.GetObject(settings.LabelStyle.ObjectId, OpenMode.ForRead);
                // The created style holds exactly one text component and one referencing text
                // component.
                Assert.Equal(new[] { 1, 1 }, new[] { LabelStyleComponentType.Text, LabelStyleComponentType.ReferencingTextComponent }.Select(t => style.GetComponents(t).Count));
            }
        }

        /// <summary>
        /// Handle of the alignment from the latest start call, for tests that queue their own
        /// answers.
        /// </summary>
        private static string road;

        /// <summary>A new drawing with the road alignment, a label style with a reference text, settings saved as the settings model saves them, and the answers.</summary>
        private static Database start(params string[] answers)
        {
            Database database = Drawing.New().Database;
            road = Drawing.Add(new Alignment("Main", new[] { new Point2d(0, 0), new Point2d(100, 0), new Point2d(100, 100) }, new double[] { 0, 50, 0 }));
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                // The style is committed before Settings is made, so its collection lists
                // Elevation for the Find below.
                ObjectId style = CivilApplication.ActiveDocument.Styles.LabelStyles.AlignmentLabelStyles.StationOffsetLabelStyles.Add("Elevation");
                ((LabelStyle)tr.GetObject(style, OpenMode.ForWrite)).AddReferenceTextComponent("Elevation", ReferenceTextComponentSelectedType.ProfileElevation);
                tr.Commit();
            }
            var settings = new Settings();
            settings.LabelStyle = settings.LabelStyleCollection.Find(s => s.Name == "Elevation");
            settings.WriteSettings();
            // The alignment's handle goes first in the answers, ahead of the test's own.
            Drawing.Answer(road + "\n" + string.Join("\n", answers));
            return database;
        }

        private static StationOffsetLabel[] labels(Database database) => database.Objects.OfType<StationOffsetLabel>().ToArray();
    }
}
