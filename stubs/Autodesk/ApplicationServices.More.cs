// Stands in for the host (AutoCAD): more of the document collection (counting, enumerating,
// opening and closing drawings), the editor's view of the drawing and the application's zoom,
// with only the members the project calls.
using System;
using System.Collections;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public partial class DocumentCollection : IEnumerable
    {
        public int Count => documents.Count;
        public IEnumerator GetEnumerator() => documents.GetEnumerator();

        /// <summary>Opens a drawing file (DwgFiles.cs); it becomes active when set as MdiActiveDocument.</summary>
        public Document Open(string fileName, bool forReadOnly)
        {
            var database = new Database(false, true);
            database.ReadDwgFile(fileName, forReadOnly ? FileShare.Read : FileShare.None, true, "");
            var document = new Document(database, fileName) { IsReadOnly = forReadOnly };
            documents.Add(document);
            return document;
        }

        /// <summary>The view of the active drawing: its centre and height, kept as VIEWCTR and VIEWSIZE.</summary>
        public void ZoomCenter(object Center, double Magnify)
        {
            var center = (double[])Center;
            MdiActiveDocument.Database.Variables["VIEWCTR"] = new Point3d(center[0], center[1], center[2]);
            MdiActiveDocument.Database.Variables["VIEWSIZE"] = Magnify;
        }

        /// <summary>Closing the active drawing makes the last one opened active.</summary>
        internal void Close(Document document)
        {
            documents.Remove(document);
            if (MdiActiveDocument == document) MdiActiveDocument = documents.Count > 0 ? documents[documents.Count - 1] : null;
        }
    }

    public partial class Document
    {
        public bool IsReadOnly { get; internal set; }
        public void CloseAndDiscard() => Application.DocumentManager.Close(this);
    }

    public partial class DocumentCollectionEventArgs : EventArgs
    {
        public Document Document { get; }
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public partial interface AcadApplication
    {
        void ZoomCenter(object Center, double Magnify);
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class Editor
    {
        /// <summary>The stand-in keeps its drawings in the world coordinate system.</summary>
        public Matrix3d CurrentUserCoordinateSystem => Matrix3d.Identity;

        /// <summary>A temporary vector on the screen: the stand-in has no screen, so nothing is drawn or kept.</summary>
        public void DrawVector(Point3d from, Point3d to, int color, bool drawHighlighted) { }
    }
}
