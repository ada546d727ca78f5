// Stands in for the host (Civil 3D): label styles, their child styles and their components, with
// only the members the project calls. A new label style holds one text component, named after its
// collection ("Plan Profile" for pipe plan/profile label styles); a child style starts with copies
// of its parent's components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.Civil
{
    public enum LabelContentDisplayType { AsComposed, NoDisplay }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    /// <summary>
    /// Has only two kinds; the Civil 3D enum has more, such as Line and Block, so no component of
    /// those kinds can exist in this stub.
    /// </summary>
    public enum LabelStyleComponentType { Text, ReferencingTextComponent }

    public partial class LabelStyleBase : StyleBase
    {
        public partial class BaseDraggedStateComponents : StyleValues
        {
            public PropertyEnum<LabelContentDisplayType> DisplayType => Group<PropertyEnum<LabelContentDisplayType>>(LabelContentDisplayType.AsComposed);
            public PropertyBoolean UseBackgroundMask => Group<PropertyBoolean>(false);
        }
    }

    public partial class LabelStyle : LabelStyleBase
    {
        private readonly List<ObjectId> children = new List<ObjectId>();
        private readonly List<ObjectId> components = new List<ObjectId>();

        internal bool IsChild => OwnerId.Object is LabelStyle;

        public LabelStyleProperties Properties => StyleValues.Make<LabelStyleProperties>(this, Values, "");
        public int ChildrenCount => children.Count;
        public ObjectId this[int index] => children[index];
        public ObjectId this[string childName] =>
            children.FirstOrDefault(c => string.Equals(((StyleBase)c.Object).Name, childName, StringComparison.OrdinalIgnoreCase)) is ObjectId id && !id.IsNull ? id : throw new Exception(ErrorStatus.KeyNotFound);

        public ObjectIdCollection GetComponents(LabelStyleComponentType componentType)
        {
            var ids = new ObjectIdCollection();
            ids.AddRange(components.Where(id => !id.IsErased && ((LabelStyleComponent)id.Object).Kind == componentType));
            return ids;
        }

        internal override void OnAdded()
        {
            string kind = Collection.Split('.').Select(s => s.Replace("LabelStyles", "")).Last(s => s.Length > 0);
            addText(Regex.Replace(kind, @"\B[A-Z]", " $0"));
        }

        /// <summary>Makes a child style of this one.</summary>
        internal ObjectId AddChild(string name)
        {
            Touch();
            var child = new LabelStyle { Name = name };
            children.Add(Database.Add(child, ObjectId));
            foreach (ObjectId id in components) child.addText(((LabelStyleComponent)id.Object).Name);
            return child.ObjectId;
        }

        private void addText(string name)
        {
            Touch();
            components.Add(Database.Add(new LabelStyleTextComponent { Name = name }, ObjectId));
        }
    }

    public partial class LabelStyleProperties : StyleValues
    {
        public LabelStyleLabelProperties Label => Group<LabelStyleLabelProperties>();
        public LabelStyleBase.BaseDraggedStateComponents DraggedStateComponents => Group<LabelStyleBase.BaseDraggedStateComponents>();
    }

    public partial class LabelStyleLabelProperties : StyleValues
    {
        public PropertyLayer Layer => Group<PropertyLayer>("0");
        public PropertyString TextStyle => Group<PropertyString>("Standard");
    }

    public partial class LabelStyleComponent : DBObject
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal LabelStyleComponentType Kind;
        public string Name { get; set; }
    }

    public partial class LabelStyleTextComponent : LabelStyleComponent
    {
        internal LabelStyleTextComponent() { Kind = LabelStyleComponentType.Text; }
        public TextProperties Text => StyleValues.Make<TextProperties>(this, Values, "Text.");
        public BorderProperties Border => StyleValues.Make<BorderProperties>(this, Values, "Border.");

        public partial class TextProperties : StyleValues
        {
            public PropertyColor Color => Group<PropertyColor>(Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByBlock, 0));
        }

        public partial class BorderProperties : StyleValues
        {
            public PropertyBoolean BackgroundMask => Group<PropertyBoolean>(false);
            public PropertyLinetype Linetype => Group<PropertyLinetype>("ByBlock");
        }
    }
}
