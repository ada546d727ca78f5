using System;

namespace PrivaNex.Civil3D.LabelMultiple.Settings
{
    /// <summary>
    /// Serializable because it is stored by binary serialization into the drawing's dictionary
    /// data.
    /// </summary>
    [Serializable]
    public class XRecord
    {

        
        /// <summary>
        /// Handle string of the label style; null until one is chosen.
        /// </summary>
        public string LabelStyle = null;
        public string MarkerStyle = "<none>";
        public bool RotateLabels = true;
        public double CorridorWidth = 100;


    }
}
