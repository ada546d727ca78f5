/*
 * Turns one Civil 3D style collection into a name-sorted list of Style entries, all read from a
 * single drawing. The constructor stores the document first and then assigns the collection, and
 * the setter reads each object id into a Style.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace PrivaNex.Civil3D.Styles.Data
{
    public class Collection : List<Style>
    {
        private StyleCollectionBase _styleCollectionBase;
        public Document AcadDocument { get; protected set; }

        public StyleCollectionBase StyleCollectionBase
        {
            get => _styleCollectionBase;
            set
            {
                _styleCollectionBase = value;
                // Assigning again adds entries to the ones already held without clearing them;
                // Sort then orders all entries by Style's ordinal name comparison.
                foreach (ObjectId item in _styleCollectionBase)
                {
                    Add(new Style(AcadDocument, item));
                }

                Sort();
            }
        }

        public string Image { get; set; }

        public Collection(Document acadDocument, StyleCollectionBase styleCollectionBase)
        {
            // This must run before the next line because each new Style opens its object through
            // this document.
            AcadDocument = acadDocument;
            StyleCollectionBase = styleCollectionBase;
        }

        public override string ToString()
        {
            return StyleCollectionBase.GetType().Name;
        }
    }
}
