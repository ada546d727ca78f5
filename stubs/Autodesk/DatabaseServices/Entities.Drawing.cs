// Stands in for the host (AutoCAD): more drawing entities (text, leaders, polylines, circles, block
// references, 3d polylines), with only the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Intersect { OnBothOperands }

    public partial class Entity
    {
        /// <summary>Takes the current layer of the entity's drawing, or of the active drawing while it is in none.</summary>
        public void SetDatabaseDefaults() =>
            Layer = ((LayerTableRecord)(Database ?? Application.DocumentManager.MdiActiveDocument.Database).Clayer.Object).Name;
    }

    public enum AttachmentPoint { TopLeft = 1, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public partial class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public ObjectId TextStyleId { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public double TextHeight { get; set; }
        public double Rotation { get; set; }

        /// <summary>
        /// The corners top left, top right, bottom left, bottom right. Each character is as wide as
        /// the text is high; "\P" breaks a line, lines being 5/3 of the height apart.
        /// </summary>
        public Point3dCollection GetBoundingPoints()
        {
            string[] lines = Contents.Split(new[] { "\\P" }, StringSplitOptions.None);
            double width = lines.Max(l => l.Length) * TextHeight, height = TextHeight * (1 + (lines.Length - 1) * 5.0 / 3);
            int column = ((int)Attachment - 1) % 3, row = ((int)Attachment - 1) / 3;
            double left = -column * width / 2, top = row * height / 2, cos = Math.Cos(Rotation), sin = Math.Sin(Rotation);
            var corners = new Point3dCollection();
            foreach (double[] c in new[] { new[] { left, top }, new[] { left + width, top }, new[] { left, top - height }, new[] { left + width, top - height } })
                corners.Add(new Point3d(Location.X + c[0] * cos - c[1] * sin, Location.Y + c[0] * sin + c[1] * cos, Location.Z));
            return corners;
        }
    }

    public partial class DimStyleTableRecord
    {
        public double Dimtxt { get; set; } = 0.18;
        public double Dimscale { get; set; } = 1;
        public double Dimasz { get; set; } = 0.18;
        public double Dimgap { get; set; } = 0.09;
    }

    public partial class Leader : Entity
    {
        private readonly List<Point3d> vertices = new List<Point3d>();

        public ObjectId DimensionStyle { get; set; }
        public ObjectId Annotation { get; set; }
        public double Dimtxt { get; set; }
        public double Dimscale { get; set; }
        public double Dimasz { get; set; }
        public double Dimgap { get; set; }

        public void AppendVertex(Point3d vertex)
        {
            Touch();
            vertices.Add(vertex);
        }

        public void SetDimstyleData(DimStyleTableRecord style)
        {
            Touch();
            Dimtxt = style.Dimtxt;
            Dimscale = style.Dimscale;
            Dimasz = style.Dimasz;
            Dimgap = style.Dimgap;
        }

        /// <summary>Ends the leader with a hook reaching the annotation's location short of the scaled gap.</summary>
        public void EvaluateLeader()
        {
            if (!(Annotation.Object is MText text) || vertices.Count == 0) return;
            Vector3d toText = text.Location - vertices[vertices.Count - 1];
            double length = Math.Sqrt(toText.DotProduct(toText)), gap = Dimgap * Dimscale;
            if (length <= gap) return;
            Touch();
            vertices.Add(new Point3d(text.Location.X - toText.X * gap / length, text.Location.Y - toText.Y * gap / length, text.Location.Z - toText.Z * gap / length));
        }
    }

    public partial class Polyline : Curve
    {
        private readonly List<Point2d> vertices = new List<Point2d>();

        public int NumberOfVertices => vertices.Count;

        /// <summary>Bulges and widths are drawing only: the stand-in keeps the vertices.</summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            Touch();
            vertices.Insert(index, pt);
        }
    }

    public partial class Circle : Entity
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
    }

    public partial class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; BlockTableRecord = blockTableRecord; }
        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1, 1, 1);
        internal override string DxfName => "INSERT";
    }

    /// <summary>Enumerates the ids of its vertices, which are objects of the drawing owned by it.</summary>
    public partial class Polyline3d : Entity, IEnumerable
    {
        private readonly List<ObjectId> vertices = new List<ObjectId>();

        public ObjectId AppendVertex(PolylineVertex3d vertexToAppend)
        {
            Touch();
            vertices.Add(Database.Add(vertexToAppend, ObjectId));
            return vertexToAppend.ObjectId;
        }

        public IEnumerator GetEnumerator() => vertices.GetEnumerator();
        internal override string DxfName => "POLYLINE";
    }

    public partial class PolylineVertex3d : Entity
    {
        public PolylineVertex3d(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
        internal override string DxfName => "VERTEX";
    }
}
