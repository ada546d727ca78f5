// Stands in for the host (Civil 3D): alignments made of line and arc entities (each of one
// sub-entity), stationed from 0 at their start, with only the members the project calls. Offsets
// are positive to the right; directions are radians counterclockwise from the X axis.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

// The tests build civil drawings as the host's built-in commands do.
[assembly: InternalsVisibleTo("PrivaNex.Tests")]

namespace Autodesk.Civil
{
    public partial class PointNotOnEntityException : Exception
    {
        public PointNotOnEntityException() : base("The point is not on the entity.") { }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetAlignmentIds() => Ids<Alignment>(Database);

        /// <summary>The live objects of that kind in the drawing (those that pass which), oldest first.</summary>
        internal static ObjectIdCollection Ids<T>(Database database, Func<T, bool> which = null) where T : DBObject
        {
            var ids = new ObjectIdCollection();
            ids.AddRange(database.Objects.OfType<T>().Where(o => !o.IsErased && (which == null || which(o))).Select(o => o.ObjectId));
            return ids;
        }
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    /// <summary>
    /// Only lines and arcs are ever built here, so Spiral never occurs; the host's enum also has
    /// further values for combined spiral groups.
    /// </summary>
    public enum AlignmentEntityType { Line, Arc, Spiral }

    public enum AlignmentSubEntityType { Line, Arc, Spiral }

    public partial class Alignment : Entity
    {
        private const double tolerance = 1e-6;
        private readonly List<AlignmentSubEntity> pieces = new List<AlignmentSubEntity>();

        /// <summary>
        /// Through the points of intersection (PIs): lines from one to the next, and at an inner PI
        /// given a radius an arc tangent to both lines.
        /// </summary>
        internal Alignment(string name, IList<Point2d> pis, IList<double> radii)
        {
            Name = name;
            Point2d from = pis[0];
            for (int i = 1; i < pis.Count; i++)
            {
                Point2d pi = pis[i];
                double radius = i < pis.Count - 1 ? radii[i] : 0, turn = 0, tangent = 0, inAngle = angle(pis[i - 1], pi);
                if (radius > 0)
                {
                    turn = Math.IEEERemainder(angle(pi, pis[i + 1]) - inAngle, 2 * Math.PI);
                    tangent = radius * Math.Tan(Math.Abs(turn) / 2);
                }
                var pc = new Point2d(pi.X - tangent * Math.Cos(inAngle), pi.Y - tangent * Math.Sin(inAngle));
                if (AlignmentSubEntity.Distance(from, pc) > 0) pieces.Add(new AlignmentSubEntityLine(EndingStation, from, pc));
                from = pc;
                if (turn == 0) continue;
                double side = Math.Sign(turn);
                var center = new Point2d(pc.X - side * radius * Math.Sin(inAngle), pc.Y + side * radius * Math.Cos(inAngle));
                pieces.Add(new AlignmentSubEntityArc(EndingStation, pc, center, radius, radius * Math.Abs(turn), turn < 0));
                from = pieces.Last().EndPoint;
            }
        }

        public string Name { get; set; }
        public string Description { get; set; } = "";
        public double StartingStation => pieces.Count == 0 ? 0 : pieces[0].StartStation;
        public double EndingStation => pieces.Count == 0 ? 0 : pieces.Last().EndStation;

        public AlignmentEntityCollection Entities
        {
            get
            {
                var entities = new AlignmentEntityCollection();
                // This collection is built anew on each read, so adding to or removing from it
                // changes nothing in the alignment. In the host, the collection belongs to the
                // alignment, and its methods such as AddFixedLine change the geometry.
                entities.AddRange(pieces.Select(p => p is AlignmentSubEntityArc ? (AlignmentEntity)new AlignmentArc(p) : new AlignmentLine(p)));
                return entities;
            }
        }

        /// <summary>
        /// Station and offset of a point, taken on the nearest piece; a point at an angle point's
        /// outside takes that point's station. Beyond the alignment's ends it throws.
        /// </summary>
        public void StationOffset(double easting, double northing, ref double station, ref double offset)
        {
            var point = new Point2d(easting, northing);
            double gap = double.MaxValue, along = 0, side = 0;
            AlignmentSubEntity nearest = null;
            foreach (AlignmentSubEntity piece in pieces)
            {
                piece.Project(point, out double distance, out double off);
                double clamped = Math.Max(0, Math.Min(piece.Length, distance));
                double pieceGap = AlignmentSubEntity.Distance(point, piece.At(clamped, 0));
                if (pieceGap >= gap) continue;
                if (piece == pieces[0] && distance < -tolerance || piece == pieces.Last() && distance > piece.Length + tolerance) nearest = null;
                else nearest = piece;
                gap = pieceGap;
                along = clamped;
                side = off;
            }
            if (nearest == null) throw new PointNotOnEntityException();
            station = nearest.StartStation + along;
            offset = side < 0 ? -gap : gap;
        }

        public void PointLocation(double station, double offset, ref double easting, ref double northing)
        {
            double bearing = 0;
            PointLocation(station, offset, 0, ref easting, ref northing, ref bearing);
        }

        /// <summary>The point at a station and offset, and the alignment's direction there ([0, 2π)).</summary>
        public void PointLocation(double station, double offset, double tolerance, ref double easting, ref double northing, ref double bearing)
        {
            AlignmentSubEntity piece = pieces.FirstOrDefault(p => station >= p.StartStation - tolerance && station <= p.EndStation + tolerance)
                ?? throw new PointNotOnEntityException();
            Point2d point = piece.At(station - piece.StartStation, offset);
            easting = point.X;
            northing = point.Y;
            bearing = piece.Direction(station - piece.StartStation);
            bearing -= 2 * Math.PI * Math.Floor(bearing / (2 * Math.PI));
        }

        /// <summary>The station as hundreds "+" the rest to two places, e.g. "12+34.50"; there are no station equations.</summary>
        public string GetStationStringWithEquations(double rawStation)
        {
            long cents = (long)Math.Round(Math.Abs(rawStation) * 100);
            return (rawStation < 0 ? "-" : "") + cents / 10000 + "+" + (cents % 10000 / 100.0).ToString("00.00", CultureInfo.InvariantCulture);
        }

        public ObjectIdCollection GetProfileIds() => CivilDocument.Ids<Profile>(Database, p => p.AlignmentId == ObjectId);

        public ObjectIdCollection GetProfileViewIds() => CivilDocument.Ids<ProfileView>(Database, v => v.AlignmentId == ObjectId);

        /// <summary>Adds the points where the two alignments cross (on both: the only mode the project uses), each once.</summary>
        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            // The other entity is cast to Alignment, so passing any other kind of entity throws
            // InvalidCastException, and both graphic-system markers are ignored. AutoCAD's
            // IntersectWith accepts any entity and honours each Intersect mode.
            foreach (AlignmentSubEntity mine in pieces)
                foreach (AlignmentSubEntity other in ((Alignment)entityPointer).pieces)
                    foreach (Point2d p in AlignmentSubEntity.Crossings(mine, other))
                        if (mine.Holds(p) && other.Holds(p) && !points.Any(q => AlignmentSubEntity.Distance(p, new Point2d(q.X, q.Y)) < tolerance))
                            points.Add(new Point3d(p.X, p.Y, 0));
        }

        private static double angle(Point2d from, Point2d to) => Math.Atan2(to.Y - from.Y, to.X - from.X);
    }

    public partial class AlignmentEntityCollection : List<AlignmentEntity>
    {
        public override string ToString() => string.Join(" ", this);
    }

    /// <summary>An entity of an alignment, made of sub-entities.</summary>
    public abstract partial class AlignmentEntity
    {
        private readonly AlignmentSubEntity[] subEntities;

        internal AlignmentEntity(params AlignmentSubEntity[] subEntities) { this.subEntities = subEntities; }

        public int SubEntityCount => subEntities.Length;
        public AlignmentSubEntity this[int index] => subEntities[index];
    }

    public abstract partial class AlignmentCurve : AlignmentEntity
    {
        internal AlignmentCurve(AlignmentSubEntity subEntity) : base(subEntity) { }

        public abstract AlignmentEntityType EntityType { get; }
        public double StartStation => this[0].StartStation;
        public double EndStation => this[SubEntityCount - 1].EndStation;
        public Point2d StartPoint => this[0].StartPoint;
        public Point2d EndPoint => this[SubEntityCount - 1].EndPoint;

        public override string ToString() => FormattableString.Invariant($"{EntityType} {StartStation:0.###}-{EndStation:0.###}");
    }

    public partial class AlignmentLine : AlignmentCurve
    {
        internal AlignmentLine(AlignmentSubEntity subEntity) : base(subEntity) { }
        public override AlignmentEntityType EntityType => AlignmentEntityType.Line;
    }

    public partial class AlignmentArc : AlignmentCurve
    {
        internal AlignmentArc(AlignmentSubEntity subEntity) : base(subEntity) { }
        public override AlignmentEntityType EntityType => AlignmentEntityType.Arc;
        public bool Clockwise => ((AlignmentSubEntityArc)this[0]).Clockwise;
    }

    /// <summary>A piece of an alignment's geometry: a line or an arc, stationed from its start.</summary>
    public abstract partial class AlignmentSubEntity
    {
        internal AlignmentSubEntity(double startStation, Point2d startPoint, double length)
        {
            StartStation = startStation;
            StartPoint = startPoint;
            Length = length;
        }

        public abstract AlignmentSubEntityType SubEntityType { get; }
        public double StartStation { get; }
        public double EndStation => StartStation + Length;
        public Point2d StartPoint { get; }
        public Point2d EndPoint => At(Length, 0);
        internal double Length { get; }

        /// <summary>The point at a distance along from the start and an offset.</summary>
        internal abstract Point2d At(double distance, double offset);

        /// <summary>The distance along (negative before the start, past Length after the end) and offset of a point.</summary>
        internal abstract void Project(Point2d point, out double distance, out double offset);

        internal abstract double Direction(double distance);

        internal bool Holds(Point2d point)
        {
            Project(point, out double distance, out double offset);
            return Math.Abs(offset) < 1e-6 && distance > -1e-6 && distance < Length + 1e-6;
        }

        internal static double Distance(Point2d a, Point2d b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

        /// <summary>Where the whole lines and circles of two pieces cross.</summary>
        internal static IEnumerable<Point2d> Crossings(AlignmentSubEntity a, AlignmentSubEntity b)
        {
            if (a is AlignmentSubEntityArc && b is AlignmentSubEntityLine) return Crossings(b, a);
            if (a is AlignmentSubEntityArc arcA)
            {
                var arcB = (AlignmentSubEntityArc)b;
                double d = Distance(arcA.Center, arcB.Center);
                if (d == 0 || d > arcA.Radius + arcB.Radius || d < Math.Abs(arcA.Radius - arcB.Radius)) return new Point2d[0];
                double along = (arcA.Radius * arcA.Radius - arcB.Radius * arcB.Radius + d * d) / (2 * d);
                double across = Math.Sqrt(Math.Max(0, arcA.Radius * arcA.Radius - along * along));
                double ux = (arcB.Center.X - arcA.Center.X) / d, uy = (arcB.Center.Y - arcA.Center.Y) / d;
                return new[] { -1, 1 }.Select(s => new Point2d(arcA.Center.X + along * ux - s * across * uy, arcA.Center.Y + along * uy + s * across * ux));
            }
            Point2d p = a.StartPoint;
            double dx = Math.Cos(a.Direction(0)), dy = Math.Sin(a.Direction(0));
            if (b is AlignmentSubEntityArc arc)
            {
                double fx = p.X - arc.Center.X, fy = p.Y - arc.Center.Y, half = fx * dx + fy * dy;
                double discriminant = half * half - (fx * fx + fy * fy - arc.Radius * arc.Radius);
                if (discriminant < 0) return new Point2d[0];
                return new[] { -1, 1 }.Select(s => -half + s * Math.Sqrt(discriminant)).Select(t => new Point2d(p.X + t * dx, p.Y + t * dy));
            }
            Point2d q = b.StartPoint;
            double ex = Math.Cos(b.Direction(0)), ey = Math.Sin(b.Direction(0)), cross = dx * ey - dy * ex;
            if (Math.Abs(cross) < 1e-12) return new Point2d[0];
            double u = ((q.X - p.X) * ey - (q.Y - p.Y) * ex) / cross;
            return new[] { new Point2d(p.X + u * dx, p.Y + u * dy) };
        }
    }

    public partial class AlignmentSubEntityLine : AlignmentSubEntity
    {
        private readonly double angle;

        internal AlignmentSubEntityLine(double startStation, Point2d startPoint, Point2d endPoint)
            : base(startStation, startPoint, Distance(startPoint, endPoint))
        {
            angle = Math.Atan2(endPoint.Y - startPoint.Y, endPoint.X - startPoint.X);
        }

        public override AlignmentSubEntityType SubEntityType => AlignmentSubEntityType.Line;

        internal override Point2d At(double distance, double offset) =>
            new Point2d(StartPoint.X + distance * Math.Cos(angle) + offset * Math.Sin(angle), StartPoint.Y + distance * Math.Sin(angle) - offset * Math.Cos(angle));

        internal override void Project(Point2d point, out double distance, out double offset)
        {
            double dx = point.X - StartPoint.X, dy = point.Y - StartPoint.Y;
            distance = dx * Math.Cos(angle) + dy * Math.Sin(angle);
            offset = dx * Math.Sin(angle) - dy * Math.Cos(angle);
        }

        internal override double Direction(double distance) => angle;
    }

    public partial class AlignmentSubEntityArc : AlignmentSubEntity
    {
        private readonly double startAngle;

        internal AlignmentSubEntityArc(double startStation, Point2d startPoint, Point2d center, double radius, double length, bool clockwise)
            : base(startStation, startPoint, length)
        {
            Center = center;
            Radius = radius;
            Clockwise = clockwise;
            startAngle = Math.Atan2(startPoint.Y - center.Y, startPoint.X - center.X);
        }

        public override AlignmentSubEntityType SubEntityType => AlignmentSubEntityType.Arc;
        public bool Clockwise { get; }
        internal Point2d Center { get; }
        internal double Radius { get; }

        // 1 counterclockwise (the centre on the left), -1 clockwise.
        private double turn => Clockwise ? -1 : 1;

        internal override Point2d At(double distance, double offset)
        {
            double a = startAngle + turn * distance / Radius, r = Radius + turn * offset;
            return new Point2d(Center.X + r * Math.Cos(a), Center.Y + r * Math.Sin(a));
        }

        internal override void Project(Point2d point, out double distance, out double offset)
        {
            double dx = point.X - Center.X, dy = point.Y - Center.Y;
            double swept = turn * (Math.Atan2(dy, dx) - startAngle);
            swept -= 2 * Math.PI * Math.Floor(swept / (2 * Math.PI));
            // Outside the arc, the nearer end says whether the point lies past the end or before the start.
            if (swept > (Length / Radius + 2 * Math.PI) / 2) swept -= 2 * Math.PI;
            distance = swept * Radius;
            offset = turn * (Math.Sqrt(dx * dx + dy * dy) - Radius);
        }

        internal override double Direction(double distance) => startAngle + turn * (distance / Radius + Math.PI / 2);
    }
}
