using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities
{
    /// <summary>
    /// Gets one profile view, or all views of an alignment, for later commands.
    /// </summary>
    public class ProfileViewLibrarian
    {
        /// <summary>Profile View </summary>
        public ProfileView SingleProfileView;
        /// <summary>Profile View list</summary>
        public List<ProfileView> AllProfileViews;

        /// <summary>Indicates whether single or all profile views</summary>
        private bool GetAllProfileViews;
        private readonly Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
        private readonly Database db = Application.DocumentManager.MdiActiveDocument.Database;

        /// <summary>
        /// Returns 1 when one view of the alignment is chosen, 2 when all views are used, and 0 for
        /// a cancel or a view on the wrong alignment.
        /// </summary>
        public int GetProfileView (AlignmentBase al)
        {
            // Get single profile view first (may or may not be empty)
            SingleProfileView = GetSingleProfileView();

            // Get all profile views?
            if (GetAllProfileViews)
            {
                // Get profile views
                AllProfileViews = GetAllProfileViewsInDrawing(al);
                // In the all branch SingleProfileView is always null here, so this path returns 2.
                if (SingleProfileView != null)
                    return 0; //success with single profileview
                else
                    return 2; //success with all profileviews
            }
            else
            {
                // Check if profile view was selected
                if (SingleProfileView != null)
                {
                    // Check that profile view's parent alignment is same as the current alignment
                    if (SingleProfileView.AlignmentName != al.Name)
                    {
                        // A view whose parent is another alignment is rejected and cleared, so
                        // callers never get a mismatched view.
                        ed.WriteMessage("\nProfile view parent alignment must be " + al.Name + ".");
                        SingleProfileView = null; // Clear profile view
                        return 0;
                    }
                    return 1; // single profileview success
                }
                return 0; //fail with no profile view
            }
        }

        private ProfileView GetSingleProfileView ( )
        {
            ProfileView pv = null;

            // Prompt user to select a single profile view
            var opts = new PromptEntityOptions("\nSelect Profile View <All>:")
            {
                AllowNone = true
            };

            // AddAllowedClass with exact set to false also accepts classes derived from
            // ProfileView.
            opts.SetRejectMessage("Selected entity is not a Civil 3D Profile View.");
            opts.AddAllowedClass(typeof(ProfileView), false);
            var result = ed.GetEntity(opts);

            // User pressed Enter
            if (result.Status == PromptStatus.None)
            {
                // Use all profile views attached to active alignment
                GetAllProfileViews = true;
                // Enter is the <All> default from the prompt.
                return null;
            }

            // Selection cancelled or failed
            if (result.Status != PromptStatus.OK)
            {
                // Reject it
                GetAllProfileViews = false;
                // A cancel or failure sets the flag to false, so the caller returns 0.
                return null;
            }

            GetAllProfileViews = false;

            // Return the profile view
            var tm = db.TransactionManager;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (var tr = tm.StartTransaction())
                {
                    // Calling Try/Catch here may be overkill here but its easy to do and it will prevent the command from 'blowing up' on the user
                    try
                    {
                        // Null is returned when opening the object fails, and the caller then
                        // treats the pick as nothing selected.
                        pv = (ProfileView)result.ObjectId.GetObject(OpenMode.ForRead);
                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        tr.Abort();
                        ed.WriteMessage("\nProblem occured because " + ex.Message);
                    }
                }
            }
            return pv;
        }

        /// <summary>
        /// Returns null on an API error, which callers must handle, and an empty list when the
        /// alignment has no views.
        /// </summary>
        private List<ProfileView> GetAllProfileViewsInDrawing (AlignmentBase al)
        {
            GetAllProfileViews = true;
            var lpv = new List<ProfileView>();

            // Select all profile views attached to alignment
            var tm = db.TransactionManager;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (var tr = tm.StartTransaction())
                {
                    // Calling Try/Catch here may be overkill here but its easy to do and it will prevent the command from 'blowing up' on the user
                    try
                    {
                        // Get all profile views from current alignment
                        lpv.AddRange(
                            from ObjectId objId in al.Alignment.GetProfileViewIds() 
                            let pv = (ProfileView) tr.GetObject(objId, OpenMode.ForRead) 
                            select pv);
                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        tr.Abort();
                        ed.WriteMessage("\nProblem occured because " + ex.Message);
                        return null;
                    }
                }
            }
            return lpv;
        }
    }
}
