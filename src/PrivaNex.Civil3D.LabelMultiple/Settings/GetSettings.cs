/*
 * Shows the settings dialog modally from the constructor, binding a fresh Settings object through
 * a ViewModel. It records the window's DialogResult so callers can tell whether the dialog was
 * accepted.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PrivaNex.Civil3D.Styles.Data;

namespace PrivaNex.Civil3D.LabelMultiple.Settings
{
    public class GetSettings
    {
        public Settings Settings { get; set; }
        public bool? DialogResult { get; set; }

        public GetSettings()
        {
            Settings = new Settings();
            var viewModel = new ViewModel(Settings);
            var view = new View {DataContext = viewModel};
            Application.ShowModalWindow(view);

            DialogResult = view.DialogResult;
        }
    }
}
