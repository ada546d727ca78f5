/*
 * Holds a named node in a category tree, with its own child categories and an optional style
 * Collection that the node groups.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;

namespace PrivaNex.Civil3D.Styles.Data
{
    public class Category
    {
        public List<Category> Children { get; set; }
        public Collection StyleCollection { get; protected set; }
        public string Name { get; protected set; }
        public string Description { get; protected set; }
        public Category(string name) : this(name, name) { }
        public Category(string name, string description) : this(name, description, null) {}
        public Category(string name, string description, Collection styleCollection)
        {
            Name = name;
            Description = description;
            // StyleCollection stays null when none is passed, and both shorter constructors pass
            // null; the one-argument form reuses the name as the description.
            if (styleCollection != null) StyleCollection = styleCollection;
            Children = new List<Category>();
        }
    }
}
