/*
 * Creates, deletes and queries custom dictionaries kept under the drawing's named objects
 * dictionary, and adds or checks Xrecords inside them. Every method locks the active document,
 * opens its own transaction, reaches the named objects dictionary by id, and commits, so calls
 * share no state beyond the drawing database itself. The Xrecord methods find their parent
 * dictionary by name, so that dictionary has to exist first, for example through CreateDictionary.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivaNex.AutoCAD.Dictionary
{
    public static class Utilities
    {
        public static void CreateDictionary(string name)
        {
            // Locking the document lets the database be changed even when the call does not come
            // from a command that already holds the lock.
            using (Active.Document.LockDocument())
            {
                using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
                {
                    using (DBDictionary namedObjectsDictionary = (DBDictionary)tr.GetObject(Active.Database.NamedObjectsDictionaryId, OpenMode.ForWrite))
                    {
                        // An existing entry with this name is left as it is, so a second call with
                        // the same name adds nothing.
                        if (!namedObjectsDictionary.Contains(name))
                        {
                            DBDictionary dict = new DBDictionary();
                            // SetAt makes the named objects dictionary the owner of the new
                            // dictionary. AddNewlyCreatedDBObject then registers it with the
                            // transaction, so the commit keeps it.
                            namedObjectsDictionary.SetAt(name, dict);
                            tr.AddNewlyCreatedDBObject(dict, true);
                        }
                        // Commit runs whether or not anything was added, so the transaction always
                        // ends by committing.
                        tr.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the name was present and Remove did not throw. A missing name or
        /// a failed removal gives false.
        /// </summary>
        public static bool DeleteDictionary(string name)
        {
            bool success = false;

            using (Active.Document.LockDocument())
            {
                using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
                {
                    using (DBDictionary namedObjectsDictionary = (DBDictionary)tr.GetObject(Active.Database.NamedObjectsDictionaryId, OpenMode.ForWrite))
                    {
                        if (namedObjectsDictionary.Contains(name))
                        {
                            try
                            {
                                namedObjectsDictionary.Remove(name);
                                success = true;
                            }

                            catch (Exception)
                            {
                                success = false;
                            }
                        }

                        // Committing makes a successful removal permanent in the drawing.
                        tr.Commit();
                    }
                }
            }
            return success;
        }

        public static bool DictionaryExists(string name)
        {
            bool exists = false;

            using (Active.Document.LockDocument())
            {
                using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
                {
                    // Only a lookup is needed, so the dictionary is opened ForRead. An unknown
                    // name leaves exists at false.
                    using (DBDictionary namedObjectsDictionary = (DBDictionary)tr.GetObject(Active.Database.NamedObjectsDictionaryId, OpenMode.ForRead))
                    {
                        if (namedObjectsDictionary.Contains(name))
                        {
                            exists = true;
                        }
                        tr.Commit();
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// dictionaryName must already be a key of the named objects dictionary, because GetAt
        /// resolves it before the Xrecord is added.
        /// </summary>
        public static void CreateXRecord(string dictionaryName, string xrecordName)
        {
            using (Active.Document.LockDocument())
            {
                using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
                {
                    using (DBDictionary namedObjectsDictionary = (DBDictionary)tr.GetObject(Active.Database.NamedObjectsDictionaryId, OpenMode.ForWrite))
                    {
                        using (DBDictionary cadWorksDictionary = (DBDictionary)tr.GetObject(namedObjectsDictionary.GetAt(dictionaryName), OpenMode.ForWrite))
                        {
                            // The Xrecord is stored here without any data.
                            Xrecord xrl = new Xrecord();
                            cadWorksDictionary.SetAt(xrecordName, xrl);
                            tr.AddNewlyCreatedDBObject(xrl, true);

                            tr.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The parent dictionary must exist, just as in CreateXRecord. Returns true only when
        /// xrecordName is a key in it.
        /// </summary>
        public static bool XRecordExists(string dictionaryName, string xrecordName)
        {
            bool exists = false;

            using (Active.Document.LockDocument())
            {
                using (Transaction tr = Active.Database.TransactionManager.StartTransaction())
                {
                    using (DBDictionary namedObjectsDictionary = (DBDictionary)tr.GetObject(Active.Database.NamedObjectsDictionaryId, OpenMode.ForRead))
                    {
                        using (DBDictionary cadWorksDictionary = (DBDictionary)tr.GetObject(namedObjectsDictionary.GetAt(dictionaryName), OpenMode.ForRead))
                        {
                            if (cadWorksDictionary.Contains(xrecordName))
                            {
                                exists = true;
                            }

                            tr.Commit();
                        }
                    }
                }
            }
            return exists;
        }
    }
}
