/*
 * Tests that building `AssignLayerDescription` or `ExportLayerSettingsToExcel` runs the job at
 * once against the active drawing.
 */
using Autodesk.AutoCAD.ApplicationServices;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.Civil3D.Template;
using Xunit;

namespace PrivaNex.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void EachLayerIsDescribedPartByPartFromTheWordListButFrozenLayersAreLeft()
        {
            Document document = Drawing.New();
            new Layer(document, "C-ROAD-CURB");
            new Layer(document, "X-PIPE");
            // A frozen layer is made to check that it is skipped.
            new Layer(document, "V-NODE").LayerTableRecord.IsFrozen = true;

            new AssignLayerDescription();

            string description(string name) => new Layer(document, name).LayerTableRecord.Description;
            // A known part is expanded ("C" to "Civil") and the others are title-cased. An unknown
            // part is kept as is, and the parts are joined with spaces.
            Assert.Equal("Civil Road Curb", description("C-ROAD-CURB"));
            Assert.Equal("X PIPE", description("X-PIPE"));
            Assert.Equal("0", description("0"));
            // The frozen layer keeps an empty description.
            Assert.Equal("", description("V-NODE"));
        }

        [Fact]
        public void ExportObjectLayersWithoutExcelOnlySaysSo()
        {
            Drawing.New();

            new ExportLayerSettingsToExcel();

            // Without Excel, the only output is the connection message.
            Assert.Equal("\nUnable to connect to Excel.", Drawing.Output.ToString());
        }
    }
}
