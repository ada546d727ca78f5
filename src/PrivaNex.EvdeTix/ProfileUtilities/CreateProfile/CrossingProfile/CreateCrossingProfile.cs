/*
 * Runs the crossing-profile command from its constructor. It stops with a message unless the
 * drawing has at least two alignments, lets the user pick a base alignment, builds crossing PVIs
 * and their view models for it, and shows the crossing-profile dialog modally.
 */
using PrivaNex.Civil3D.Objects;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using PrivaNex.Civil3D.Objects.GetAlignment;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile
{
  public class CreateCrossingProfile
  {
    #region Constructors

    public CreateCrossingProfile()
    {
      var ed = Application.DocumentManager.MdiActiveDocument.Editor;
      var alignments = new Alignments(false);
      if (alignments.Count < 2)
      {
        ed.WriteMessage("\nDrawing must contain at least two alignments.");
        return;
      }
      var getAlignmentWindow = new GetAlignment();
      // A null pick means the selection window closed without an alignment, so the command ends
      // quietly.
      if (getAlignmentWindow.AlignmentBase == null)
        return;

      var crossingPVIs = new CrossingPVIs(getAlignmentWindow.AlignmentBase);

      var crossingPVIViewModels = new CrossingPVIViewModels(crossingPVIs);
      var viewModel = new CrossingProfileViewModel(crossingPVIViewModels);
      var view = new CrossingProfileView();
      view.DataContext = viewModel;

      Application.ShowModalWindow(view);
    }

    #endregion Constructors
  }
}
