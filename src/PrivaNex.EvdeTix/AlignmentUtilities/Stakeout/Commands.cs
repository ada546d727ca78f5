/*
 * Runs the stakeout command. It first checks that the drawing has at least one alignment, then
 * takes the alignment from GetAlignment. A profile is fetched through GetProfile only when that
 * alignment has profiles. Finally it opens View modally with a ViewModel built from the alignment
 * and the profile.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Objects.GetProfile;
using static PrivaNex.AutoCAD.Active;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Stakeout {
    public static class Commands {
        public static void AlignmentStaking( ) {
            // Stays null when the chosen alignment has no profiles, so ViewModel then receives
            // null for the profile.
            ProfileBase profileBase = null;
            Alignments  alignments  = new Alignments( );

            if( alignments.Count < 1 ) {
                WriteMessage( "\nDrawing does not contain any alignments." );
                return;
            }

            GetAlignment getAlignmentBase = new GetAlignment( );

            AlignmentBase alignmentBase = getAlignmentBase.AlignmentBase;

            if( alignmentBase != null ) {
                if( alignmentBase.ContainsProfiles( ) ) {
                    GetProfile profileForm = new GetProfile( getAlignmentBase.AlignmentBase );
                    profileBase = profileForm.ProfileBase;
                }
            } else {
                // A null AlignmentBase from GetAlignment ends the command quietly, with no window
                // and no message.
                return;
            }

            View viewStakeout = new View( );

            ViewModel viewModel = new ViewModel( alignmentBase, profileBase );
            viewStakeout.DataContext = viewModel;

            Application.ShowModalWindow( viewStakeout );
        }
    }
}
