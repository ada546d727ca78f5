/*
 * Runs the add-in's commands end to end in fresh drawings, seeding COGO points, alignments and a
 * TIN surface and scripting the answers their prompts read. The point helper numbers a COGO point,
 * places it in model space and returns it so a test can later read its handle or rotation. Results
 * are checked through the captured output, the view system variables, the points themselves or a
 * written file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.COM;
using PrivaNex.EvdeTix;
using PrivaNex.EvdeTix.General.Objects.UserControls.AlignmentProfileSelector;
using PrivaNex.EvdeTix.PointUtilities;
using PrivaNex.EvdeTix.SurfaceUtilities;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Tests
{
    public class EvdeTixTests
    {
        [Fact]
        public void LoadingTheAddInSaysSoInAnOpenDrawingAndACheckedCommandStopsAtTheLicence()
        {
            Document document = Drawing.New();
            point(1, 0, 0);
            // The extension class comes from the assembly attribute; initializing it with no
            // active drawing prints nothing, so the greeting appears once, from the second call
            // made with the drawing active.
            Type application = typeof(Commands).Assembly.GetCustomAttribute<ExtensionApplicationAttribute>().Type;
            Application.DocumentManager.MdiActiveDocument = null;
            ((IExtensionApplication)Activator.CreateInstance(application)).Initialize();
            Application.DocumentManager.MdiActiveDocument = document;
            ((IExtensionApplication)Activator.CreateInstance(application)).Initialize();

            // The command goes through the licence check, which refuses, so the output holds the
            // refusal and no point list.
            Commands.AvailablePoints();

            Assert.Equal("\nCALTANOR Tools Initialized.\nNo PrivaNex licence is held: the licence check refuses.", Drawing.Output.ToString());
        }

        [Fact]
        public void DeleteDictionaryRemovesTheSettingsDictionary()
        {
            Drawing.New();
            // Creating the settings record is enough to make the dictionary exist before the
            // command deletes it.
            new SettingsDictionary("EVDETIX_SETTINGS", "STATION_LABEL_SETTINGS");

            Commands.DeleteDictionary();

            Assert.False(Utilities.DictionaryExists("EVDETIX_SETTINGS"));
            Assert.Equal("\nCALTANOR Tools Message: EVDETIX_SETTINGS dictionary deleted.", Drawing.Output.ToString());
        }

        [Theory]
        [InlineData("9 2 5 1", "3-4, 6-8, 10+")]
        [InlineData("7 3", "1-2, 4-6, 8+")]
        [InlineData("1", "2+")]
        public void AvailablePointsListsEveryGap(string numbers, string free)
        {
            Drawing.New();
            foreach (string number in numbers.Split(' ')) point(int.Parse(number), 0, 0);

            new AvailPoints().AvailablePoints();

            Assert.Equal("\nAvailable Points: " + free, Drawing.Output.ToString());
        }

        [Fact]
        public void AlignmentProfileSelectorHoldsNoneWhereThereAreNoAlignmentsOrProfiles()
        {
            Drawing.New();
            var selector = new ViewModel();
            Assert.Null(selector.Alignment);
            Assert.Null(selector.Profile);

            // The only answer is the new alignment's handle; with no profiles on it the selector's
            // profile list is empty and Profile stays null.
            Drawing.Answer(Drawing.Add(new Alignment("Road", new[] { new Point2d(0, 0), new Point2d(100, 0) }, new double[] { 0, 0 })));
            selector.PickAlignmentCommand.Execute(null);
            Assert.Equal("Road", selector.Alignment.Name);
            Assert.Empty(selector.Profiles);
            Assert.Null(selector.Profile);
        }

        [Fact]
        public void RotatePointsTurnsTheSelectedPointsAndTheirLabels()
        {
            Drawing.New();
            CogoPoint a = point(1, 0, 0), b = point(2, 5, 5), other = point(3, 9, 9);
            // Both handles on one line make up the selection and 30 is the angle in degrees; the
            // third point is left out to show it keeps rotation 0.
            Drawing.Answer(a.Handle + " " + b.Handle + "\n30");

            new RotatePoints().RotatePts();

            foreach (CogoPoint p in new[] { a, b })
                Assert.Equal(new[] { Math.PI / 6, Math.PI / 6 }, new[] { p.Rotation, p.LabelRotation });
            Assert.Equal(0, other.Rotation);
        }

        [Fact]
        public void ZoomToPointCentresTheViewOnThePointOfThatNumberOrSaysItIsMissing()
        {
            // The answer 7 matches no point and draws the not-found message; 2 then finds the
            // point at (30,40).
            COM.C3D_Doc = Drawing.New("7\n2\n\n");
            point(2, 30, 40);

            new ZoomToPoint().ZoomToPointCommand();
            Assert.EndsWith("\nPoint not found in drawing.", Drawing.Output.ToString());

            new ZoomToPoint().ZoomToPointCommand();
            // The view centre moves to the point and the view height is set to 50.
            Assert.Equal(new Point3d(30, 40, 0), Application.GetSystemVariable("VIEWCTR"));
            Assert.Equal(50.0, Application.GetSystemVariable("VIEWSIZE"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("de-DE")]
        public void ExportSurfaceWritesEachVertexAsXYZ(string culture)
        {
            string file = Path.GetTempFileName();
            Drawing.New();
            var surface = new TinSurface("Ground", new[] { new Point3d(0, 0, 100), new Point3d(10, 0, 101.5), new Point3d(10, 10, 102), new Point3d(0, 10, 99.25) });
            Drawing.Answer(Drawing.Add(surface) + "\n" + file);

            CultureInfo before = CultureInfo.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            // The culture is put back in finally so a failing export cannot leave later tests
            // running under German.
            try { new ExportSurfaceXYZ().ExportSurfaceToXYZ(); }
            finally { Thread.CurrentThread.CurrentCulture = before; }

            Assert.Equal(new[] { "0,0,100", "10,0,101.5", "10,10,102", "0,10,99.25" }, File.ReadAllLines(file));
        }

        /// <summary>
        /// Adds the numbered point to model space at the given place and returns it so tests can
        /// read its handle and rotation after a command runs.
        /// </summary>
        private static CogoPoint point(int number, double x, double y)
        {
            var point = new CogoPoint(number, new Point3d(x, y, 0), "");
            Drawing.Add(point);
            return point;
        }
    }
}
