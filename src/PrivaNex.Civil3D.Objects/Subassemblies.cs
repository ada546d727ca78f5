/*
 * Collects Civil 3D subassemblies from the active document as an observable collection, either all
 * of them or only those attached to one assembly. Entries are first gathered in a plain list and
 * sorted by Subassembly.CompareTo, which is ordinal by name. They are then added one at a time, so
 * the collection comes out in name order.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrivaNex.Civil3D.Objects
{
    public class Subassemblies : ObservableCollection<Subassembly>
    {
        private readonly CivilDocument civilDoc = CivilApplication.ActiveDocument;
        private readonly List<Subassembly> subassembliesAsList = new List<Subassembly>();

        public Subassemblies()
        {
            foreach (ObjectId objectId in civilDoc.SubassemblyCollection)
            {
                subassembliesAsList.Add(new Subassembly(objectId));
            }

            subassembliesAsList.Sort();
            subassembliesAsList.ForEach(Add);
       }

        public Subassemblies(Assembly assembly)
        {
            foreach (ObjectId objectId in civilDoc.SubassemblyCollection)
            {
                var subassembly = new Subassembly(objectId);
                if (subassembly.AssemblyId == assembly.ObjectId) subassembliesAsList.Add(new Subassembly(objectId));
            }

            subassembliesAsList.Sort();
            subassembliesAsList.ForEach(Add);
        }

        /// <summary>
        /// Skips the subassembly being renamed by reference, so its own current name never counts
        /// as a clash; the name match is case-sensitive.
        /// </summary>
        public bool NameExists(Subassembly subassemblyToBeRenamed, string name)
        {
            foreach (Subassembly subassembly in this)
            {
                if (subassembly == subassemblyToBeRenamed) continue;
                if (subassembly.Name == name) return true;
            }

            return false;
        }
    }
}
