/*
 * Stores profile links as Xrecords in a named dictionary inside the active drawing's named objects
 * dictionary. Each record holds eight values in fixed positions: four handles (master alignment,
 * master profile, linked alignment, linked profile), a link/unlink flag, a PVI station, a grade
 * and an elevation. AddProfileLink writes a record under a numbered key after erasing any record
 * with the same linked alignment, linked profile and station, and GetProfileLinks reads the
 * records back as ProfileLink objects. The delete methods first detach
 * Events.Callback_ProfileModified from the master profiles, and VerifyLinks erases records whose
 * alignments or profiles are gone. Every method except CreateDictionary and Exists looks the
 * dictionary up with GetAt, so CreateDictionary must have run on the active drawing first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

using Autodesk.Civil.DatabaseServices;

using PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks;

namespace PrivaNex.EvdeTix.Dictionary
{
    public class ProfileLinksDict
    {
        /// <summary>
        /// Key of the dictionary within the named objects dictionary; Exists, CreateDictionary and
        /// every GetAt lookup in this class use it.
        /// </summary>
        private const string EVDETIX_PROF_LINKS_DICT_NAME = "EVDETIX_PROFILE_LINKS";
        /// <summary>
        /// Record keys are this prefix followed by a number from GetNextAvailableNumber, for
        /// example PROFILE_LINK0 and PROFILE_LINK1.
        /// </summary>
        private const string XRECORD_PREFIX_PROF_LINK = "PROFILE_LINK";

        /// <summary>
        /// Evaluated on every access, so each method works on whichever document is active when it
        /// runs, not the one that was active when the class was first used.
        /// </summary>
        private static Document doc => Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        private static Database db => doc.Database;

        /// <summary>
        /// In-memory form of one Xrecord; the constructor arguments follow the same order as the
        /// record's eight stored values.
        /// </summary>
        public class ProfileLink
        {
            public Handle MasterAlignmentHandle { get; set; }
            public Handle MasterProfileHandle { get; set; }
            public Handle LinkedAlignmentHandle { get; set; }
            public Handle LinkedProfileHandle { get; set; }
            /// <summary>
            /// Only the handles are stored, and ids are resolved from them through the active
            /// database on each read. A link loaded from one drawing therefore resolves against
            /// whatever drawing is active now.
            /// </summary>
            public ObjectId MasterAlignmentId
            {
                get
                {
                    ObjectId id;
                    db.TryGetObjectId(MasterAlignmentHandle, out id);
                    return id;
                }
            }
            public ObjectId MasterProfileId
            {
                get
                {
                    ObjectId id;
                    db.TryGetObjectId(MasterProfileHandle, out id);
                    return id;
                }
            }
            public ObjectId LinkedAlignmentId
            {
                get
                {
                    ObjectId id;
                    db.TryGetObjectId(LinkedAlignmentHandle, out id);
                    return id;
                }
            }
            public ObjectId LinkedProfileId
            {
                get
                {
                    ObjectId id;
                    db.TryGetObjectId(LinkedProfileHandle, out id);
                    return id;
                }
            }
            public bool Link { get; set; } // If not link, then it's an unlink
            /// <summary>
            /// The station is part of the match AddProfileLink uses to replace an existing record,
            /// together with the linked alignment and linked profile handles.
            /// </summary>
            public double PVIStation
            {
                get; set;
            }
            public double Grade
            {
                get; set;
            }
            public double Elevation
            {
                get; set;
            }
            public ProfileLink(Handle masterAlignmentHandle, Handle masterProfileHandle, Handle linkedAlignmentHandle, Handle linkedProfileHandle, bool link, double pviStation, double grade, double elevation)
            {
                MasterAlignmentHandle = masterAlignmentHandle;
                MasterProfileHandle = masterProfileHandle;
                LinkedAlignmentHandle = linkedAlignmentHandle;
                LinkedProfileHandle = linkedProfileHandle;
                Link = link;
                PVIStation = pviStation;
                Grade = grade;
                Elevation = elevation;
            }
        }
        /// <summary>
        /// Calling it again is harmless: a second call finds the dictionary and does nothing.
        /// </summary>
        public static void CreateDictionary()
        {
            if (!AutoCAD.Dictionary.Utilities.DictionaryExists(EVDETIX_PROF_LINKS_DICT_NAME))
                AutoCAD.Dictionary.Utilities.CreateDictionary(EVDETIX_PROF_LINKS_DICT_NAME);
        }
        public static bool Exists()
        {
            return AutoCAD.Dictionary.Utilities.DictionaryExists(EVDETIX_PROF_LINKS_DICT_NAME);
        }

        /// <summary>
        /// Requires the dictionary to exist, since GetAt throws otherwise. Values are read by
        /// positions 0 to 7, the order AddProfileLink writes them, so any change to that layout
        /// must also be made here and in the delete, reverse-link and verify methods.
        /// </summary>
        public static List<ProfileLink> GetProfileLinks()
        {
            List<ProfileLink> profileLinks = new List<ProfileLink>();

            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForRead) as DBDictionary)
                    {
                        // Loop through the data
                        DbDictionaryEnumerator entIterator = caltanorDict.GetEnumerator();
                        while (entIterator.MoveNext())
                        {
                            DBObject dictObj = tx.GetObject(entIterator.Current.Value, OpenMode.ForRead);
                            Xrecord xRecord = dictObj as Xrecord;

                            TypedValue[] values = xRecord.Data.AsArray();
                            // The flag was written as the text of bool.ToString, so
                            // Convert.ToBoolean turns "True" back into true and "False" into
                            // false.
                            ProfileLink profileLink = new ProfileLink((Handle)values[0].Value,
                                                                      (Handle)values[1].Value,
                                                                      (Handle)values[2].Value,
                                                                      (Handle)values[3].Value,
                                                                      Convert.ToBoolean(values[4].Value),
                                                                      (double)values[5].Value,
                                                                      (double)values[6].Value,
                                                                      (double)values[7].Value);
                            profileLinks.Add(profileLink);
                        }
                        // Nothing was changed, so the commit only ends the read-only transaction.
                        tx.Commit();
                    }
                }
            }

            return profileLinks;
        }
        /// <summary>
        /// Keeps one record per linked alignment, linked profile and station. Calling it twice with
        /// the same three values leaves only the second record, whose key number may differ from
        /// the first one's.
        /// </summary>
        public static void AddProfileLink(Handle masterAlignmentHandle, Handle masterProfileHandle, Handle linkedAlignmentHandle, Handle linkedProfileHandle, bool link, double pviStation, double grade, double elevation)
        {
            // Runs in its own transaction and commits before the new record is written.
            DeleteProfileLink(linkedAlignmentHandle, linkedProfileHandle, pviStation);
            // The handles go under DXF group codes 320 to 323, which hold object handles. The flag
            // is stored as text (code 1) and the three doubles under codes 38, 39 and 40.
            ResultBuffer resBuf = new ResultBuffer(new TypedValue[]
                {
                    new TypedValue((int)DxfCode.ArbitraryHandle, masterAlignmentHandle),
                    new TypedValue(321, masterProfileHandle),
                    new TypedValue(322, linkedAlignmentHandle),
                    new TypedValue(323, linkedProfileHandle),
                    new TypedValue((int)DxfCode.Text, link.ToString()),
                    new TypedValue((int)DxfCode.Elevation, pviStation),
                    new TypedValue((int)DxfCode.Thickness, grade),
                    new TypedValue((int)DxfCode.Real, elevation)
                });
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForWrite) as DBDictionary)
                    {
                        Xrecord xrec = new Xrecord();

                        xrec.Data = resBuf;
                        // GetNextAvailableNumber opens its own transaction, nested inside this
                        // one, and reads the same dictionary.
                        caltanorDict.SetAt(XRECORD_PREFIX_PROF_LINK + GetNextAvailableNumber().ToString(), xrec);

                        // The new Xrecord must be registered with the transaction so that it
                        // becomes part of the database on commit.
                        tx.AddNewlyCreatedDBObject(xrec, true);

                        tx.Commit();
                    }
                }
            }
        }
        #region "Private Methods"
        /// <summary>
        /// Scans upward from zero and returns the lowest number whose key is absent, so gaps are
        /// filled. With PROFILE_LINK0, PROFILE_LINK1 and PROFILE_LINK3 present it returns 2; with
        /// an empty dictionary it returns 0.
        /// </summary>
        private static int GetNextAvailableNumber()
        {
            int counter = 0;

            bool foundAvailableNumber = false;
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForRead) as DBDictionary)
                    {
                        while (!foundAvailableNumber)
                        {
                            if (caltanorDict.Contains(XRECORD_PREFIX_PROF_LINK + counter.ToString()))
                            {
                                counter++;
                                continue;
                            }
                            else
                            {
                                foundAvailableNumber = true;
                            }
                        }
                        tx.Commit();
                    }
                }
            }

            return counter;
        }

        /// <summary>
        /// Removes every record for the given linked alignment and linked profile, whatever its
        /// station. Beforehand it detaches the Modified handler from the master profile of every
        /// link in the dictionary, not only from those of the removed records.
        /// </summary>
        public static void DeleteProfileLinks(Handle linkedAlignmentHandle, Handle linkedProfileHandle)
        {
            RemoveProfileEvents();
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForWrite) as DBDictionary)
                    {
                        DbDictionaryEnumerator entIterator = caltanorDict.GetEnumerator();
                        while (entIterator.MoveNext())
                        {
                            DBObject dictObj = tx.GetObject(entIterator.Current.Value, OpenMode.ForWrite);
                            Xrecord xRecord = dictObj as Xrecord;

                            TypedValue[] values = xRecord.Data.AsArray();
                            // Compares positions 2 and 3, the linked alignment and the linked
                            // profile; master handles play no part in the match.
                            if (linkedAlignmentHandle == (Handle)values[2].Value && linkedProfileHandle == (Handle)(values[3].Value))
                            {
                                // Erased, not removed: the enumeration goes on undisturbed and
                                // the Xrecord leaves the drawing.
                                dictObj.Erase();
                            }
                        }
                        tx.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Takes the Modified handler off every master profile, then erases the whole dictionary.
        /// Afterwards every method that calls GetAt on it fails until
        /// CreateDictionary runs again.
        /// </summary>
        public static void DeleteProfileLinks()
        {
            // Must come first: RemoveProfileEvents finds the master profiles by reading this
            // dictionary, which no longer exists after the erase below.
            RemoveProfileEvents();
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (doc.LockDocument())
                {
                    using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary)
                    {
                        DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForWrite) as DBDictionary;
                        caltanorDict.Erase();
                        tx.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// The station match is exact double equality. A stored 120.5 matches only 120.5, not
        /// 120.5000001 from a recomputed value.
        /// </summary>
        private static void DeleteProfileLink(Handle linkedAlignmentHandle, Handle linkedProfileHandle, double pviStation)
        {
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForWrite) as DBDictionary)
                    {
                        DbDictionaryEnumerator entIterator = caltanorDict.GetEnumerator();
                        while (entIterator.MoveNext())
                        {
                            DBObject dictObj = tx.GetObject(entIterator.Current.Value, OpenMode.ForWrite);
                            Xrecord xRecord = dictObj as Xrecord;

                            TypedValue[] values = xRecord.Data.AsArray();
                            if (linkedAlignmentHandle == (Handle)values[2].Value &&
                                linkedProfileHandle == (Handle)(values[3].Value) &&
                                pviStation == (double)(values[5].Value)
                               )
                            {
                                dictObj.Erase();
                            }
                        }
                        tx.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Opens every master profile for write under a document lock to detach the handler. A
        /// master profile that is no longer in the drawing has no handler left and is skipped.
        /// </summary>
        private static void RemoveProfileEvents()
        {
            using (doc.LockDocument())
            {
                using (Transaction tx = db.TransactionManager.StartTransaction())
                {
                    // GetProfileLinks starts its own transaction nested in this one, and it needs
                    // the dictionary to exist.
                    List<ProfileLink> profLinks = GetProfileLinks();
                    foreach (ProfileLink profLink in profLinks)
                    {
                        ObjectId oId;
                        if (!db.TryGetObjectId(profLink.MasterProfileHandle, out oId) || oId.IsErased)
                            continue;
                        Profile prof = tx.GetObject(oId, OpenMode.ForWrite) as Profile;
                        prof.Modified -= Events.Callback_ProfileModified;
                    }
                    tx.Commit();
                }
            }
        }

        #endregion

        /// <summary>
        /// Looks for a record that runs the other way. With a stored link from master A to linked
        /// B, ReverseLinkExists(B, A) is true, and ReverseLinkExists(A, B) is false unless a record
        /// from B to A also exists. Only alignment handles are compared; profiles and stations are
        /// ignored, and the scan goes on through all records after a match.
        /// </summary>
        public static bool ReverseLinkExists(Handle potentialMasterAlignmentHandle, Handle linkAlignmentHandle)
        {
            bool reverseLinkExists = false;

            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForWrite) as DBDictionary)
                    {
                        DbDictionaryEnumerator entIterator = caltanorDict.GetEnumerator();
                        while (entIterator.MoveNext())
                        {
                            DBObject dictObj = tx.GetObject(entIterator.Current.Value, OpenMode.ForRead);
                            Xrecord xRecord = dictObj as Xrecord;

                            TypedValue[] values = xRecord.Data.AsArray();
                            if (potentialMasterAlignmentHandle == (Handle)values[2].Value && linkAlignmentHandle == (Handle)values[0].Value)
                            {
                                reverseLinkExists = true;
                            }
                        }
                        tx.Commit();
                    }
                }
            }

            return reverseLinkExists;
        }
        // This is designed to verify the validity of the entries: an entry whose alignment or profile no longer exists is removed from the drawing dictionary.
        public static void VerifyLinks()
        {
            using (Transaction tx = db.TransactionManager.StartTransaction())
            {
                using (DBDictionary nod = tx.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForWrite) as DBDictionary)
                {
                    using (DBDictionary caltanorDict = tx.GetObject(nod.GetAt(EVDETIX_PROF_LINKS_DICT_NAME), OpenMode.ForWrite) as DBDictionary)
                    {
                        DbDictionaryEnumerator entIterator = caltanorDict.GetEnumerator();
                        while (entIterator.MoveNext())
                        {
                            DBObject dictObj = tx.GetObject(entIterator.Current.Value, OpenMode.ForWrite);
                            Xrecord xRecord = dictObj as Xrecord;

                            TypedValue[] values = xRecord.Data.AsArray();

                            // A record is erased when any one of its four checks fails. For
                            // example, a record whose master alignment and profile are present is
                            // still erased if its linked profile is no longer among the linked
                            // alignment's profiles.
                            bool eraseDictEntry = false;
                            // Validate Master Alignment and Master Profile
                            if (!AlignmentExists((Handle)values[0].Value))
                            {
                                eraseDictEntry = true;
                            }
                            else
                            {
                                // ProfileExists also rechecks the alignment, so this branch only
                                // adds the test that the profile belongs to it.
                                if (!ProfileExists((Handle)values[0].Value, (Handle)(values[1].Value))) eraseDictEntry = true;
                            }

                            // Validate Linked Alignment and Linked Profile
                            if (!AlignmentExists((Handle)values[2].Value))
                            {
                                eraseDictEntry = true;
                            }
                            else
                            {
                                if (!ProfileExists((Handle)values[2].Value, (Handle)(values[3].Value))) eraseDictEntry = true;
                            }

                            if (eraseDictEntry) dictObj.Erase();
                        }
                        tx.Commit();
                    }
                }
            }
        }
        /// <summary>
        /// A handle that resolves is not enough. The object's id must also be in the Civil
        /// document's alignment id collection, so a handle that resolves to anything outside that
        /// collection returns false.
        /// </summary>
        public static bool AlignmentExists(Handle alignmentHandle)
        {
            ObjectId oId;
            if (!db.TryGetObjectId(alignmentHandle, out oId)) return false;
            ObjectIdCollection alignmentIds = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.GetAlignmentIds();
            return alignmentIds.Contains(oId);
        }
        /// <summary>
        /// True only when the alignment passes AlignmentExists and the profile's id is among that
        /// alignment's profile ids. A profile that exists under a different alignment returns
        /// false.
        /// </summary>
        public static bool ProfileExists(Handle alignmentHandle, Handle profileHandle)
        {
            if (!AlignmentExists(alignmentHandle)) return false;
            ObjectId oId;
            if (!db.TryGetObjectId(alignmentHandle, out oId)) return false;
            Civil3D.Objects.AlignmentBase align = new Civil3D.Objects.AlignmentBase(oId);

            ObjectId profileId;
            if (!db.TryGetObjectId(profileHandle, out profileId)) return false;
            ObjectIdCollection profileIds = align.Alignment.GetProfileIds();
            return profileIds.Contains(profileId);
        }
    }
}
