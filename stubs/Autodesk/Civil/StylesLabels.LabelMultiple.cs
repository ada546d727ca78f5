// Stands in for the host (Civil 3D): adding and removing label style components, reference text
// components (text naming a value of another object), and the text and anchor values of both, with
// only the members the project calls.
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public enum AnchorPointType { MiddleCenter }

    public enum LabelTextAttachmentType { TopLeft, BottomLeft }

    /// <summary>The value a reference text shows: its leading word names the kind of object referred to.</summary>
    public enum ReferenceTextComponentSelectedType { ProfileElevation }

    public partial class LabelStyle
    {
        /// <summary>Erases the components of that name.</summary>
        public void RemoveComponent(string componentName)
        {
            foreach (ObjectId id in components.Where(c => !c.IsErased && ((LabelStyleComponent)c.Object).Name == componentName)) id.Object.Erase();
        }

        /// <summary>A new text component (the only plain kind the stand-in has).</summary>
        public ObjectId AddComponent(string componentName, LabelStyleComponentType componentType) => add(new LabelStyleTextComponent { Name = componentName });

        public ObjectId AddReferenceTextComponent(string componentName, ReferenceTextComponentSelectedType selectedType)
        {
            var component = new LabelStyleReferenceTextComponent { Name = componentName };
            component.Values["General.ReferenceTextObjectType"] = Regex.Match(selectedType.ToString(), "^[A-Z][a-z]*").Value;
            return add(component);
        }

        private ObjectId add(LabelStyleComponent component)
        {
            Touch();
            components.Add(Database.Add(component, ObjectId));
            return component.ObjectId;
        }
    }

    public partial class LabelStyleTextComponent
    {
        public GeneralProperties General => StyleValues.Make<GeneralProperties>(this, Values, "General.");

        public partial class GeneralProperties : StyleValues
        {
            public PropertyEnum<AnchorPointType> AnchorLocation => Group<PropertyEnum<AnchorPointType>>(AnchorPointType.MiddleCenter);
        }

        public partial class TextProperties
        {
            public PropertyString Contents => Group<PropertyString>("");
            public PropertyEnum<LabelTextAttachmentType> Attachment => Group<PropertyEnum<LabelTextAttachmentType>>(LabelTextAttachmentType.TopLeft);
            public PropertyDouble XOffset => Group<PropertyDouble>(0.0);
            public PropertyDouble YOffset => Group<PropertyDouble>(0.0);
        }
    }

    public partial class LabelStyleReferenceTextComponent : LabelStyleComponent
    {
        internal LabelStyleReferenceTextComponent() { Kind = LabelStyleComponentType.ReferencingTextComponent; }
        public GeneralProperties General => StyleValues.Make<GeneralProperties>(this, Values, "General.");
        public LabelStyleTextComponent.TextProperties Text => StyleValues.Make<LabelStyleTextComponent.TextProperties>(this, Values, "Text.");

        public partial class GeneralProperties : LabelStyleTextComponent.GeneralProperties
        {
            /// <summary>The kind of object the text refers to ("Profile", ...).</summary>
            public string ReferenceTextObjectType => Get("");
        }
    }
}

namespace Autodesk.Civil
{
    public partial class PropertyDouble : PropertyBase<double> { }
}
