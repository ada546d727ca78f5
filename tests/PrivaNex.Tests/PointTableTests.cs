/*
 * Drives the point-table commands end to end. The point-table view model takes a point group or an
 * on-screen pick and builds an AutoCAD table, the update view model rewrites an existing table,
 * and the settings view model reorders and stores the columns. Prompt answers are queued with
 * Drawing.Answer or passed to drawing before a command runs. tables() reads every Table back from
 * the active drawing, and drawing sets COM.C3D_Doc to the new document.
 */
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.Civil3D.PointTable;
using PrivaNex.Civil3D.PointTable.Settings;
using PrivaNex.Civil3D.PointTable.Update;
using Xunit;
using COM = PrivaNex.Civil3D.COM.COM;
using Table = Autodesk.AutoCAD.DatabaseServices.Table;
using ViewModel = PrivaNex.Civil3D.PointTable.ViewModel;

namespace PrivaNex.Tests
{
    public class PointTableTests
    {
        [Fact]
        public void TableOfATickedGroupListsItsPointsByNumberEachColumnKeyed()
        {
            Table table = groupTable(out _);

            // One title row, one header row and one row per point make 2 + 3 = 5.
            Assert.Equal(5, table.Rows.Count);
            Assert.Equal("POINT TABLE", table.Cells[0, 0].TextString);
            // Rows come out by point number (1, 2, 3), not in the group's order 3, 1, 2.
            Assert.Equal(new[] { "1", "2", "3" }, new[] { 2, 3, 4 }.Select(r => table.Cells[r, 0].TextString));
            // Row 3 is point 2 at (20,5). Column 2 shows its easting 20 to two places, and column
            // 4 shows its description mh in capitals.
            Assert.Equal(new[] { "20.00", "MH" }, new[] { 2, 4 }.Select(c => table.Cells[3, c].TextString));
            // Each of the eight header cells carries its column's Contents under the
            // CALTANOR_POINTTABLE key, in settings order.
            Assert.Equal(new Settings(true).Columns.Select(c => c.Contents), Enumerable.Range(0, 8).Select(c => table.Cells[1, c].GetCustomData("CALTANOR_POINTTABLE")));
        }

        [Fact]
        public void PickedPointsTakeStationAndOffsetOnThePickedAlignment()
        {
            CogoPoint[] points = drawing();
            string road = Drawing.Add(new Alignment("Road", new[] { new Point2d(0, 0), new Point2d(100, 0) }, new double[2]));
            // Answers are given in prompt order: the three point handles, then the alignment
            // handle, then the table's insertion point.
            Drawing.Answer(string.Join(" ", points.Select(p => p.Handle)) + "\n" + road + "\n0,0");
            var viewModel = new ViewModel(new Model()) { SingleAlignment = true };

            viewModel.SelectOnScreen.Execute(null);
            viewModel.OKCommand.Execute(null);

            Assert.Equal("3 Point(s) Selected", viewModel.PointCount);
            // Point 1 at (10,-5) on the eastward road gives station 10 and offset 5. The alignment
            // name shows in capitals.
            Assert.Equal(new[] { "1", "0+10.00", "5.00", "ROAD" }, new[] { 0, 5, 6, 7 }.Select(c => tables().Single().Cells[2, c].TextString));
        }

        [Fact]
        public void ClosestAlignmentWithAProfileColumnLeavesThePointOnNoAlignmentBlank()
        {
            drawing("0,0");
            // Road starts at x 15, so point 1 at x 10 lies before it, while point 2 at x 20 is 5
            // along it.
            Drawing.Add(new Alignment("Road", new[] { new Point2d(15, 0), new Point2d(100, 0) }, new double[2]));
            var settings = new SettingsModel();
            // The added ProfileElevation column becomes column 8, after the eight default columns.
            settings.Columns.Add(new PrivaNex.Civil3D.PointTable.Settings.Column(new ColumnSetting { Contents = "ProfileElevation", Title = "PROFILE" }));
            settings.WriteSettings();
            var model = new Model();
            model.PointGroups[0].IsSelected = true;

            new ViewModel(model) { ClosestAlignment = true }.OKCommand.Execute(null);

            Table table = tables().Single();
            // Point 1's station, offset, alignment and profile cells (columns 5 to 8) are empty.
            // Point 2, in row 3, shows station 0+05.00, which is 20 - 15.
            Assert.Equal(new[] { "", "", "", "", "0+05.00" }, new[] { 5, 6, 7, 8 }.Select(c => table.Cells[2, c].TextString).Append(table.Cells[3, 5].TextString));
        }

        [Fact]
        public void UpdateRewritesOnlyTheCellOfThePointMoved()
        {
            Table table = groupTable(out CogoPoint[] points);
            // points is sorted by number, so this moves point 2, the point in row 3.
            points[1].Easting = 25;
            Drawing.Answer(table.Handle.ToString());

            new PrivaNex.Civil3D.PointTable.Update.ViewModel(new UpdateTable()) { NoAlignment = true }.OKCommand.Execute(null);

            Assert.Equal("25.00", table.Cells[3, 2].TextString);
            // Exactly one output line is expected to start with Cell(, so only the moved point's
            // cell is written.
            Assert.Single(Drawing.Output.ToString().Split('\n'), l => l.StartsWith("Cell("));
        }

        [Fact]
        public void UpdateWithTheAlignmentFromATableWithNoAlignmentColumnStillUpdates()
        {
            CogoPoint[] points = drawing("10,20");
            var settings = new SettingsModel();
            // Index 7 is the alignment column in the default settings (it held ROAD in the pick
            // test), so the table built here has no alignment column.
            settings.Columns.RemoveAt(7);
            settings.WriteSettings();
            var model = new Model();
            model.PointGroups[0].IsSelected = true;
            new ViewModel(model) { NoAlignment = true }.OKCommand.Execute(null);
            Table table = tables().Single();
            points[1].Easting = 25;
            Drawing.Answer(table.Handle.ToString());

            new PrivaNex.Civil3D.PointTable.Update.ViewModel(new UpdateTable()) { TableAlignment = true }.OKCommand.Execute(null);

            Assert.Equal("25.00", table.Cells[3, 2].TextString);
        }

        [Fact]
        public void SettingsKeepAColumnMovedUp()
        {
            Drawing.New();
            var viewModel = new SettingsViewModel(new SettingsModel());
            // The defaults start Number, Northing, Easting. Moving index 2 up puts Easting above
            // Northing.
            viewModel.SelectedColumn = viewModel.Columns[2];

            viewModel.MoveUp.Execute(null);
            viewModel.OKCommand.Execute(null);

            // A fresh SettingsModel reads what OK wrote, so this checks the stored order.
            Assert.Equal(new[] { "Number", "Easting", "Northing" }, new SettingsModel().Columns.Take(3).Select(c => c.Contents));
        }

        [Fact]
        public void EscapeAtTheAlignmentPickBuildsNothing()
        {
            // The first queued answer cancels the alignment pick.
            drawing("*Cancel*\n0,0");
            Drawing.Add(new Alignment("Road", new[] { new Point2d(0, 0), new Point2d(100, 0) }, new double[2]));
            var model = new Model();
            model.PointGroups[0].IsSelected = true;

            var viewModel = new ViewModel(model) { SingleAlignment = true };

            viewModel.OKCommand.Execute(null);
            Assert.Empty(tables());

            Drawing.Answer("*Cancel*");
            // With the pick cancelled again, export is expected to show no form at all.
            Assert.Equal(0, Drawing.ClosingForms(() => viewModel.ExportToExcel.Execute(null)));
        }

        [Fact]
        public void ExportWithoutExcelSaysSoAndBuildsNothing()
        {
            drawing();
            var model = new Model();
            model.PointGroups[0].IsSelected = true;
            var viewModel = new ViewModel(model) { NoAlignment = true };

            // ClosingForms is expected to count one form shown during the export, and no table is
            // built.
            Assert.Equal(1, Drawing.ClosingForms(() => viewModel.ExportToExcel.Execute(null)));
            Assert.Empty(tables());
        }

        /// <summary>A table of group "All" (points 3, 1, 2) with no alignment, placed at 10,20.</summary>
        private static Table groupTable(out CogoPoint[] points)
        {
            points = drawing("10,20");
            var model = new Model();
            var viewModel = new ViewModel(model) { NoAlignment = true };
            model.PointGroups[0].IsSelected = true;
            viewModel.OKCommand.Execute(null);
            Assert.Equal("1 Point Group(s) Selected", viewModel.PointGroupCount);
            return tables().Single();
        }

        /// <summary>A drawing with points 1 (10,-5), 2 (20,5), 3 (30,5) made in the order 3, 1, 2, in group "All"; COM is its document.</summary>
        private static CogoPoint[] drawing(string answers = "")
        {
            Document document = Drawing.New(answers);
            var points = new[] { new CogoPoint(3, new Point3d(30, 5, 0), "TP"), new CogoPoint(1, new Point3d(10, -5, 0), "cp"), new CogoPoint(2, new Point3d(20, 5, 0), "mh") };
            foreach (CogoPoint point in points) Drawing.Add(point);
            document.Database.Add(new PointGroup("All", 3, 1, 2), ObjectId.Null);
            COM.C3D_Doc = document;
            // The points are returned sorted by number, so points[1] is point 2 at (20,5) even
            // though point 3 was made first.
            return points.OrderBy(p => p.Number).ToArray();
        }

        private static Table[] tables() => Application.DocumentManager.MdiActiveDocument.Database.Objects.OfType<Table>().ToArray();
    }
}
