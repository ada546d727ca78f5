/*
 * Builds a layout profile from the vertices of a 3D polyline. The constructor checks for an
 * alignment, asks for a base alignment and a polyline, and turns each vertex into a station and
 * elevation point. It sorts the points by station, asks for a name and styles, and passes the list
 * to Support.CreateProfile. Vertices off the alignment or at a station already collected are
 * dropped, and fewer than two left ends the command.
 */
using System;
using System.Collections.Generic;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Styles;
using PrivaNex.Civil3D.Styles.Data;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;


namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile
{
    public class ProfileFrom3DPoly
    {
        /// <summary>
        /// Suffix that the naming dialog appends to the default profile name template.
        /// </summary>
        const string PROFILE_FROM_3DPOLY = "Profile from 3D Poly";
        /// <summary>
        /// Set in the constructor; stays null if the command ends before the vertices are read.
        /// </summary>
        private readonly List<PointToPVI> polylineVertices;

        public ProfileFrom3DPoly()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            var alignments = new Alignments(false);
            if (alignments.Count < 1)
            {
                editor.WriteMessage("\nDrawing does not contain any alignments.");
                return;
            }

            var getAlignment = new GetAlignment();
            if (getAlignment.AlignmentBase == null) return;

            var polyline3dId = get3DPolyline();
            if (polyline3dId.IsNull) return;

            polylineVertices = PolylineVertices(polyline3dId, getAlignment.AlignmentBase);
            if (polylineVertices.Count < 2)
            {
                editor.WriteMessage("\nNot enough valid vertices to create profile.");
                return;
            }
            // Sorting uses PointToPVI.CompareTo, so PVIs are later added in ascending station
            // order.
            polylineVertices.Sort();

            string profileName;
            Style profileStyle, labelSet;
            // Returns false unless the dialog is confirmed, and nothing is created in that case.
            if (!Support.GetProfileNameAndStyle(getAlignment.AlignmentBase, PROFILE_FROM_3DPOLY, out profileName, out profileStyle, out labelSet)) return;

            Support.CreateProfile(getAlignment.AlignmentBase, polylineVertices, profileName, profileStyle, labelSet);
        }

        /// <summary>
        /// Prompts for a single entity limited to the exact Polyline3d class, since the false
        /// argument rejects subclasses. Any status other than OK returns ObjectId.Null, which the
        /// caller tests with IsNull.
        /// </summary>
        ObjectId get3DPolyline()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            var prEntityOptions = new PromptEntityOptions("\nSelect 3d Polyline: ");
            prEntityOptions.SetRejectMessage("\nThe object selected was not a 3d Polyline.");
            prEntityOptions.AddAllowedClass(typeof(Polyline3d), false);
            var prEntityResult = editor.GetEntity(prEntityOptions);
            if (prEntityResult.Status == PromptStatus.OK)
            {
                return prEntityResult.ObjectId;
            }

            return ObjectId.Null;
        }

        /// <summary>
        /// Iterating a Polyline3d yields the ObjectId of each vertex. A vertex is kept only if no
        /// earlier kept vertex has its station and it projects onto the alignment. Example:
        /// vertices at stations 10, 10, -99999 and 25 give two points, at 10 and 25.
        /// </summary>
        List<PointToPVI> PolylineVertices(ObjectId polyline3dId, AlignmentBase alignmentBase)
        {
            var returnList = new List<PointToPVI>();
            var database = Application.DocumentManager.MdiActiveDocument.Database;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var polyline = transaction.GetObject(polyline3dId, OpenMode.ForRead) as Polyline3d;
                foreach (ObjectId vertexId in polyline)
                {
                    var polylineVertex = new PolylineVertex(alignmentBase, vertexId);
                    if (!returnList.Contains(polylineVertex))
                        if (polylineVertex.Station != -99999)
                            returnList.Add(polylineVertex);
                }
                // The transaction only reads; committing it ends it without changes.
                transaction.Commit();
            }
            return returnList;
        }

        /// <summary>
        /// Copies a vertex's position when constructed, keeping the vertex id only to reach the
        /// vertex object.
        /// </summary>
        class PolylineVertex : PointToPVI
        {
            public PolylineVertex(AlignmentBase alignmentBase, ObjectId vertexObjectId) : base(alignmentBase)
            {
                VertexObjectId = vertexObjectId;
                Northing = PolylineVertex3d.Position.Y;
                Easting = PolylineVertex3d.Position.X;
                Elevation = PolylineVertex3d.Position.Z;
            }

            ObjectId VertexObjectId { get; set; }

            /// <summary>
            /// Each read opens and commits its own transaction, so the constructor's three reads of
            /// Position open three transactions.
            /// </summary>
            PolylineVertex3d PolylineVertex3d
            {
                get
                {
                    PolylineVertex3d returnValue;
                    var database = Application.DocumentManager.MdiActiveDocument.Database;
                    using (var transaction = database.TransactionManager.StartTransaction())
                    {
                        returnValue = transaction.GetObject(VertexObjectId, OpenMode.ForRead) as PolylineVertex3d;
                        transaction.Commit();
                    }
                    return returnValue;
                }
            }
        }
    }
}
