// Stands in for the host (Civil 3D): station/offset labels of alignments, with only the members
// the project calls. A label is an entity of the alignment's drawing: its anchor point, the label
// and marker styles, and the rotation of its text.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class StationOffsetLabel : Entity
    {
        public ObjectId AlignmentId { get; private set; }
        public ObjectId StyleId { get; private set; }
        public ObjectId AnchorMarkerStyleId { get; set; }
        public Point3d Location { get; private set; }
        public double RotationAngle { get; set; }

        /// <summary>A new label at the point, in the current space of the alignment's drawing.</summary>
        public static ObjectId Create(ObjectId alignmentId, ObjectId labelStyleId, ObjectId markerStyleId, Point2d labelLocation)
        {
            var label = new StationOffsetLabel { AlignmentId = alignmentId, StyleId = labelStyleId, AnchorMarkerStyleId = markerStyleId, Location = new Point3d(labelLocation.X, labelLocation.Y, 0) };
            return ((BlockTableRecord)alignmentId.Database.CurrentSpaceId.Object).AppendEntity(label);
        }
    }
}
