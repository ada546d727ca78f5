/*
 * Lets the user choose one profile of a given alignment from a modal list window and leaves the
 * result in ProfileBase. ProfileBase stays null when the alignment has no profiles, when the
 * window is closed without being accepted, or when it is accepted with nothing selected. Only the
 * first case writes a message to the editor.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using PrivaNex.AutoCAD;
using PrivaNex.AutoCAD.Selection;

namespace PrivaNex.Civil3D.Objects.GetProfile
{
    public class GetProfile
    {
        public ProfileBase ProfileBase { get; protected set; }

        public GetProfile(AlignmentBase alignmentBase)
        {
            ProfileBase = null;
            if (alignmentBase.Alignment.GetProfileIds().Count == 0)
            {
                string xMsg =
                    string.Format("\nAlignment '{0}' does not contain any profiles.", alignmentBase.Name);
                Active.Editor.WriteMessage(xMsg);
                return;
            }
            getProfileFromList(alignmentBase);
        }

        // The window has its own method, as in GetAlignment, so the constructor runs without WPF.
        void getProfileFromList(AlignmentBase alignmentBase)
        {
            var getProfileView = new GetProfileView();
            // Passing null as the current profile lets the view model preselect a default.
            var getProfileViewModel = new GetProfileViewModel(alignmentBase, null);
            getProfileView.DataContext = getProfileViewModel;
            Application.ShowModalWindow(getProfileView);
            bool? isOk = getProfileView.DialogResult;
            if (isOk == true)
            {
                if (getProfileViewModel.ProfileBase != null)
                {
                    ProfileBase = getProfileViewModel.ProfileBase;
                }
            }
        }
    }
}
