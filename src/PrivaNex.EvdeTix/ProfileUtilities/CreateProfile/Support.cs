/*
 * Shared helpers for the profile commands. GetProfileNameAndStyle shows the name and style dialog
 * and returns the choices made. CreateProfile then creates a layout profile on the alignment with
 * those choices and adds one PVI per point.
 */
using System.Collections.Generic;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Styles.Data;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile
{
    public class Support
    {
        public static ObjectId CreateProfile(AlignmentBase alignmentBase,
            List<PointToPVI> pointsToPVI, 
            string name, 
            Style style, 
            Style labelSet)
        {
            // The profile goes on the layer that the drawing's object layer settings assign to
            // profile objects.
            var settingsObjectLayers = CivilApplication.ActiveDocument.Settings.DrawingSettings.ObjectLayerSettings;
            var profileLayer = settingsObjectLayers.GetObjectLayerSetting(SettingsObjectLayerType.ProfileObjects);

            // CreateByLayout takes the alignment, layer, style and label set by name rather than
            // by ObjectId.
            var id = Profile.CreateByLayout(name, CivilApplication.ActiveDocument, alignmentBase.Name, profileLayer.LayerName, style.Name, labelSet.Name);
            var database = Application.DocumentManager.MdiActiveDocument.Database;
            using (var tr = database.TransactionManager.StartTransaction())
            {
                var profile = tr.GetObject(id, OpenMode.ForWrite) as Profile;
                // Points are added in list order, which callers have sorted by station. Each
                // point's station is recomputed from its coordinates as its PVI is added.
                foreach (var pointToPvi in pointsToPVI)
                {
                    profile.PVIs.AddPVI(pointToPvi.Station, pointToPvi.Elevation);
                }

                tr.Commit();
            }
            return id;
        }

        /// <summary>
        /// The outputs default to an empty name and null styles and keep those values unless the
        /// dialog ends with DialogResult true; any other close returns false.
        /// </summary>
        public static bool GetProfileNameAndStyle(AlignmentBase alignmentBase, string suffix, out string name, out Style style, out Style labelSet)
        {
            var returnValue = false;
            name = "";
            style = null;
            labelSet = null;

            var view = new ProfileNameStyle.View();
            var model = new ProfileNameStyle.Model(alignmentBase, suffix);
            var viewModel = new ProfileNameStyle.ViewModel(model);
            view.DataContext = viewModel;
            Application.ShowModalWindow(view);

            // DialogResult is a nullable bool, so only an explicit true counts as confirmation.
            if (view.DialogResult == true)
            {
                name = model.ProfileName;
                style = model.ProfileStyle;
                labelSet = model.LabelSet;
                returnValue = true;
            }
            return returnValue;
        }
    }
}
