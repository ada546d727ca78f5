/*
 * A serializable plain record of one column's contents key, heading title, width, justification
 * and column number, kept in the Settings.Columns list.
 */
using System;

namespace PrivaNex.Civil3D.PointTable.Settings
{
    [Serializable]
    public class ColumnSetting
    {
        public string Contents { get; set; }
        public string Title { get; set; }
        public double Width { get; set; }
        public string Justification { get; set; }
        public int ColumnNumber { get; set; }

        public ColumnSetting()
        {
        }
    } // class ColumnSetting
}
