/*
 * Runs the offset profile command from its constructor. It needs at least two alignments in the
 * drawing and a picked base alignment. It then builds offset PVI data from that alignment and
 * shows a modal window bound to view models that wrap the data.
 */
using Autodesk.AutoCAD.ApplicationServices;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.OffsetProfile
{
    class CreateOffsetProfile
    {
        public CreateOffsetProfile()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            var alignments = new Alignments(false);
            if (alignments.Count < 2)
            {
                editor.WriteMessage("\nDrawing must contain at least two alignments.");
                return;
            }

            var getAlignment = new GetAlignment();
            // If no base alignment was obtained, the command ends without a message.
            if (getAlignment.AlignmentBase == null) return;

            var offsetPVIs = new OffsetPVIs(getAlignment.AlignmentBase);

            var viewModels = new OffsetPVIViewModels(offsetPVIs);
            var offsetProfileViewModel = new OffsetProfileViewModel(viewModels);
            var view = new OffsetProfileView() {DataContext = offsetProfileViewModel};
            Application.ShowModalWindow(view);
        }
    }
}
