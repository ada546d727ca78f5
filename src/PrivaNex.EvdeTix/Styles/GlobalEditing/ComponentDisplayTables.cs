/*
 * Holds a set of component display tables, one per view direction, each backed by a DataTable with
 * columns for component type, visibility, layer, color, linetype, linetype scale, lineweight and
 * plot style. The constructor creates the first table and marks it primary. AddTable appends
 * further tables, and a primary one moves PrimaryViewDirection to its direction. Earlier tables
 * keep their own Primary flag, so more than one table can be flagged primary at once.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;
using System.Data;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public class ComponentDisplayTables
    {
        public string PrimaryViewDirection { get; set; }

        public List<Table> Tables = new List<Table>();

        public ComponentDisplayTables(string viewDirection)
        {
            // The table made by the constructor is always primary, so a new instance has exactly
            // one table.
            Tables.Add(new Table(viewDirection, true));

            PrimaryViewDirection = viewDirection;
        }

        public Table AddTable(string viewDirection, bool primary)
        {
            Table table = new Table(viewDirection, primary);
            Tables.Add(table);

            // PrimaryViewDirection only follows primary tables; adding a non-primary table leaves
            // it where it was.
            if (table.Primary == true) PrimaryViewDirection = viewDirection;

            return table;
        }

        public class Table
        {
            public Table(string viewDirection, bool primaryTable)
            {
                ViewDirection = viewDirection;

                // The DataTable takes the view direction as its table name.
                DataTable dataTable = new DataTable(viewDirection);
                {
                    dataTable.Columns.Add("ComponentType");
                    dataTable.Columns.Add("Visible", typeof(bool));
                    // Columns added without a type, such as Layer, Linetype, LTScale and
                    // PlotStyle, hold strings; only Visible, Color and Lineweight are typed.
                    dataTable.Columns.Add("Layer");
                    dataTable.Columns.Add("Color", typeof(Color));
                    dataTable.Columns.Add("Linetype");
                    dataTable.Columns.Add("LTScale");
                    dataTable.Columns.Add("Lineweight", typeof(LineWeight));
                    dataTable.Columns.Add("PlotStyle");
                }
                DataTable = dataTable;
                Primary = primaryTable;
            }
            public string ViewDirection { get; set; }
            public DataTable DataTable { get; set; }
            public bool Primary { get; set; }
        }
    }
}
