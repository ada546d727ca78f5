using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// An enumerable collection of <see cref="Alignment"/>s
    /// </summary>
    public class Alignments : List<AlignmentBase>
    {
        /// <summary>
        /// Alignments
        /// </summary>
        public Alignments() : this(false) {}

        /// <summary>
        /// Alignments
        /// </summary>
        /// <param name="containsFGProfiles">Filter to only alignments containing at least one FG profile</param>
        public Alignments(bool containsFGProfiles)
        {
            // Lists every alignment in the active drawing, sorted by name.
            var activeCivilDocument = CivilApplication.ActiveDocument;

            var alignmentIds = activeCivilDocument.GetAlignmentIds();

            foreach (ObjectId alignmentId in alignmentIds)
            {
                var alignment = new AlignmentBase(alignmentId);
                if (!containsFGProfiles)
                {
                    Add(alignment);
                }
                else
                {
                    // Opens every profile of the alignment, so filtering costs one transaction per
                    // alignment.
                    if (alignment.ContainsFGProfiles())
                    {
                        Add(alignment);
                    }
                }
            }

            Sort();
        }
    }
}
