using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using System.Data;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    /// <summary>
    /// Holds one DataTable of component display settings per view direction. The table made by the
    /// constructor is primary.
    /// </summary>
    public class ComponentDisplayTables
    {
        public string PrimaryViewDirection { get; set; }

        public List<Table> Tables = new List<Table>();

        public ComponentDisplayTables(string viewDirection)
        {
            Table t = new Table(viewDirection, true);
            Tables.Add(t);

            PrimaryViewDirection = viewDirection;
        }

        public Table AddTable(string viewDirection, bool primary)
        {
            Table t = new Table(viewDirection, primary);
            Tables.Add(t);

            // Only PrimaryViewDirection is switched here. Tables added earlier keep their own
            // Primary flag.
            if (t.Primary == true) PrimaryViewDirection = viewDirection;

            return t;
        }

        public class Table
        {
            public Table(string viewDirection, bool primaryTable)
            {
                ViewDirection = viewDirection;

                DataTable t = new DataTable(viewDirection);
                {
                    // Columns without a type hold strings. Rows must supply Color and LineWeight
                    // values for those two columns and a bool for Visible.
                    t.Columns.Add("ComponentType");
                    t.Columns.Add("Visible", typeof(bool));
                    t.Columns.Add("Layer");
                    t.Columns.Add("Color", typeof(Color));
                    t.Columns.Add("Linetype");
                    t.Columns.Add("LTScale");
                    t.Columns.Add("Lineweight", typeof(LineWeight));
                    t.Columns.Add("PlotStyle");
                }
                DataTable = t;
                Primary = primaryTable;
            }
            public string ViewDirection { get; set; }
            public DataTable DataTable { get; set; }
            public bool Primary { get; set; }
        }
    }
}
