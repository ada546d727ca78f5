/*
 * Wraps a Civil 3D alignment by its ObjectId and keeps the name and description it had when the
 * instance was built. An instance comes from an interactive pick, an ObjectId or a Handle. Each
 * constructor locks the active document and opens the alignment read-only in a short transaction.
 * The Alignment property, ContainsProfiles and ContainsFGProfiles later reopen the alignment
 * through the stored ObjectId, each in its own lock and transaction. Equality and sort order look
 * only at the cached Name.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD;
using PrivaNex.AutoCAD.Selection;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// Instances are snapshots: Name and Description are copied once at construction and do not
    /// follow later renames in the drawing, while ObjectId is what ties the instance back to the
    /// drawing object.
    /// </summary>
    public class AlignmentBase : IEquatable<AlignmentBase>, IComparable<AlignmentBase>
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
        /// AlignmentBase ObjectId
        /// </summary>
        public ObjectId ObjectId { get; protected set; }

        /// <summary>
        /// AlignmentBase Name
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// AlignmentBase Description
        /// </summary>
        public string Description { get; protected set; }

        /// <summary>
        /// AlignmentBase Is Null
        /// </summary>
        public bool IsNull { get; protected set; }

        /// <summary>
        /// AlignmentBase Handle
        /// </summary>
        public Handle Handle => ObjectId.Handle;

        /// <summary>
        /// AlignmentBase
        /// </summary>
        public Alignment Alignment
        {
            // Every read takes a fresh document lock and transaction and returns the Alignment
            // opened in it; the cast throws InvalidCastException when ObjectId refers to something
            // other than an alignment.
            get
            {
                Alignment alignment;
                // The document lock lets this read run from contexts where AutoCAD has not locked
                // the document itself, such as modeless windows.
                using (doc.LockDocument())
                {
                    using (var tr = db.TransactionManager.StartTransaction())
                    {
                        alignment = (Alignment)tr.GetObject(ObjectId, OpenMode.ForRead);
                        tr.Commit();
                    }
                }

                return alignment;
            }
        }

        /// <summary>
        /// AlignmentBase
        /// </summary>
        public AlignmentBase()
        {
            var selectionResult = Selection.GetEntity(
                typeof(Alignment),
                "\nSelect Alignment: ",
                "\nThe object selected was not a Civil 3D alignment.");

            // Any status other than OK, for example Cancel, marks the instance IsNull and leaves
            // ObjectId at its default and Name and Description null, so callers check IsNull
            // before using the other members.
            if (selectionResult.Status != PromptStatus.OK)
            {
                IsNull = true;
            }
            else
            {
                using (doc.LockDocument())
                {
                    using (var tr = db.TransactionManager.StartTransaction())
                    {
                        // Passing false for openErased makes GetObject reject an alignment that
                        // has been erased.
                        var alignment = (Alignment)tr.GetObject(selectionResult.ObjectId, OpenMode.ForRead, false);
                        // ObjectId is assigned only after the open and cast have succeeded, so a
                        // failed open leaves no half-filled instance behind.
                        ObjectId = selectionResult.ObjectId;
                        Name = alignment.Name;
                        Description = alignment.Description;
                        IsNull = false;
                        tr.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// AlignmentBase
        /// </summary>
        /// <param name="objectId"></param>
        public AlignmentBase(ObjectId objectId)
        {
            ObjectId = objectId;

            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // This constructor has no IsNull path: a non-alignment id fails at this cast,
                    // and IsNull is set false whenever the open succeeds.
                    var alignment = (Alignment)tr.GetObject(ObjectId, OpenMode.ForRead);
                    {
                        Name = alignment.Name;
                        Description = alignment.Description;
                        IsNull = false;
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// AlignmentBase
        /// </summary>
        /// <param name="handle"></param>
        public AlignmentBase(Handle handle)
        {
            // The boolean result of TryGetObjectId is ignored; if the handle is not in the
            // database, objectId stays ObjectId.Null and that value goes on to GetObject.
            db.TryGetObjectId(handle, out var objectId);
            ObjectId = objectId;
            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var alignment = (Alignment)tr.GetObject(ObjectId, OpenMode.ForRead);
                    {
                        Name = alignment.Name;
                        Description = alignment.Description;
                        IsNull = false;
                    }

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Does this alignment contain profiles?
        /// </summary>
        /// <returns></returns>
        public bool ContainsProfiles()
        {
            var containsProfiles = false;

            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var alignment = (Alignment)tr.GetObject(ObjectId, OpenMode.ForRead);
                    // Only the number of profile ids is checked, so every profile type counts and
                    // no profile is opened.
                    var profileIds = alignment.GetProfileIds();
                    if (profileIds.Count > 0) containsProfiles = true;
                    tr.Commit();
                }
            }

            return containsProfiles;
        }

        /// <summary>
        /// Does this alignment contain FG profiles?
        /// </summary>
        /// <returns></returns>
        public bool ContainsFGProfiles()
        {
            var containsFGProfiles = false;
            
            using ( doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var alignment = (Alignment)tr.GetObject(ObjectId, OpenMode.ForRead);
                    var profileIds = alignment.GetProfileIds();
                    // Profiles are opened one at a time until the first FG type is found. For
                    // profiles typed EG, FG, FG this opens two and returns true; with no profiles
                    // the loop never runs and the result stays false.
                    foreach (ObjectId profileId in profileIds)
                    {
                        var profile = (Profile)tr.GetObject(profileId, OpenMode.ForRead);
                        if (profile.ProfileType != ProfileType.FG) continue;
                        containsFGProfiles = true;
                        break;
                    }

                    tr.Commit();
                }
            }

            return containsFGProfiles;
        }

        /// <summary>
        /// Alignment name as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        #region IEquatable
        /// <summary>
        /// Equals
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(AlignmentBase other)
        {
            if (other == null) return false;
            // string.Equals is ordinal and case-sensitive, so "Main" and "main" differ, while two
            // distinct alignments that share a name compare equal.
            return Name.Equals(other.Name);
        }
        #endregion

        #region IComparable
        /// <summary>
        /// Sorts alphabetically by name
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(AlignmentBase other)
        {
            // Ordinal order compares character codes, so "B-Road" sorts before "a-Road" because
            // 'B' is 66 and 'a' is 97; Alignments.Sort relies on this.
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
        #endregion
    }
}
