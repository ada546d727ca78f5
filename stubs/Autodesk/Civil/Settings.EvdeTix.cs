// Stands in for the host (Civil 3D): the drawing settings PrivaNex.EvdeTix reads (station and grade precisions,
// profile abbreviations, profile and profile-layout command settings), as a new drawing has them,
// with only the members the project calls.
using System.Collections.Generic;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.Settings
{
    public enum AbbreviationProfileType { PVC, PVT, BVCDecelerating, EVC, PVI, HighPoint, LowPoint }

    public partial class SettingsAmbient
    {
        public SettingsAmbientFormat Station { get; } = new SettingsAmbientFormat();
        public SettingsAmbientFormat GradeSlope { get; } = new SettingsAmbientFormat();
    }

    public partial class SettingsAbbreviation
    {
        public SettingsAbbreviationProfile Profile { get; } = new SettingsAbbreviationProfile();
    }

    public partial class SettingsAbbreviationProfile
    {
        // In the order of AbbreviationProfileType.
        private readonly string[] abbreviations = { "PVC", "PVT", "BVC", "EVC", "PVI", "HP", "LP" };

        public string GetProfileAbbreviation(AbbreviationProfileType type) => abbreviations[(int)type];
    }

    public partial class SettingsProfile
    {
        public SettingsStyle StyleSettings { get; } = new SettingsStyle();

        public partial class SettingsStyle
        {
            public PropertyString ProfileStyle { get; } = StyleValues.Make<PropertyString>(null, new Dictionary<string, object>(), "", "Standard");
            public PropertyString ProfileLabelSet { get; } = StyleValues.Make<PropertyString>(null, new Dictionary<string, object>(), "", "Standard");
        }
    }

    public partial class SettingsCmdCreateProfileLayout
    {
        public SettingsCmdProfileNameFormat DefaultNameFormat { get; } = new SettingsCmdProfileNameFormat();

        public partial class SettingsCmdProfileNameFormat
        {
            public PropertyString ProfileNameTemplate { get; } =
                StyleValues.Make<PropertyString>(null, new Dictionary<string, object>(), "", "<[Alignment Name]>-<[Profile Type]> (<[Next Counter]>)");
        }
    }
}
