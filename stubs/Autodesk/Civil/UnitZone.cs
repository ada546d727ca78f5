// Stands in for the host (Civil 3D): the drawing's units and scale, with only the members the
// project calls. A new drawing is in feet at scale 1.
namespace Autodesk.Civil.Settings
{
    public enum DrawingUnitType { Feet, Meters }

    public partial class SettingsDrawing
    {
        public SettingsUnitZone UnitZoneSettings { get; } = new SettingsUnitZone();
    }

    public partial class SettingsUnitZone
    {
        public DrawingUnitType DrawingUnits { get; set; }
        public double DrawingScale { get; set; } = 1;
    }
}
