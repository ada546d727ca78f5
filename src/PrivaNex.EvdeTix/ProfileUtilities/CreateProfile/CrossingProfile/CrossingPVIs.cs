/*
 * Finds every point where the given alignment crosses another alignment in the drawing and wraps
 * each point as a CrossingPVI, sorted by CrossingPVI's own comparison. Two alignments that cross
 * more than once give one entry per crossing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using PrivaNex;

using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile.CrossingProfile {
   public class CrossingPVIs : ObservableCollection<CrossingPVI> {
      public AlignmentBase AlignmentBase { get; protected set; }

      public CrossingPVIs( AlignmentBase alignmentBase ) {
         AlignmentBase = alignmentBase;
         List<CrossingPVI> crossingPVIs = new List<CrossingPVI>();

         Alignments alignments = new Alignments( false );

         foreach ( var alignment in alignments ) {
            // Skips the base alignment so it is not intersected with itself.
            if ( alignment.ObjectId == AlignmentBase.ObjectId )
               continue;

            Point3dCollection pt3dCol = new Point3dCollection();
            // OnBothOperands keeps only points lying on both entities, without extending either
            // one.
            AlignmentBase.Alignment.IntersectWith( alignment.Alignment, Intersect.OnBothOperands, pt3dCol, IntPtr.Zero, IntPtr.Zero );

            if ( pt3dCol.Count == 0 )
               continue;

            foreach ( Point3d pt3d in pt3dCol ) {
               crossingPVIs.Add( new CrossingPVI( AlignmentBase, alignment, pt3d ) );
            }
         }
         crossingPVIs.Sort();
         foreach ( var crossingPVI in crossingPVIs )
            Add( crossingPVI );
      }
   }
}
