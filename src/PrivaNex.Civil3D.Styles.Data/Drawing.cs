/*
 * Wraps an open AutoCAD document and its Civil 3D document, building the Categories for the chosen
 * StyleType when it is constructed and starting with Include set to false. Equality and ordering
 * both rest on the document name, so two wrappers with the same name count as equal and sort
 * together.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.ApplicationServices;

namespace PrivaNex.Civil3D.Styles.Data
{
    public class Drawing : IComparable<Drawing>, IEquatable<Drawing>
    {
        public string Name
        {
            get { return Document.Name; }
        }
        public Document Document { get; protected set; }
        public CivilDocument CivilDocument { get; protected set; }
        public Categories Categories { get; protected set; }

        public bool Include { get; set; }

        /// <summary>
        /// Defaults to every style type.
        /// </summary>
        public Drawing(Document document, CivilDocument civilDocument)
            : this(document, civilDocument, StyleType.All)
        { }
        public Drawing(Document document, CivilDocument civilDocument, StyleType styleType)
        {
            Document = document;
            CivilDocument = civilDocument;
            Categories = new Categories(Document, CivilDocument, styleType);
            Include = false;
        }

        public override string ToString()
        {
            return Name;
        }

        #region IEquatable

        public bool Equals(Drawing other)
        {
            if (other == null) return false;
            // Uses an ordinal, case-sensitive name match, and a null other counts as unequal
            // instead of throwing.
            return Name.Equals(other.Name);
        }
        #endregion

        #region IComparable

        public int CompareTo(Drawing other)
        {
            // Uses a culture-sensitive string comparison, which is what orders the list when
            // Drawings calls Sort.
            return Name.CompareTo(other.Name);
        }

        #endregion
    }
}
