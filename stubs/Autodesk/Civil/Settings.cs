// Stands in for the host (Civil 3D): the drawing settings the project reads (object layers and
// command settings), with only the members the project calls. They are kept with the civil
// document; a new drawing puts every object and created point on layer "0".
using System;
using System.Collections.Generic;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.Settings
{
    public enum SettingsObjectLayerType { AlignmentObjects, ProfileObjects, ProfileViewObjects, PointObjects, SurfaceObjects, CorridorObjects, AssemblyObjects }

    public partial class SettingsRoot
    {
        private readonly Dictionary<Type, object> settings = new Dictionary<Type, object>();

        public T GetSettings<T>() where T : new() => (T)(settings.TryGetValue(typeof(T), out object found) ? found : settings[typeof(T)] = new T());
    }

    public partial class SettingsDrawing
    {
        public SettingsObjectLayers ObjectLayerSettings { get; } = new SettingsObjectLayers();
    }

    public partial class SettingsObjectLayers
    {
        private readonly Dictionary<SettingsObjectLayerType, SettingsObjectLayer> layers = new Dictionary<SettingsObjectLayerType, SettingsObjectLayer>();

        public SettingsObjectLayer GetObjectLayerSetting(SettingsObjectLayerType settingsType) =>
            layers.TryGetValue(settingsType, out SettingsObjectLayer layer) ? layer : layers[settingsType] = new SettingsObjectLayer();
    }

    public enum ObjectLayerModifierType { None, Prefix, Suffix }

    public partial class SettingsObjectLayer
    {
        internal SettingsObjectLayer() { }
        public string LayerName { get; set; } = "0";
        public ObjectLayerModifierType Modifier { get; set; }
        public string ModifierValue { get; set; } = "";
        public bool Locked { get; set; }
    }

    public partial class SettingsCmdCreatePoints
    {
        public SettingsCmdLayer Layer { get; } = new SettingsCmdLayer();

        public partial class SettingsCmdLayer
        {
            public PropertyLayer Layer { get; } = StyleValues.Make<PropertyLayer>(null, new Dictionary<string, object>(), "", "0");
        }
    }

    public partial class SettingsCmdConvertPointstoSdskPoints
    {
        public SettingsCmdLayer Layer { get; } = new SettingsCmdLayer();

        public partial class SettingsCmdLayer
        {
            public PropertyLayer Layer { get; } = StyleValues.Make<PropertyLayer>(null, new Dictionary<string, object>(), "", "0");
        }
    }
}
