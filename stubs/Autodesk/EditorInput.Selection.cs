// Stands in for the host (AutoCAD): selecting objects for the next command (the pickfirst
// selection), with only the members the project calls.
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.AutoCAD.EditorInput
{
    public partial class Editor
    {
        /// <summary>The objects selected for the next command.</summary>
        internal ObjectId[] PickFirst { get; set; } = new ObjectId[0];
    }
}

namespace Autodesk.AutoCAD.Internal
{
    public static partial class Utils
    {
        /// <summary>Makes the objects the active drawing's pickfirst selection.</summary>
        public static void SelectObjects(ObjectId[] selection) =>
            Application.DocumentManager.MdiActiveDocument.Editor.PickFirst = (ObjectId[])selection.Clone();
    }
}
