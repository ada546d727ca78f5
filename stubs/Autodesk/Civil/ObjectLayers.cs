// Stands in for the host (Civil 3D): a drawing's object-layer settings, with only the members the
// project calls. Each object type has the layer its new objects go on, a name modifier and a lock.
using System.Collections.Generic;

namespace Autodesk.Civil.Settings
{
    public enum SettingsObjectLayerType { Alignment, CogoPoint, PointGroup, ProfileObjects, ProfileView, Surface }

    public enum ObjectLayerModifierType { None, Prefix, Suffix }

    public partial class SettingsDrawing
    {
        public SettingsObjectLayers ObjectLayerSettings { get; } = new SettingsObjectLayers();
    }

    public partial class SettingsObjectLayers
    {
        private readonly Dictionary<SettingsObjectLayerType, SettingsObjectLayer> layers = new Dictionary<SettingsObjectLayerType, SettingsObjectLayer>();

        /// <summary>A type not yet set puts its objects on layer 0, unmodified and unlocked.</summary>
        public SettingsObjectLayer GetObjectLayerSetting(SettingsObjectLayerType settingsType) =>
            layers.TryGetValue(settingsType, out SettingsObjectLayer layer) ? layer : layers[settingsType] = new SettingsObjectLayer();
    }

    public partial class SettingsObjectLayer
    {
        internal SettingsObjectLayer() { }
        public string LayerName { get; set; } = "0";
        public ObjectLayerModifierType Modifier { get; set; }
        public string ModifierValue { get; set; } = "";
        public bool Locked { get; set; }
    }
}
