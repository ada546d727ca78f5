/*
 * A serializable holder of a single AlignmentSelection integer, defaulting to 0.
 */
using System;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    [Serializable]
    public class CommandSettings
    {
        public int AlignmentSelection = 0;

        public CommandSettings()
        {
        }
    } // class CommandSettings
}
