/*
 * Registers AutoCAD commands, each flagged to run in session context. Their constructors do all
 * the work: three commands start LabelMultiple in points, lines or nested-lines mode, one opens
 * the settings dialog, and one shows the style-selection window over the drawing's station offset
 * label styles. Because of the session context, the called code locks the document itself before
 * it reads or writes the database.
 */
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.LabelMultiple.Settings;
using PrivaNex.Civil3D.LabelMultiple.SelectStyle;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Styles.Data;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.Civil.ApplicationServices;


namespace PrivaNex.Civil3D.LabelMultiple
{
    public class Commands
    {
        [CommandMethod("cmi_LabelMultiplePoints", CommandFlags.Session)]
        public static void RunLabelMultiplePoints()
        {
            // The constructor runs the whole prompt-and-label sequence, so the instance is not
            // kept.
            new LabelMultiple(LabelMultiple.LabelingType.Points);

        }

        [CommandMethod("cmi_LabelMultipleLines", CommandFlags.Session)]
        public static void RunLabelMultipleLines()        {
            new LabelMultiple(LabelMultiple.LabelingType.Lines);

        }

        [CommandMethod("cmi_LabelMultipleLinesNested", CommandFlags.Session)]
        public static void RunLabelMultipleLinesNested()
        {
            new LabelMultiple(LabelMultiple.LabelingType.NestedLines);
        }
        
        [CommandMethod("cmi_LabelMultipleSettings", CommandFlags.Session)]
        public static void RunLabelMultipleSettings()
        {
            new GetSettings();
        }

        [CommandMethod("cmi_LabelMultipleTest", CommandFlags.Session)]
        public static void RunLabelMultipleTest()
        {
            var data = new Collection(AutoCAD.Active.Document, CivilApplication.ActiveDocument.Styles.LabelStyles.AlignmentLabelStyles.StationOffsetLabelStyles);
            // The first style in the collection is passed as the initial selection.
            var viewModel = new SelectStyle.ViewModel(data, data[0]);
            var view = new SelectStyle.View {DataContext = viewModel};
            AcApp.ShowModalWindow(view);

            if (view.DialogResult == true && viewModel.SelectedStyleViewModel != null)
            {
            }

        }
    }
}
