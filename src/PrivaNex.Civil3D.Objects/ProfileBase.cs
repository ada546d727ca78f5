/*
 * Wraps a Civil 3D profile by ObjectId and keeps the name, description, profile type and owning
 * alignment's id read at construction. An instance can be built from an ObjectId or a Handle, each
 * read in a locked read-only transaction. The Profile property reopens the profile on every
 * access. AlignmentBase builds a new AlignmentBase from the stored alignment id each time it is
 * read, and that reopens the alignment. Equality and sort order use only the name.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD;
using Document = Autodesk.AutoCAD.ApplicationServices.Document;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// Profile
    /// </summary>
    public class ProfileBase : IEquatable<ProfileBase>, IComparable<ProfileBase>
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
        /// ProfileBase ObjectId
        /// </summary>
        public ObjectId ObjectId { get; protected set; }

        /// <summary>
        /// ProfileBase Name
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// ProfileBase Description
        /// </summary>
        public string Description { get; protected set; }

        /// <summary>
        /// ProfileType
        /// </summary>
        public ProfileType ProfileType { get; protected set; }

        /// <summary>
        /// The alignment's ObjectId, read while the profile is open
        /// </summary>
        private ObjectId _alignmentId;

        /// <summary>
        /// ProfileBase Handle
        /// </summary>
        public Handle Handle => ObjectId.Handle;

        /// <summary>
        /// The alignment associated with this profile
        /// </summary>
        public AlignmentBase AlignmentBase => new AlignmentBase(_alignmentId);

        /// <summary>
        /// ProfileBase
        /// </summary>
        public Profile Profile
        {
            // Every read takes a fresh lock and transaction and returns the Profile opened in it;
            // the cast throws when ObjectId is not a profile.
            get
            {
                Profile profile;
                using (doc.LockDocument())
                {
                    using (var tr = db.TransactionManager.StartTransaction())
                    {
                        profile = (Profile)tr.GetObject(ObjectId, OpenMode.ForRead);
                        tr.Commit();
                    }
                }

                return profile;
            }
        }

        /// <summary>
        /// ProfileBase
        /// </summary>
        /// <param name="objectId"></param>
        public ProfileBase(ObjectId objectId)
        {
            ObjectId = objectId;

            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    // A non-profile id fails at this cast, so a constructed instance always has
                    // its fields read from a real profile.
                    var profile = (Profile)tr.GetObject(ObjectId, OpenMode.ForRead);
                    {
                        Name = profile.Name;
                        Description = profile.Description;
                        ProfileType = profile.ProfileType;
                        // Keeping the alignment id lets the AlignmentBase property build its
                        // wrapper later without reopening the profile.
                        _alignmentId = profile.AlignmentId;
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// ProfileBase
        /// </summary>
        /// <param name="handle"></param>
        public ProfileBase(Handle handle)
        {
            // The boolean result is ignored; an unknown handle leaves objectId as ObjectId.Null,
            // and that value goes on to GetObject.
            db.TryGetObjectId(handle, out var objectId);
            ObjectId = objectId;
            using (doc.LockDocument())
            {
                using (var tr = db.TransactionManager.StartTransaction())
                {
                    var profile = (Profile)tr.GetObject(ObjectId, OpenMode.ForRead);
                    {
                        Name = profile.Name;
                        Description = profile.Description;
                        ProfileType = profile.ProfileType;
                        _alignmentId = profile.AlignmentId;
                    }

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Profile name as string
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
        public bool Equals(ProfileBase other)
        {
            if (other == null) return false;
            // Matching is ordinal and by name only, so same-named profiles on different alignments
            // compare equal.
            return Name.Equals(other.Name);
        }
        #endregion

        #region IComparable
        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(ProfileBase other)
        {
            // Ordinal name order is what Profiles uses when it sorts an alignment's profiles.
            return String.Compare(Name, other.Name, StringComparison.Ordinal);
        }
        #endregion
    }
}
