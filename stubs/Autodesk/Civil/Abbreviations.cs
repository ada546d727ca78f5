// Stands in for the host (Civil 3D): the drawing's abbreviations of alignment geometry points, as
// a new drawing has them, with only the members the project calls.
namespace Autodesk.Civil.Settings
{
    public enum AbbreviationAlignmentType
    {
        AlignmentBeginning, AlignmentEnd, TangentTangentIntersect, TangentCurveIntersect, CurveTangentIntersect, CompoundCurveCurveIntersect,
        ReverseCurveCurveIntersect, TangentSpiralIntersect, SpiralTangentIntersect, SpiralCurveIntersect, CurveSpiralIntersect, SpiralSpiralIntersect
    }

    public partial class SettingsDrawing
    {
        public SettingsAbbreviation AbbreviationsSettings { get; } = new SettingsAbbreviation();
    }

    public partial class SettingsAbbreviation
    {
        public SettingsAbbreviationAlignment AlignmentGeoPointText { get; } = new SettingsAbbreviationAlignment();
    }

    public partial class SettingsAbbreviationAlignment
    {
        // In the order of AbbreviationAlignmentType.
        private readonly string[] abbreviations = { "POB", "POE", "PI", "PC", "PT", "PCC", "PRC", "TS", "ST", "SC", "CS", "SS" };

        public string GetAlignmentAbbreviation(AbbreviationAlignmentType type) => abbreviations[(int)type];
    }
}
