// Stands in for the host (Civil 3D): what PrivaNex.EvdeTix calls of the styles: a style's export to another
// drawing, table styles with their text, sorting and table settings and display styles, and
// profile view styles. Their values are kept in the style, as a new style has them.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil
{
    public enum StyleConflictResolverType { Override, Ignore, Rename }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public enum TableDisplayStyleType { OverallBorder, TitleSeparator, HeaderSeparator, DataSeparator, DataDivider, AreaTitle, AreaHeader, AreaData, TextTitle, TextHeader, TextData }

    public enum TableSortingOrderType { Ascending, Descending }

    public partial class StyleBase
    {
        /// <summary>
        /// Copies the style's values to the style of its name in the same collection of another
        /// drawing (for a child label style: among the children of its parent's namesake there, if any),
        /// made there if missing. If there is one: Override copies onto it, Ignore leaves it,
        /// Rename makes the copy under the first free name "Name (n)".
        /// </summary>
        public void ExportTo(Database destination, StyleConflictResolverType resolver)
        {
            var parent = OwnerId.Object as LabelStyle;
            var collection = new StyleCollectionBase(destination, parent?.Collection ?? Collection, () => (StyleBase)Activator.CreateInstance(GetType(), true));
            IEnumerable<StyleBase> styles = collection.Select(id => (StyleBase)id.Object);
            var parentThere = parent == null ? null : (LabelStyle)find(styles, parent.Name);
            List<StyleBase> there = (parentThere == null ? styles : Enumerable.Range(0, parentThere.ChildrenCount).Select(i => (StyleBase)parentThere[i].Object)).ToList();
            StyleBase target = find(there, Name);
            if (target != null && resolver == StyleConflictResolverType.Ignore) return;
            if (target == null || resolver == StyleConflictResolverType.Rename)
            {
                string name = Name;
                for (int n = 2; find(there, name) != null; n++) name = Name + " (" + n + ")";
                target = (StyleBase)(parentThere != null ? parentThere.AddChild(name) : collection.Add(name)).Object;
            }
            target.Touch();
            foreach (var value in Values) target.Values[value.Key] = value.Value;
            // The settings of its own kind (a table style's text, sorting and table settings), not its ids of this drawing's objects.
            foreach (var field in Fields(GetType(), false).Where(f => f.DeclaringType != typeof(StyleBase) && (f.FieldType == typeof(string) || f.FieldType.IsValueType && f.FieldType != typeof(ObjectId))))
                field.SetValue(target, field.GetValue(this));
            target.Description = Description;
            target.CreateBy = CreateBy;
        }

        private static StyleBase find(IEnumerable<StyleBase> styles, string name) => styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public partial class DisplayStyle
    {
        public bool Visible { get => Get(true); set => Set(value); }
        public double LinetypeScale { get => Get(1.0); set => Set(value); }
    }

    public partial class TableStyleCollection
    {
        public void Remove(int index) => ((StyleBase)this[index].Object).Erase();
    }

    public partial class TableStyle
    {
        public string DataTextStyle { get; set; } = "Standard";
        public string HeaderTextStyle { get; set; } = "Standard";
        public string TitleTextStyle { get; set; } = "Standard";
        public double DataTextHeight { get; set; } = 0.1;
        public double HeaderTextHeight { get; set; } = 0.1;
        public double TitleTextHeight { get; set; } = 0.1;
        public int SortingColumn { get; set; } = 1;
        public TableSortingOrderType SortingOrder { get; set; }
        public bool SortData { get; set; }
        public bool EnableWordWrapping { get; set; }
        public bool RepeatTitleInSplitTables { get; set; }
        public bool RepeatHeaderInSplitTables { get; set; }
        public bool MaintainViewOrientation { get; set; }
        public DisplayStyle GetDisplayStylePlan(TableDisplayStyleType styleType) => StyleValues.Make<DisplayStyle>(this, Values, "Plan." + styleType + ".");
        public DisplayStyle GetDisplayStyleModel(TableDisplayStyleType styleType) => StyleValues.Make<DisplayStyle>(this, Values, "Model." + styleType + ".");
    }

    public partial class ProfileViewStyle : StyleBase
    {
        public ProfileViewGraphStyle GraphStyle => StyleValues.Make<ProfileViewGraphStyle>(this, Values, "Graph.");
    }

    public partial class ProfileViewGraphStyle : StyleValues
    {
        public double VerticalExaggeration => Get(10.0);
    }
}
