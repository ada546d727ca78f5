/*
 * Shows a grid of drawings for one style type, where the user marks which drawings to include and
 * opens a style picker for each. Initialize builds the Drawings collection and marks the starting
 * document included. It then fills the grid with that document first and checked, followed by
 * every other drawing unchecked. The dirty-state handler commits each checkbox toggle at once, so
 * CellValueChanged fires and copies the check into the matching Drawing's Include flag. The Pick
 * Styles button includes its drawing, makes it the active document, and shows a modal tree view
 * over it while that document is locked.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using System;
using System.Windows.Forms;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public partial class DrawingStyleSelection : UserControl
    {
        private Civil3D.Styles.Data.StyleType StyleType { get; set; }
        public Civil3D.Styles.Data.Drawings Drawings;

        public DrawingStyleSelection()
        {
            InitializeComponent();
        }

        private void DrawingStyleSelection_Load(object sender, EventArgs e)
        {

        }

        public void Initialize(Civil3D.Styles.Data.StyleType styleType)
        {
            Drawings = new Civil3D.Styles.Data.Drawings(styleType);
            // The starting document is included by default, matching the checked box its row is
            // given below.
            Drawings.Find(c => c.Name == Drawings.StartingDocument.Name).Include = true;
            StyleType = styleType;

            PopulateDrawingGridView();
        }

        private void PopulateDrawingGridView()
        {
            gvDrawingStyleSelection.Rows.Clear();
            // The starting document always takes the first row; its check value is passed as the
            // string form of true.
            gvDrawingStyleSelection.Rows.Add(new object[] { true.ToString(), Drawings.StartingDocument.Name, "..." });

            foreach(Civil3D.Styles.Data.Drawing drawing in Drawings)
            {
                // Skips the starting document so it is not listed twice.
                if(drawing.Name != Drawings.StartingDocument.Name)
                {
                    gvDrawingStyleSelection.Rows.Add(new object[] { false.ToString(), drawing.Name, "..." });
                }
            }
        }

        private void gvDrawingStyleSelection_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the column header arrives with row index -1 and is ignored.
            if (e.RowIndex == -1) return;

            DataGridViewTextBoxCell DrawingNameCell = (DataGridViewTextBoxCell)gvDrawingStyleSelection.Rows[e.RowIndex].Cells["DrawingName"];
            DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)gvDrawingStyleSelection.Rows[e.RowIndex].Cells["Include"];

            // Rows map back to drawings by name, and Find returns the first drawing whose name
            // matches exactly.
            Civil3D.Styles.Data.Drawing drawing = Drawings.Find(c => c.Name == DrawingNameCell.Value.ToString());

            DataGridViewColumn column = gvDrawingStyleSelection.Columns[e.ColumnIndex];

            // Only the button column acts here; checkbox clicks reach the data through
            // CellValueChanged.
            if (column.Name == "Styles")
            {
                cell.Value = true;
                drawing.Include = true;

                // The drawing is activated before locking, so the lock below applies to that
                // drawing's document.
                SetActiveDrawing(drawing.Name);

                // The document lock is held until the modal tree view closes.
                using (Application.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    TreeView.TreeViewView treeView = new TreeView.TreeViewView();

                    treeView.DataContext = new TreeView.CategoriesViewModel(drawing);

                    Application.ShowModalWindow(treeView);
                }
            }
        }

        private void gvDrawingStyleSelection_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (gvDrawingStyleSelection.Columns[e.ColumnIndex].Name == "Include")
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)gvDrawingStyleSelection.Rows[e.RowIndex].Cells["Include"];
                DataGridViewTextBoxCell DrawingNameCell = (DataGridViewTextBoxCell)gvDrawingStyleSelection.Rows[e.RowIndex].Cells["DrawingName"];
                // Mono's grid (unlike the host's) raises this while Rows.Add fills the row, before its name is set.
                if (DrawingNameCell.Value == null) return;
                Civil3D.Styles.Data.Drawing drawing = Drawings.Find(c => c.Name == DrawingNameCell.Value.ToString());

                if ((bool)cell.Value == false) drawing.Include = false;
                else drawing.Include = true;
            }

            gvDrawingStyleSelection.Invalidate();
        }

        private void gvDrawingStyleSelection_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Without this commit, a checkbox toggle would only raise CellValueChanged after the
            // cell lost focus.
            if (gvDrawingStyleSelection.IsCurrentCellDirty) gvDrawingStyleSelection.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        public void SetActiveDrawing(string drawingName)
        {
            // Names are compared exactly and the first match wins; with no match, the active
            // document is left unchanged.
            foreach(Document drawing in Application.DocumentManager)
            {
                if(drawing.Name == drawingName)
                {
                    Application.DocumentManager.MdiActiveDocument = drawing;
                    break;
                }
            }
        }

    }
}
