/*
 * Opens the style tree for the active drawing. It builds a Drawing from the active AutoCAD and
 * Civil documents, wraps it in a CategoriesViewModel and shows the window modally, returning when
 * the window closes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Civil.ApplicationServices;

namespace PrivaNex.EvdeTix.Styles.TreeView
{
    public static class Command
    {
        public static void StyleReflection()
        {
            Civil3D.Styles.Data.Drawing drawing = new Civil3D.Styles.Data.Drawing(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument, CivilApplication.ActiveDocument);

            TreeViewView treeView = new TreeViewView();

            treeView.DataContext = new CategoriesViewModel(drawing);

            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(treeView);
        }
    }
}
