/*
 * Wraps a Civil 3D assembly by ObjectId, holding its name, an Include flag and a subassembly
 * collection built at construction. The name is read once in a locked read-only transaction, and
 * Subassemblies is built after that lock is released. InUse searches every corridor's baselines,
 * regions and applied assemblies each time it is read. Erase opens the assembly for write and
 * erases it. Equality and sort order use the name.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// Assembly
    /// </summary>
    public class Assembly : IEquatable<Assembly>, IComparable<Assembly>
    {
        /// <summary>
        /// AutoCAD Document
        /// </summary>
        private static Document doc => Active.Document;

        /// <summary>
        /// AutoCAD Database
        /// </summary>
        private static Database db => Active.Database;

        /// <summary>
        /// Assembly ObjectId
        /// </summary>
        public ObjectId ObjectId { get; protected set; }

        /// <summary>
        /// Assembly Name
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Include the assembly?
        /// </summary>
        public bool Include { get; set; }

        /// <summary>
        /// Collection of subassemblies for this assembly
        /// </summary>
        public Subassemblies Subassemblies { get; protected set; }

        /// <summary>
        /// Is assembly in use?
        /// </summary>
        public bool InUse
        {
            // The result is not cached: each read walks every corridor, and the cost grows with
            // the number of corridors, baselines, regions and applied assemblies.
            get
            {
                var inUse = false;
                using (doc.LockDocument())
                {
                    using (var tr = db.TransactionManager.StartTransaction())
                    {
                        // Get each corridor
                        foreach (ObjectId corridorId in Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.CorridorCollection)
                        {
                            // The pattern match skips any id that does not open as a Corridor
                            // instead of throwing.
                            if (tr.GetObject(corridorId, OpenMode.ForRead) is Corridor corridor)
                            {
                                foreach (Baseline baseline in corridor.Baselines)
                                {
                                    foreach (BaselineRegion baselineRegion in baseline.BaselineRegions)
                                    {
                                        foreach (AppliedAssembly appliedAssembly in baselineRegion.AppliedAssemblies)
                                        {
                                            // Stops at the first applied assembly with this id.
                                            if (appliedAssembly.AssemblyId == ObjectId) inUse = true;
                                            if (inUse) break;
                                        }
                                        // Each loop level checks the flag after its inner loop, so
                                        // one match leaves all four loops.
                                        if(inUse) break;
                                    }
                                    if(inUse) break;
                                }
                                if(inUse) break;
                            }
                        }

                        tr.Commit();
                    }
                }

                return inUse;
            }
        }

        /// <summary>
        /// Assembly constructor
        /// </summary>
        /// <param name="objectId"></param>
        public Assembly(ObjectId objectId)
        {
            // Every new instance starts with Include true.
            Include = true;
            ObjectId = objectId;
            // Set name and count
            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // If the id does not open as a Civil 3D assembly, Name stays null and no
                    // exception is thrown.
                    if (tr.GetObject(ObjectId, OpenMode.ForRead) is Autodesk.Civil.DatabaseServices.Assembly assembly)
                    {
                        Name = assembly.Name;
                    }

                    tr.Commit();
                }
            }

            // Subassemblies is built after ObjectId and Name are set and after the lock and
            // transaction are closed.
            Subassemblies = new Subassemblies(this);
        }

        public void Erase()
        {
            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // The erase takes effect when the transaction commits; an id that is not an
                    // assembly is left alone and the empty transaction still commits.
                    if (tr.GetObject(ObjectId, OpenMode.ForWrite) is Autodesk.Civil.DatabaseServices.Assembly assembly)
                    {
                        assembly.Erase();
                    }

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Assembly name as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        #region IEquatable
        /// <summary>
        /// IEquatable
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(Assembly other)
        {
            if (other == null) return false;
            // The == on strings is ordinal and case-sensitive, and two instances with null names
            // compare equal.
            if (Name == other.Name)
            {
                return true;
            }
            else
                return false;
        }
        #endregion

        #region IComparable
        /// <summary>
        /// Compare assemblies
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(Assembly other)
        {
            // Ordinal order by name is what Assemblies uses when it sorts its list before filling
            // the observable collection.
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
        #endregion
    }
}
