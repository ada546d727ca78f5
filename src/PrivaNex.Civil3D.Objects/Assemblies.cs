using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// Assemblies collection
    /// </summary>
    public class Assemblies : ObservableCollection<Assembly>
    {
        /// <summary>
        /// Items are collected and sorted here first, because ObservableCollection has no Sort and
        /// adding in order avoids reordering events.
        /// </summary>
        private readonly List<Assembly> assembliesAsList = new List<Assembly>();

        public Assemblies()
        {
            var activeCivilDocument = CivilApplication.ActiveDocument;

            foreach (ObjectId assemblyId in activeCivilDocument.AssemblyCollection)
            {
                assembliesAsList.Add(new Assembly(assemblyId));
            }

            // sort alphabetically by name
            assembliesAsList.Sort();

            // add each <see cref="Assembly"/> to the observable collection
            assembliesAsList.ForEach(Add);
        }

        public Assemblies(ObjectIdCollection objectIdCollection)
        {
            foreach (ObjectId assemblyId in objectIdCollection)
            {
                assembliesAsList.Add(new Assembly(assemblyId));
            }

            // sort alphabetically by name
            assembliesAsList.Sort();

            // add each <see cref="Assembly"/> to the observable collection
            assembliesAsList.ForEach(Add);
        }

        /// <summary>
        /// true keeps only assemblies used by a corridor, false only unused ones; InUse scans every
        /// corridor for each assembly.
        /// </summary>
        public Assemblies(bool inUse)
        {
            var activeCivilDocument = CivilApplication.ActiveDocument;

            foreach (ObjectId assemblyId in activeCivilDocument.AssemblyCollection)
            {
                var assembly = new Assembly(assemblyId);
                if (inUse)
                {
                    if (assembly.InUse) assembliesAsList.Add(assembly);
                }
                else
                {
                    if (!assembly.InUse) assembliesAsList.Add(assembly);
                }
            }

            // sort alphabetically by name
            assembliesAsList.Sort();
            // add each <see cref="Assembly"/> to the observable collection
            assembliesAsList.ForEach(Add);
        }

        /// <summary>
        /// Does the active drawing contain assemblies?
        /// </summary>
        /// <returns></returns>
        public static bool DrawingContainsAssemblies()
        {
            // False when the collection is unreachable or holds no assemblies.
            try
            {
                if (CivilApplication.ActiveDocument.AssemblyCollection.Count == 0) return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
