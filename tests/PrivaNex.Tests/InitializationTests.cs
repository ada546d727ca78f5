/*
 * Checks the startup conditions and COM loading the commands depend on, counting with
 * Drawing.ClosingForms the forms each call shows. A drawing without the civil root dictionary is
 * refused with one message box before the licence is consulted, while a civil drawing gets as far
 * as the licence check, which refuses in the output instead.
 */
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.Civil3D.COM;
using PrivaNex.Civil3D.Initialization;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Tests
{
    public class InitializationTests
    {
        [Fact]
        public void CheckRefusesADrawingWithoutTheCivilRootWithAMessageBox()
        {
            Database database = Drawing.New().Database;
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                ((DBDictionary)tr.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForWrite)).Remove("Root");
                tr.Commit();
            }
            bool passed = true;

            Assert.Equal(1, Drawing.ClosingForms(() => passed = Conditions.Check()));
            Assert.False(passed);
            Assert.DoesNotContain("licence", Drawing.Output.ToString());
        }

        [Fact]
        public void CheckOnACivilDrawingStopsAtTheLicenceWhichRefuses()
        {
            Drawing.New();
            bool passed = true;

            Assert.Equal(0, Drawing.ClosingForms(() => passed = Conditions.Check()));
            Assert.False(passed);
            Assert.Contains("No PrivaNex licence is held", Drawing.Output.ToString());
        }

        [Fact]
        public void ExecuteCommandStillRunsItsCheckAfterAFirstUseWithNoDrawingOpen()
        {
            Drawing.New();
            Application.DocumentManager.MdiActiveDocument = null;
            // The first call, with no drawing, may throw; Record.Exception swallows that so the
            // test can show the next call, with a drawing, still runs the check.
            Record.Exception(() => Commands.ExecuteCommand(typeof(object)));
            Drawing.New();

            Commands.ExecuteCommand(typeof(object));

            Assert.Contains("No PrivaNex licence is held", Drawing.Output.ToString());
        }

        [Fact]
        public void LoadWithoutTheCivilComObjectsShowsTheProblemAndReturnsFalse()
        {
            Drawing.New();
            bool loaded = true, surveyLoaded = true;

            // Each failed load shows one form, so a count of two means both loads reported their
            // problem.
            Assert.Equal(2, Drawing.ClosingForms(() => { loaded = COM.Load(); surveyLoaded = COM.LoadSurvey(); }));
            Assert.False(loaded);
            Assert.False(surveyLoaded);
        }
    }
}
