/*
 * Wraps one Civil 3D subassembly by its ObjectId. The constructor opens the object once and keeps
 * its assembly id, assembly name, class name and side as snapshot values. Name, by contrast, is
 * read from and written to the database on every access. Equality and ordering both go through
 * Name, so each comparison or sort step opens a transaction for every name it reads.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD;

namespace PrivaNex.Civil3D.Objects
{
    public class Subassembly : IEquatable<Subassembly>,IComparable<Subassembly>
    {
        #region fields, properties

        /// <summary>
        /// These are expression-bodied, so each use fetches the currently active document and
        /// database rather than the ones present at construction.
        /// </summary>
        private static Document doc => Active.Document;
        private static Database db => Active.Database;

        public ObjectId ObjectId { get; protected set; }

        public ObjectId AssemblyId { get; protected set; }
        public string AssemblyName { get; protected set; }

        public string ClassName { get; protected set; }

        public bool Include { get; set; }

        public bool HasSide { get; protected set; }
        public SubassemblySideType SubassemblySideType { get; protected set; }

        public string Name
        {
            set
            {
                // Each write locks the document and commits its own transaction, so the rename is
                // saved immediately.
                using (doc.LockDocument())
                {
                    using (Transaction transaction = db.TransactionManager.StartTransaction())
                    {
                        var subassembly = transaction.GetObject(ObjectId, OpenMode.ForWrite) as Autodesk.Civil.DatabaseServices.Subassembly;
                        subassembly.Name = value;
                        transaction.Commit();
                    }
                }
            }

            get
            {
                string name;
                using (doc.LockDocument())
                {
                    using (Transaction transaction = db.TransactionManager.StartTransaction())
                    {
                        var subassembly = transaction.GetObject(ObjectId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Subassembly;
                        name = subassembly.Name;
                        transaction.Commit();
                    }
                }

                return name;
            }
        }

        #endregion

        public Subassembly(ObjectId objectId)
        {
            Include = true;
            ObjectId = objectId;
            using (doc.LockDocument())
            {
                using (Transaction transaction = db.TransactionManager.StartTransaction())
                {
                    var subassembly = transaction.GetObject(ObjectId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Subassembly;
                    AssemblyId = subassembly.AssemblyId;
                    // Replace removes every occurrence of the prefix; for example,
                    // "Subassembly.BasicLane" becomes "BasicLane".
                    ClassName = subassembly.GeometryGenerator.MacroOrClassName.Replace("Subassembly.", "");
                    HasSide = subassembly.HasSide;
                    // Without a side, SubassemblySideType keeps the enum's default value.
                    if (HasSide)
                    {
                        SubassemblySideType = subassembly.Side;
                    }
                    // AssemblyName stays null for a subassembly that has no parent assembly.
                    if (subassembly.HasParentAssembly)
                    {
                        var assembly = transaction.GetObject(subassembly.AssemblyId, OpenMode.ForRead) as Autodesk.Civil.DatabaseServices.Assembly;
                        AssemblyName = assembly.Name;
                    }

                    transaction.Commit();
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        #region IEquatable, IComparable

        /// <summary>
        /// Two distinct subassemblies with the same name count as equal.
        /// </summary>
        public bool Equals(Subassembly other)
        {
            if (other == null) return false;
            return Name == other.Name;
        }

        /// <summary>
        /// An ordinal comparison sorts by character code, so uppercase names come before lowercase
        /// ones; for example, "Zed" sorts before "alpha".
        /// </summary>
        public int CompareTo(Subassembly other)
        {
            return string.Compare(Name, other.Name, StringComparison.Ordinal);
        }
        #endregion
    }
}
