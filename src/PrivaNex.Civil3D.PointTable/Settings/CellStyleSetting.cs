/*
 * A serializable plain record of one cell style's name, text style and text height, kept in the
 * Settings.CellStyles list.
 */
using System;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    [Serializable]
    public class CellStyleSetting
    {
        public string Name { get; set; }
        public string TextStyle { get; set; }
        public double TextHeight { get; set; }

        public CellStyleSetting()
        {
        }
    } // class CellStyleSetting
}
