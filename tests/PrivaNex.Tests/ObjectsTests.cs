/*
 * Exercises the Civil 3D object wrappers against drawings built in memory: picking an alignment by
 * a typed handle, listing an alignment's entities with their stations and geometry point codes,
 * projecting COGO points onto an alignment and a profile, and filtering assemblies by corridor
 * use. Each test first calls Drawing.New, then builds what it needs with the private helpers.
 */
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using Xunit;
using Assembly = Autodesk.Civil.DatabaseServices.Assembly;
using Point = PrivaNex.Civil3D.Objects.Point;
using Subassembly = Autodesk.Civil.DatabaseServices.Subassembly;

namespace PrivaNex.Tests
{
    public class ObjectsTests
    {
        [Fact]
        public void GetAlignmentTakesTheAlignmentPickedByHandle()
        {
            Drawing.New();
            road("Road");
            // Two alignments exist, so the answer queued for the prompt, Ramp's handle, decides
            // which one GetAlignment returns.
            Drawing.Answer(road("Ramp").Handle.ToString());

            Assert.Equal("Ramp", new GetAlignment().AlignmentBase.Name);
        }

        [Fact]
        public void AlignmentEntitiesOfLineArcLineHaveTheirStationsAndGeometryPointCodes()
        {
            Drawing.New();
            var entities = new AlignmentEntities(new AlignmentBase(road("Road").ObjectId));

            Assert.Equal(new[] { "POB-PC", "PC-PT", "PT-POE" }, entities.Select(e => e.BeginGeometryPointCode + "-" + e.EndGeometryPointCode));
            // Three entities give four stations: the three starts plus the last end. The arc is a
            // quarter of 2π·50 = 78.54 long, and rounding to two places lets the values match
            // exactly.
            Assert.Equal(new[] { 0, 50, 128.54, 178.54 }, entities.Select(e => Math.Round(e.StartStation, 2)).Concat(new[] { Math.Round(entities[2].EndStation, 2) }));
            // Station 100 lies between 50 and 128.54, inside the arc.
            Assert.Equal(AlignmentEntityType.Arc, entities.GetEntityAtStation(100).EntityType);
        }

        [Fact]
        public void PointTakesStationOffsetAndProfileElevationAndStaysAtZeroOffTheAlignment()
        {
            Database database = Drawing.New().Database;
            var alignment = new AlignmentBase(road("Road").ObjectId);
            ObjectId profileId = Profile.CreateByLayout("FG", CivilApplication.ActiveDocument, "Road", "0", "Standard", "Standard");
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                var profile = (Profile)tr.GetObject(profileId, OpenMode.ForWrite);
                // PVIs are added out of station order. The grade between them is (110 - 100) / 100
                // = 0.1, so at station 20 the elevation is 100 + 2 = 102.
                profile.PVIs.AddPVI(100, 110);
                profile.PVIs.AddPVI(0, 100);
                tr.Commit();
            }

            // (20,-5) sits 5 below the eastward first tangent, giving station 20 and an offset
            // expected as positive 5.
            var beside = new Point(cogoPoint(20, -5), alignment) { ProfileBase = new ProfileBase(profileId) };
            // (-10,5) lies before the start of the alignment, and both its station and offset are
            // expected to be 0. This point has no profile set.
            var off = new Point(cogoPoint(-10, 5), alignment);

            Assert.Equal(new double[] { 20, 5, 102 }, new[] { beside.Station, beside.Offset, beside.ProfileElevation }.Select(v => Math.Round(v, 6)));
            Assert.Equal("0+20.00", beside.StationFormatted);
            Assert.Equal(new double[] { 0, 0 }, new[] { off.Station, off.Offset });

            var far = new Alignment("Far", new[] { new Point2d(500, 0), new Point2d(600, 0) }, new double[2]);
            Drawing.Add(far);
            // Setting AlignmentBase afterwards retargets the point to Far. x 20 falls before Far's
            // start at x 500, so the point reads as off the alignment.
            var moved = new Point(cogoPoint(20, -5), alignment) { AlignmentBase = new AlignmentBase(far.ObjectId) };
            Assert.Equal("Far", moved.Alignment);
            Assert.Equal(new double[] { 0, 0 }, new[] { moved.Station, moved.Offset });
        }

        [Fact]
        public void UnusedAssembliesLeaveOutEveryAssemblyARegionApplies()
        {
            Drawing.New();
            // Road and Ramp both go into the single region of corridor Main. Spare carries two
            // subassemblies, and no region uses it.
            ObjectId road = assembly("Road"), ramp = assembly("Ramp");
            assembly("Spare", "Lane R", "Lane L");
            Drawing.Add(new Corridor("Main", new[] { new[] { road, ramp } }));

            // false selects the assemblies that no corridor region applies, as the expected list
            // shows.
            var unused = new Assemblies(false);

            Assert.Equal(new[] { "Spare" }, unused.Select(a => a.Name));
            Subassemblies subassemblies = unused[0].Subassemblies;
            // The assertions expect index 0 to be Lane R and index 1 to be Lane L, the order in
            // which they were added.
            Assert.True(subassemblies.NameExists(subassemblies[0], "Lane R"));
            Assert.False(subassemblies.NameExists(subassemblies[1], "Lane R"));
        }

        [Fact]
        public void DrawingContainsAssembliesOnlyOnceOneIsMade()
        {
            Drawing.New();
            Assert.False(Assemblies.DrawingContainsAssemblies());

            assembly("Road");
            Assert.True(Assemblies.DrawingContainsAssemblies());
        }

        /// <summary>East from (0,0), a left quarter turn of radius 50 about (50,50), then north: stations 0, 50, 128.54, 178.54.</summary>
        private static Alignment road(string name)
        {
            var alignment = new Alignment(name, new[] { new Point2d(0, 0), new Point2d(100, 0), new Point2d(100, 100) }, new double[] { 0, 50, 0 });
            Drawing.Add(alignment);
            return alignment;
        }

        /// <summary>
        /// Point takes the COM point, so the helper returns the CogoPoint's AcadObject rather than
        /// the .NET object.
        /// </summary>
        private static Autodesk.AECC.Interop.Land.AeccPoint cogoPoint(double x, double y)
        {
            var point = new CogoPoint(1, new Point3d(x, y, 0), "");
            Drawing.Add(point);
            return (Autodesk.AECC.Interop.Land.AeccPoint)point.AcadObject;
        }

        /// <summary>
        /// Each named subassembly is attached on the right side to the new assembly through its
        /// ObjectId, which is why the assembly is added first.
        /// </summary>
        private static ObjectId assembly(string name, params string[] subassemblies)
        {
            var made = new Assembly(name);
            Drawing.Add(made);
            foreach (string subassembly in subassemblies)
                Drawing.Add(new Subassembly(subassembly, "Subassembly.LaneSuperelevationAOR", SubassemblySideType.Right, made.ObjectId));
            return made.ObjectId;
        }
    }
}
