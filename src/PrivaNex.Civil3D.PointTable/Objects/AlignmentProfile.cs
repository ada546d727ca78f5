/*
 * Picks an alignment and, only when a column needs one, a profile for the point table. The
 * constructor runs selectAlignment and then selectProfile, and that order matters because the
 * profile lookup needs the chosen AlignmentBase. Either public field stays null when nothing is
 * picked.
 */
using System;
using System.Linq;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Objects.GetProfile;

namespace PrivaNex.Civil3D.PointTable.Objects
{
    public class AlignmentProfile
    {
        public AlignmentBase AlignmentBase;
        public ProfileBase ProfileBase;

        public AlignmentProfile()
        {
            selectAlignment();
            selectProfile();
        }
        private void selectAlignment()
        {
            var getAlignment = new GetAlignment();
            if (getAlignment.AlignmentBase == null) return;
            AlignmentBase = getAlignment.AlignmentBase;
        }
        private void selectProfile()
        {
            if (AlignmentBase == null) return;
            Settings.Settings settings = Support.Support.ReadSettings();
            // This is a substring match, so both "Profile" and "ProfileElevation" columns count.
            // With neither column present, no profile is requested.
            bool profileIsUsed = settings.Columns.Any(c => c.Contents.Contains("Profile"));
            if (!profileIsUsed) return;
            var getProfile = new GetProfile(AlignmentBase);
            if (getProfile.ProfileBase == null) return;
            ProfileBase = getProfile.ProfileBase;
        }
    }
}
