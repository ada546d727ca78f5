/*
 * Lets the user pick one Civil 3D alignment, either by clicking it in the drawing or, when the
 * prompt is answered with ENTER, from a modal list window. The constructor does all the work, so
 * callers read AlignmentBase right after construction. It stays null when the drawing has no
 * alignments, when the prompt ends with any status other than OK or None, or when the list is
 * dismissed.
 */
using PrivaNex.AutoCAD;
using PrivaNex.AutoCAD.Selection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;


namespace PrivaNex.Civil3D.Objects.GetAlignment
{
    public class GetAlignment
    {
        public AlignmentBase AlignmentBase { get; protected set; }

        public GetAlignment()
        {
            if (CivilApplication.ActiveDocument.GetAlignmentIds().Count == 0)
            {
                Active.WriteMessage("\nNo alignments exist in drawing.");
                return;
            }

            var result = Selection.GetEntity(typeof(Alignment), "\nSelect an alignment <press ENTER key to select from list>: ", "\nThe object selected was not a Civil 3D alignment.");

            switch (result.Status)
            {
                case PromptStatus.OK:
                    AlignmentBase = new AlignmentBase(result.ObjectId);
                    break;
                // None is the status for an empty reply, which the prompt text offers as the way
                // into the list; every other status falls through with AlignmentBase unset.
                case PromptStatus.None:
                    getAlignmentFromList();
                    break;
            }
        }

        void getAlignmentFromList()
        {
            var alignments = new Alignments();

            var getAlignmentView = new GetAlignmentView();

            var viewModel = new GetAlignmentViewModel(alignments);
            getAlignmentView.DataContext = viewModel;
            // ShowModalWindow blocks until the window closes, so DialogResult and the view model's
            // choice are final when they are read below.
            Application.ShowModalWindow(getAlignmentView);
            bool? isOk = getAlignmentView.DialogResult;
            // The view model preselects the first alignment, but the user can still clear it; OK
            // with no selection counts as none selected.
            if (isOk == true && viewModel.AlignmentBase != null)
            {
                AlignmentBase = viewModel.AlignmentBase;
                Active.WriteMessage("\nAlignment Name = " + AlignmentBase.Name);
            }
            else
            {
                AlignmentBase = null;
                Active.WriteMessage("\nNo Alignment Selected.");
            }
        }
    }
}
