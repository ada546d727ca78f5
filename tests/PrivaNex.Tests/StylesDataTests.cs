/*
 * Tests that the style catalogue of a new drawing holds one "Standard" style in each of its 131
 * collections, and 22 when filtered to table styles. They also check that `Drawings` gives each
 * open drawing the Civil document of its own database.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.Civil3D.Styles.Data;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Tests
{
    public class StylesDataTests
    {
        [Fact]
        public void CategoriesOfANewDrawingHoldTheStandardStyleOfEveryCollectionAndTablesOnlyKeepTableStyles()
        {
            Document document = Drawing.New();
            var all = new Categories(document, CivilApplication.ActiveDocument);
            var tables = new Categories(document, CivilApplication.ActiveDocument, StyleType.Table);

            Assert.Equal(131, all.StyleCount);
            // Every collection holds exactly one style, so the style count equals the number of
            // flattened collections.
            Assert.Equal(131, all.Flattened.Count);
            Assert.All(all.Flattened, c => Assert.Equal("Standard", Assert.Single(c.StyleCollection).Name));
            // Pipe plan/profile label styles are typed as `LabelStyle`.
            Assert.Equal(typeof(LabelStyle), all.Flattened.Find(c => c.Name == "PipePlanProfileLabelStyles").StyleCollection[0].Type);
            Assert.Equal(22, tables.StyleCount);
            Assert.All(tables.Flattened, c => Assert.Equal("TableStyleCollection", c.StyleCollection.ToString()));
        }

        [Fact]
        public void DrawingsCatalogueEachOpenDrawingFromItsOwnCivilDocumentAndKeepTheActiveOne()
        {
            Document first = Drawing.New();
            Document second = Drawing.New();

            // `Drawings` is built after the second drawing is opened, and must list the inactive
            // first one without changing which drawing is active.
            var drawing = new Drawings(StyleType.Table).Find(d => d.Document == first);

            Assert.Same(second, Application.DocumentManager.MdiActiveDocument);
            Assert.Same(CivilDocument.GetCivilDocument(first.Database), drawing.CivilDocument);
            Assert.Equal(22, drawing.Categories.StyleCount);
        }
    }
}
