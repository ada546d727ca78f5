/*
 * A serializable holder of one AlignmentSelection integer, defaulting to 0, shaped like
 * CommandSettings.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD.Dictionary;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    [Serializable]
    public class UpdateSettings
    {

        public int AlignmentSelection = 0;

        public UpdateSettings()
        {
        }
    } // class UpdateSettings
}
