// Stands in for the host (Civil 3D): the drawing's ambient precisions (places after the point), as
// a new drawing has them, with only the members the project calls.
namespace Autodesk.Civil.Settings
{
    public partial class SettingsDrawing
    {
        public SettingsAmbient AmbientSettings { get; } = new SettingsAmbient();
    }

    public partial class SettingsAmbient
    {
        public SettingsAmbientFormat Coordinate { get; } = new SettingsAmbientFormat();
        public SettingsAmbientFormat Elevation { get; } = new SettingsAmbientFormat();
        public SettingsAmbientFormat Distance { get; } = new SettingsAmbientFormat();
    }

    public partial class SettingsAmbientFormat
    {
        public SettingsValue<int> Precision { get; } = new SettingsValue<int> { Value = 2 };
    }

    public partial class SettingsValue<T>
    {
        public T Value { get; set; }
    }
}
