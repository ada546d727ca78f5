using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.Civil3D.Initialization;
using Xunit;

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
    }
}
