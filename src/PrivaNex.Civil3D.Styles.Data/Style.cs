/*
 * Reads one Civil 3D style from the drawing database into a snapshot of its name, handle and
 * runtime types. For label styles it also builds a child Style for each child style, recursively.
 * Entries compare and sort by name alone.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace PrivaNex.Civil3D.Styles.Data
{
    public class Style : IComparable<Style>, IEquatable<Style>
    {
        public bool IsChild { get; protected set; }

        public Document AcadDocument { get; protected set; }
        public List<Style> Children = null;
        public bool Checked { get; set; }
        public ObjectId ObjectId { get; protected set; }
        public Handle Handle { get; protected set; }
        public string Name { get; protected set; }

        public Style ParentStyle { get; protected set; }

        public Type Type { get; protected set; }
        public Type BaseType { get; protected set; }

        public Style(Document acadDocument, ObjectId objectId)
        {
            AcadDocument       = acadDocument;
            ObjectId           = objectId;
            Checked            = true;
            Children           = new List<Style>();
            var acadDatabase   = AcadDocument.Database;

            // The document lock and the read transaction are held only while the fields are
            // copied; committing and disposing release them before the constructor returns.
            using (AcadDocument.LockDocument())
            using (var transaction = acadDatabase.TransactionManager.StartTransaction())
            using (var styleBase = transaction.GetObject(ObjectId, OpenMode.ForRead) as StyleBase)
            {
                Name        = styleBase.Name;
                IsChild     = false;
                Type        = styleBase.GetType();
                BaseType    = styleBase.GetType().BaseType;
                Handle      = styleBase.Handle;

                var labelStyle = styleBase as LabelStyle;

                if (labelStyle != null)
                {
                    if (labelStyle.ChildrenCount > 0)
                    {
                        // Each child goes through this same constructor, so its own children load
                        // too, and the child list is sorted by name afterwards.
                        for (var i = 0; i < labelStyle.ChildrenCount; i++)
                        {
                            Children.Add(new Style(AcadDocument, labelStyle[i], true, this));
                        }

                        Children.Sort();
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// The base constructor runs first and sets IsChild to false, then this body replaces it
        /// with the passed flag and records the parent.
        /// </summary>
        public Style(Document acadDocument, ObjectId objectId, bool isChild, Style parentStyle) : this(acadDocument, objectId)
        {
            IsChild     = isChild;
            ParentStyle = parentStyle;
        }

        public override string ToString()
        {
            return Name;
        }

        public bool Equals(Style other)
        {
            if (other == null) return false;
            // Only Name is checked, case-sensitively, so styles of different types with equal
            // names are treated as equal.
            return Name.Equals(other.Name);
        }

        public int CompareTo(Style other)
        {
            // Ordinal order follows character codes, so "Zone" sorts before "axis".
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
    }
}
