/*
 * Represents one line-like entity being labeled against an alignment. It holds the entity's end
 * points and the results of projecting them: whether it is adjacent, which end to label, its
 * offset and its direction. Both LabelPoint and Angle come from UseStartPoint, so the end chosen
 * by getLabelPoint decides where the label sits and whether the angle is turned by pi. IsValid is
 * a static type check that a nested pick passes before it becomes a Line.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.Civil3D.LabelMultiple
{
    public partial class Line
    {
        private readonly ObjectId _objectId;
        private readonly AlignmentBase _alignmentBase;
        public bool Adjacent { get; set; }
        public bool UseStartPoint { get; set; }
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        private double _angle;
        public double Offset { get; set; }
        public Point3d LabelPoint3d => UseStartPoint ? StartPoint : EndPoint;
        public Point2d LabelPoint2d => new Point2d(LabelPoint3d.X, LabelPoint3d.Y);
        /// <summary>
        /// When the end point is used, pi is added so the direction points back along the line
        /// toward the label end.
        /// </summary>
        public double Angle => UseStartPoint ? _angle : _angle + Math.PI;

        public Line(ObjectId objectId, AlignmentBase alignmentBase)
        {
            _objectId = objectId;
            _alignmentBase = alignmentBase;
            // Defaults assume the start end can be labeled until the projection results say
            // otherwise.
            Adjacent = true;
            UseStartPoint = true;
            getLineData();
        }

        /// <summary>
        /// Keeps the end with the smaller absolute offset, with ties going to the end point: with a
        /// start offset of -8 and an end offset of 5, the end is used and Offset becomes 5.
        /// </summary>
        private void getLabelPoint()
        {
            double stationStart = 0;
            double offsetStart = 0;
            bool pt1Adjacent = true;
            double stationEnd = 0;
            double offsetEnd = 0;
            bool pt2Adjacent = true;
            try
            {
                //Get end 1 offset
                _alignmentBase.Alignment.StationOffset(StartPoint.X, StartPoint.Y,
                    ref stationStart, ref offsetStart);
                    // Setting the start's offset here means the cases that keep the start need no
                    // further assignment.
                    Offset = offsetStart;
            }
            catch (PointNotOnEntityException)
            {
                pt1Adjacent = false;
            }

            try
            {
                //Get end 2 offset
                _alignmentBase.Alignment.StationOffset(EndPoint.X, EndPoint.Y,
                    ref stationEnd, ref offsetEnd);
            }
            catch (PointNotOnEntityException)
            {
                pt2Adjacent = false;
            }

            //Check adjacency
            if (pt2Adjacent && !pt1Adjacent)
            {
                UseStartPoint = false;
                Offset = offsetEnd;
            }
            else if (pt1Adjacent && !pt2Adjacent)
            {
                // Only the start projects, so the defaults and the start offset stand.
                return;
            }
            else if (!pt1Adjacent)
            {
                // Reached only when neither end projects, since both single-end cases are handled
                // above.
                Adjacent = false;
            }
            else if (Math.Abs(offsetEnd) <= Math.Abs(offsetStart))
            {
                UseStartPoint = false;
                Offset = offsetEnd;
            }
        }

        //Gets the angle looking from pt1 to pt2 from the x axis.
        private static double angleFromX(Point3d pt1, Point3d pt2)
        {
            Point2d start = new Point2d(pt1.X, pt1.Y);
            Point2d end = new Point2d(pt2.X, pt2.Y);
            return start.GetVectorTo(end).Angle;
        }

        public static bool IsValid(ObjectId objectId)
        {
            // Accepts parcel segments, lines and lightweight polylines; any other entity returns
            // false.
            bool isValid = false;
            using (Active.Document.LockDocument())
            {
                using (var trans = Active.Database.TransactionManager.StartTransaction())
                {
                    using (var dbObject = (Autodesk.AutoCAD.DatabaseServices.Entity)trans.GetObject(objectId, OpenMode.ForRead))
                    {
                        if (dbObject is ParcelSegment)
                        {
                            isValid = true;
                        }
                        else if (dbObject is Autodesk.AutoCAD.DatabaseServices.Line)
                        {
                            isValid = true;
                        }
                        else if (dbObject is Autodesk.AutoCAD.DatabaseServices.Polyline)
                        {
                            isValid = true;
                        }
                        
                        trans.Commit();
                    }
                }
            }
            return isValid;
        }
    }
}
