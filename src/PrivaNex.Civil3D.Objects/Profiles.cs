using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// An enumerable collection of <see cref="Profile"/>s
    /// </summary>
    public class Profiles : List<ProfileBase>
    {
        /// <summary>
        /// The owning alignment
        /// </summary>
        public AlignmentBase AlignmentBase { get; set; }

        /// <summary>
        /// Profiles
        /// </summary>
        /// <param name="alignmentBase"></param>
        public Profiles (AlignmentBase alignmentBase)
        {
            AlignmentBase = alignmentBase;
            // A null alignment gives an empty list instead of throwing.
            if (alignmentBase != null)
            {
                var profileIds = AlignmentBase.Alignment.GetProfileIds();
                foreach (ObjectId profileId in profileIds)
                {
                    var profile = new ProfileBase(profileId);
                    Add(profile);
                }
                // Sorted by profile name, ordinal.
                Sort();
            }
        }
    }
}
