// Stands in for the host (Civil 3D): the drawing's styles, with only the members the project calls.
// A style is an object of the drawing; a collection lists the live styles made for it, in the order
// they were made. A style (or label component) keeps its values in itself, keyed by their path, so
// that a transaction restores them: its display styles, property groups and value wrappers read
// and write them there. Collections with no style class of their own hold plain StyleBase styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices.Styles;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.Civil
{
    /// <summary>A value of a style; in a child label style it can override the parent's.</summary>
    public abstract partial class PropertyBase<T> : StyleValues
    {
        public T Value { get => Get((T)Initial); set => Set(value); }
        public bool IsOverridable => (Owner as LabelStyle ?? Owner?.OwnerId.Object as LabelStyle)?.IsChild == true;
        public bool Overridden { get => Get(false); set => Set(value); }
        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public partial class PropertyString : PropertyBase<string> { }

    public partial class PropertyLayer : PropertyBase<string> { }

    public partial class PropertyLinetype : PropertyBase<string> { }

    public partial class PropertyColor : PropertyBase<Color> { }

    public partial class PropertyBoolean : PropertyBase<bool> { }

    public partial class PropertyEnum<T> : PropertyBase<T> { }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    /// <summary>A group of values kept in their owner under Path (settings have no owner and keep their own).</summary>
    public abstract partial class StyleValues
    {
        internal DBObject Owner;
        internal Dictionary<string, object> Values;
        internal string Path;
        internal object Initial;

        internal static T Make<T>(DBObject owner, Dictionary<string, object> values, string path, object initial = null) where T : StyleValues, new() =>
            new T { Owner = owner, Values = values, Path = path, Initial = initial };

        internal T Group<T>(object initial = null, [CallerMemberName] string name = null) where T : StyleValues, new() => Make<T>(Owner, Values, Path + name + ".", initial);

        internal T Get<T>(T initial, [CallerMemberName] string name = null) => Values.TryGetValue(Path + name, out object value) ? (T)value : initial;

        internal void Set(object value, [CallerMemberName] string name = null)
        {
            Owner?.Touch();
            Values[Path + name] = value;
        }

        public override string ToString() =>
            "(" + string.Join(" ", GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + p.GetValue(this))) + ")";
    }

    public partial class DisplayStyle : StyleValues
    {
        public string Layer { get => Get("0"); set => Set(value); }
        public Color Color { get => Get(Color.FromColorIndex(ColorMethod.ByLayer, 256)); set => Set(value); }
        public string Linetype { get => Get("ByLayer"); set => Set(value); }
        public LineWeight Lineweight { get => Get(LineWeight.ByLayer); set => Set(value); }
        public string PlotStyle { get => Get("ByLayer"); set => Set(value); }
    }

    public partial class StyleBase : DBObject
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        // The collection that lists the style (none for a child label style).
        internal string Collection;

        public string Name { get; set; }
        public string Description { get; set; } = "";
        public string CreateBy { get; set; } = Environment.UserName;
        public DisplayStyle GetDisplayStylePlan() => StyleValues.Make<DisplayStyle>(this, Values, "Plan.");
        public DisplayStyle GetDisplayStyleModel() => StyleValues.Make<DisplayStyle>(this, Values, "Model.");

        /// <summary>Done once the style is in its collection.</summary>
        internal virtual void OnAdded() { }

        internal ObjectId FirstMarkerStyle => StylesRoot.Of(Database).MarkerStyles.FirstOrDefault();
    }

    public partial class StyleCollectionBase : IEnumerable<ObjectId>
    {
        private readonly Database database;
        private readonly string key;
        private readonly Func<StyleBase> make;

        internal StyleCollectionBase(Database database, string key, Func<StyleBase> make)
        {
            this.database = database;
            this.key = key;
            this.make = make;
        }

        private IEnumerable<StyleBase> styles => database.Objects.OfType<StyleBase>().Where(s => s.Collection == key && !s.IsErased);

        public int Count => styles.Count();
        public ObjectId this[int index] => styles.ElementAt(index).ObjectId;
        public ObjectId this[string name] => (find(name) ?? throw new Exception(ErrorStatus.KeyNotFound)).ObjectId;

        /// <summary>A new style of that name, made as the collection's kind of style makes itself.</summary>
        public ObjectId Add(string name)
        {
            if (find(name) != null) throw new Exception(ErrorStatus.DuplicateRecordName);
            StyleBase style = make();
            style.Name = name;
            style.Collection = key;
            database.Add(style, ObjectId.Null);
            style.OnAdded();
            return style.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => styles.Select(s => s.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private StyleBase find(string name) => styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public partial class TableStyleCollection : StyleCollectionBase
    {
        internal TableStyleCollection(Database database, string key) : base(database, key, () => new TableStyle()) { }
    }

    public partial class TableStyle : StyleBase { }

    public partial class MassHaulViewStyle : StyleBase { }

    public enum MarkerDisplayStyleType { Marker, Label }

    public partial class MarkerStyleBase : StyleBase
    {
        public string MarkerSymbolName { get; set; } = "";
        public DisplayStyle GetDisplayStylePlan(MarkerDisplayStyleType styleType) => StyleValues.Make<DisplayStyle>(this, Values, "Plan." + styleType + ".");
    }

    public partial class MarkerStyle : MarkerStyleBase { }

    public partial class PointStyle : MarkerStyleBase { }

    /// <summary>Its marker is the drawing's first marker style.</summary>
    public partial class IntersectionStyle : StyleBase
    {
        public ObjectId MarkerStyleId { get; private set; }
        internal override void OnAdded() => MarkerStyleId = FirstMarkerStyle;
    }

    /// <summary>Its markers are the drawing's first marker style.</summary>
    public partial class AssemblyStyle : StyleBase
    {
        public ObjectId MarkerStyleAtAssemblyOriginId { get; private set; }
        public ObjectId MarkerStyleAtMainBaselineId { get; private set; }
        public ObjectId MarkerStyleAtMainBaselineOriginId { get; private set; }
        public ObjectId MarkerStyleAtOffsetBaselineId { get; private set; }
        public ObjectId MarkerStyleAtOffsetBaselineOriginId { get; private set; }

        internal override void OnAdded() =>
            MarkerStyleAtAssemblyOriginId = MarkerStyleAtMainBaselineId = MarkerStyleAtMainBaselineOriginId = MarkerStyleAtOffsetBaselineId = MarkerStyleAtOffsetBaselineOriginId = FirstMarkerStyle;
    }

    /// <summary>A slope pattern: a new one holds one component (nothing adds more).</summary>
    public partial class SlopePatternStyle : StyleBase
    {
        public int Count => 1;
        public SlopePatternComponent this[int index] =>
            index >= 0 && index < Count ? StyleValues.Make<SlopePatternComponent>(this, Values, "Component" + index + ".") : throw new ArgumentOutOfRangeException(nameof(index));
    }

    public partial class SlopePatternComponent : StyleValues
    {
        public SlopePatternSymbol SlopeLineSymbol => Group<SlopePatternSymbol>();
    }

    public partial class SlopePatternSymbol : StyleValues
    {
        public string BlockName { get => Get(""); set => Set(value); }
    }
}
