/*
 * Holds the data behind the profile name and style dialog: an alignment, a proposed name, the
 * chosen profile style and label set, and the lists to choose from. The constructor builds the
 * default name from the drawing's profile layout name template plus an optional suffix, then
 * resolves its tokens. It also preselects the styles named in the drawing's profile settings.
 * Validation covers only ProfileName, which must not be blank or match an existing profile on the
 * alignment, ignoring case.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Settings;
using Autodesk.AutoCAD.ApplicationServices;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Styles;
using PrivaNex.Civil3D.Styles.Data;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.ProfileNameStyle
{
    public class Model : IDataErrorInfo
    {
        public AlignmentBase AlignmentBase { get; set; }

        public string ProfileName { get; set; }

        public Style ProfileStyle { get; set; }

        public Style LabelSet { get; set; }

        public Collection LabelSets { get; set; }

        public Collection ProfileStyles { get; set; }

        public Model(AlignmentBase alignmentBase, string suffix)
        {
            AlignmentBase = alignmentBase;

            var settingsProfile = CivilApplication.ActiveDocument.Settings.GetSettings<SettingsProfile>();

            var cmdSettings = CivilApplication.ActiveDocument.Settings.GetSettings<SettingsCmdCreateProfileLayout>();
            var nameFormatSettings = cmdSettings.DefaultNameFormat;

            // A null suffix leaves the template as it is; otherwise a space and the suffix are
            // appended, as in "<[Alignment Name]>-<[Next Counter]> Profile from Points".
            if (suffix == null)
                ProfileName = nameFormatSettings.ProfileNameTemplate.Value;
            else
                ProfileName = nameFormatSettings.ProfileNameTemplate.Value + " " + suffix;

            ProfileName = parseProfileName();

            ProfileStyles = new Collection(Application.DocumentManager.MdiActiveDocument, CivilApplication.ActiveDocument.Styles.ProfileStyles);
            LabelSets = new Collection(Application.DocumentManager.MdiActiveDocument,
                CivilApplication.ActiveDocument.Styles.LabelSetStyles.ProfileLabelSetStyles);

            // Preselects the entries whose names match the drawing's default profile style and
            // label set.
            ProfileStyle = ProfileStyles.Find(c => c.Name == settingsProfile.StyleSettings.ProfileStyle.Value);
            LabelSet = LabelSets.Find(c => c.Name == settingsProfile.StyleSettings.ProfileLabelSet.Value);
        }

        /// <summary>
        /// Replaces the tokens in sequence. The first two checks test the untrimmed ProfileName,
        /// while the counter check tests the working copy. Example: "&lt;[Alignment
        /// Name]&gt;-&lt;[Profile Type]&gt;&lt;[Next Counter]&gt;" on alignment "Main" gives
        /// "Main-FG1", or "Main-FG2" if "Main-FG1" already exists.
        /// </summary>
        private string parseProfileName()
        {
            var profileName = ProfileName.Trim();

            if (ProfileName.Contains("<[Alignment Name]>"))
            {
                profileName = profileName.Replace("<[Alignment Name]>", AlignmentBase.Name);
            }
            if (ProfileName.Contains("<[Profile Type]>"))
            {
                profileName = profileName.Replace("<[Profile Type]>", "FG");
            }
            if (profileName.Contains("<[Next Counter]>"))
            {
                profileName = getProfileNameWithCounter(profileName, 1).Trim();
            }
            return profileName;
        }

        /// <summary>
        /// Substitutes nextCounter and, if any profile on the alignment already has that name
        /// ignoring case, recurses with the next number, so the first free number wins. Each taken
        /// number adds one level of recursion. An error while reading a profile's name is swallowed
        /// and that profile is skipped.
        /// </summary>
        private string getProfileNameWithCounter(string profileName, int nextCounter)
        {
            var returnName = profileName.Replace("<[Next Counter]>", nextCounter.ToString());
            var profiles = new Profiles(AlignmentBase);
            foreach (var profileBase in profiles)
            {
                try
                {
                    if (profileBase.Name.ToUpper() == returnName.ToUpper())
                    {
                        returnName = getProfileNameWithCounter(profileName, nextCounter + 1);
                    }
                }
                catch
                {
                }
            }
            return returnName;
        }

        /// <summary>
        /// The object-level error is null; only per-property errors are reported.
        /// </summary>
        string IDataErrorInfo.Error => null;

        string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

        /// <summary>
        /// True when every name in ValidatedProperties passes; the ViewModel uses this to enable
        /// OK.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return ValidatedProperties.All(property => GetValidationError(property) == null);
            }
        }

        /// <summary>
        /// Property names not listed in ValidatedProperties never report an error.
        /// </summary>
        private string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string error = null;
            switch (propertyName)
            {
                case "ProfileName":
                    error = ValidateProfileName();
                    break;
            }
            return error;
        }

        private static readonly string[] ValidatedProperties =
        {
            "ProfileName"
        };
        private string ValidateProfileName()
        {
            // A name that still contains this token skips the blank and duplicate checks entirely.
            if (ProfileName.Contains("<[Next Counter(CP)]>")) return null;

            if (IsStringMissing(ProfileName))
                return "Please enter a Profile Name.";

            var profiles = new Profiles(AlignmentBase);
            // Upper-cases both sides but trims only the entered name.
            if (profiles.Any(profile => profile.Name.ToUpper() == ProfileName.ToUpper().Trim()))
            {
                return "Profile Name already Exists.";
            }
            return null;
        }

        private static bool IsStringMissing(string value)
        {
            return string.IsNullOrEmpty(value) || value.Trim() == string.Empty;
        }
    }
}
