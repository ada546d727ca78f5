/*
 * Scans the active drawing's Civil 3D styles for layers, colours, text styles and background
 * masks, narrows the found properties with a filter and writes replacements back into the styles.
 * Each found property carries its style type, style name and a dotted path to the setting, which
 * the tests compare. The open helper reads or changes a style or component inside its own
 * committed transaction and hands the object back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.Civil3D.Styles.FindReplace;
using PrivaNex.Civil3D.Styles.FindReplace.Records;
using Xunit;
using Property = PrivaNex.Civil3D.Styles.FindReplace.Records.Property;

namespace PrivaNex.Tests
{
    public class FindReplaceTests
    {
        /// <summary>Opens the style (or component) of the active drawing, changing it first where asked.</summary>
        private static T open<T>(ObjectId id, Action<T> change = null) where T : DBObject
        {
            using (Transaction tr = id.Database.TransactionManager.StartTransaction())
            {
                var obj = (T)tr.GetObject(id, OpenMode.ForWrite);
                change?.Invoke(obj);
                tr.Commit();
                return obj;
            }
        }

        [Fact]
        public void LayerScanFindsAStylesLayerWithItsPathAndReplacesTheFilteredOnesInTheDrawing()
        {
            Document document = Drawing.New();
            CivilDocument civil = CivilApplication.ActiveDocument;
            // Only the plan display is put on C-ALIGN; the model display stays on 0, which the
            // last assertion checks to show the replace touched just the filtered property.
            var style = open<StyleBase>(civil.Styles.AlignmentStyles["Standard"], s => s.GetDisplayStylePlan().Layer = "C-ALIGN");
            var layers = new Layers(document, civil);

            // Before any filter, the scan also reaches the marker style nested in the display,
            // listing its layer under the full path.
            Assert.Contains(layers, p => p.StyleType == "MarkerStyle" && p.Path == "GetDisplayStylePlan.Marker.Layer" && (string)p.Value == "0");
            // The wildcard matches regardless of case, so c-* keeps the C-ALIGN setting and drops
            // every property on layer 0, leaving a single entry.
            layers.Filter("c-*");
            Property found = Assert.Single(layers);
            Assert.Equal(("StyleBase", "Standard", "GetDisplayStylePlan.Layer"), (found.StyleType, found.StyleName, found.Path));
            layers.Replace("C-ROAD");
            Assert.Equal("C-ROAD", style.GetDisplayStylePlan().Layer);
            Assert.Equal("0", style.GetDisplayStyleModel().Layer);
        }

        [Fact]
        public void ColourScanFindsTheTextColourOfLabelComponentsAndReplacesIt()
        {
            Document document = Drawing.New();
            CivilDocument civil = CivilApplication.ActiveDocument;
            var colors = new Colors(document, civil);

            // Filtering on the ByBlock colour leaves only label text components, each found under
            // the path Text.Text.Color.
            colors.Filter(Color.FromColorIndex(ColorMethod.ByBlock, 0));
            Assert.All(colors, p => Assert.Equal("Text.Text.Color", p.Path));
            // GetColor with "1" gives ACI colour 1, checked on the first text component of the
            // first pipe plan/profile label style.
            colors.Replace(Colors.GetColor("1"));
            var pipe = open<LabelStyle>(civil.Styles.LabelStyles.PipeLabelStyles.PlanProfileLabelStyles[0]);
            var text = open<LabelStyleTextComponent>(pipe.GetComponents(LabelStyleComponentType.Text)[0]);
            Assert.Equal(Color.FromColorIndex(ColorMethod.ByAci, 1), text.Text.Color.Value);
        }

        [Fact]
        public void TextStyleScanFindsTheLabelStylesDefaultAndReplacesItAlone()
        {
            Document document = Drawing.New();
            CivilDocument civil = CivilApplication.ActiveDocument;
            var textStyles = new TextStyles(document, civil);

            // The entry with no style is the drawing-wide label style default; replacing with just
            // that entry leaves every style's own text style on Standard.
            Property byDefault = Assert.Single(textStyles, p => p.Style == null);
            Assert.Equal(".LabelStyleDefaults.TextStyle", byDefault.Path);
            textStyles.Replace(new List<Property> { byDefault }, "Romans");
            Assert.Equal("Romans", civil.Styles.LabelStyles.LabelStyleDefaults.TextStyle.Value);
            Assert.All(textStyles.Where(p => p.Style != null), p => Assert.Equal("Standard", p.Value));
        }

        [Fact]
        public void BackgroundMaskOnEnterMasksEveryLabelStyleAndComponentButAHiddenDraggedState()
        {
            // The single empty answer is an Enter, which the command takes as the choice to mask
            // everywhere.
            Document document = Drawing.New("\n");
            CivilDocument civil = CivilApplication.ActiveDocument;
            // Hiding the dragged-state components of one general note label style makes it the one
            // place the mask is left off.
            var hidden = open<LabelStyle>(civil.Styles.LabelStyles.GeneralNoteLabelStyles[0], s => s.Properties.DraggedStateComponents.DisplayType.Value = LabelContentDisplayType.NoDisplay);

            new BackgroundMask();

            // A fresh scan after the command finds exactly one unmasked property, the hidden
            // dragged state of that style.
            Property unmasked = Assert.Single(new BackgroundMasks(document, civil), p => !(bool)p.Value);
            Assert.Equal((hidden.ObjectId, ".Properties.DraggedStateComponents.UseBackgroundMask"), (unmasked.Style.ObjectId, unmasked.Path));
        }
    }
}
