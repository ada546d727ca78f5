/*
 * Copies styles chosen in one open drawing, the source, into other open drawings. On load it makes
 * sure a second drawing is open, builds the Drawings collection, fills the source combo and
 * selects the first document that is not the starting one. Each change of source refills the
 * target grid, whose Include check boxes write back to the matching Drawing. Pick Styles shows a
 * tree view over the source Drawing; Import walks every flattened category and style and exports
 * each checked style to each included target with the chosen conflict rule. Documents this dialog
 * opened are closed unsaved on close when the box is ticked.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.Civil3D.Styles.Data;
using PrivaNex.AutoCAD;
using PrivaNex.EvdeTix.Styles.TreeView;
using PrivaNex.Civil3D.Styles;

using CADApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using OpenFileDialog = Autodesk.AutoCAD.Windows.OpenFileDialog;
using PrivaNex.Civil3D;
using System.Collections.Generic;

namespace PrivaNex.EvdeTix.Styles.Import
{
    public partial class ImportStyles : Form
    {
        /// <summary>
        /// Rename is returned only when neither Overwrite nor Ignore is checked; Overwrite starts
        /// checked.
        /// </summary>
        public Autodesk.Civil.StyleConflictResolverType StyleConflictResolverType
        {
            get
            {
                if (rbOverwrite.Checked)
                    return StyleConflictResolverType.Override;
                else if (rbIgnore.Checked)
                    return StyleConflictResolverType.Ignore;
                else return StyleConflictResolverType.Rename;
            }
        }
        /// <summary>
        /// Built in Load; entries are matched to documents by full Name here, but to grid rows by
        /// file name only.
        /// </summary>
        public Drawings Drawings;
        /// <summary>
        /// Every document opened by this dialog, from the first prompt or from Open..., so
        /// FormClosed can discard exactly these and leave documents the user already had open
        /// alone.
        /// </summary>
        public List<Autodesk.AutoCAD.ApplicationServices.Document> OpenedDrawings = new List<Autodesk.AutoCAD.ApplicationServices.Document>();
        /// <summary>
        /// Source document, set from the combo selection; it stays null until a selection is made.
        /// </summary>
        public Autodesk.AutoCAD.ApplicationServices.Document ExportDoc = null;
        public ImportStyles()
        {
            InitializeComponent();
        }

        private void ImportStylesNet_Load(object sender, EventArgs e)
        {
            // With fewer than two documents there is no second drawing to copy between, so the
            // user is asked to open some; cancelling that prompt closes the form.
            if (CADApp.DocumentManager.Count < 2)
            {
                if (!OpenDrawingInitially())
                {
                    this.Close();
                    return;
                }
            }

            Drawings = new Drawings();
            // The starting document is included by default, so its row appears ticked in the grid.
            Drawings.Find(c => c.Name == Drawings.StartingDocument.Name).Include = true;

            foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in CADApp.DocumentManager)
            {
                cmbDrawingList.Items.Add(Path.GetFileName(doc.Name));
            }

            cmbDrawingList.Sorted = true;

            // Setting SelectedItem raises SelectedIndexChanged, which sets ExportDoc and fills the
            // grid.
            foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in CADApp.DocumentManager)
            {
                if (doc != Drawings.StartingDocument)
                {
                    cmbDrawingList.SelectedItem = Path.GetFileName(doc.Name);
                    break;
                }
            }

            // Leaves the starting document active once setup is done.
            CADApp.DocumentManager.MdiActiveDocument = Drawings.StartingDocument;

        }

        /// <summary>
        /// Rows are rebuilt from the Drawings entries, so Include ticks survive a change of source.
        /// The starting document goes first unless it is the source; other documents follow only if
        /// they are neither the source nor read-only.
        /// </summary>
        private void PopulateDrawingGridView()
        {
            gvDrawingStyleSelection.Rows.Clear();
            Drawing drawing;
            if (Drawings.StartingDocument != ExportDoc)
            {
                drawing = Drawings.Find(c => c.Name == Drawings.StartingDocument.Name);
                gvDrawingStyleSelection.Rows.Add(new object[] { drawing.Include, Path.GetFileName(Drawings.StartingDocument.Name) });
            }

            foreach (Autodesk.AutoCAD.ApplicationServices.Document openDoc in CADApp.DocumentManager)
            {
                if (openDoc != Drawings.StartingDocument && openDoc != ExportDoc && !openDoc.IsReadOnly)
                {
                    drawing = Drawings.Find(c => c.Name == openDoc.Name);
                    gvDrawingStyleSelection.Rows.Add(new object[] { drawing.Include, Path.GetFileName(openDoc.Name) });
                }
            }
        }

        /// <summary>
        /// The first document whose file name equals the selected text wins, so two files with the
        /// same name in different folders resolve to whichever the manager enumerates first.
        /// </summary>
        private void cmbDrawingList_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in CADApp.DocumentManager)
            {
                if (Path.GetFileName(doc.Name) == cmbDrawingList.SelectedItem.ToString())
                {
                    ExportDoc = doc;
                    break;
                }
            }

            PopulateDrawingGridView();
        }

        /// <summary>
        /// Files are opened read-only, so the grid's IsReadOnly test keeps them out of the targets;
        /// they can only serve as sources.
        /// </summary>
        private void btnOpenDwg_Click(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.ApplicationServices.Document docStart = CADApp.DocumentManager.MdiActiveDocument;

            OpenFileDialog openFileDialog = new OpenFileDialog(
              "Select Drawing(s) to Import From", "", "dwg;dwt", "",
              OpenFileDialog.OpenFileDialogFlags.AllowMultiple
            );
            openFileDialog.GetFilenames();
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                string[] filenames = openFileDialog.GetFilenames();

                String firstfilename = filenames[0];

                foreach (string filename in filenames)
                {
                    var doc = CADApp.DocumentManager.Open(filename, true);
                    // Each new document is made active before the Drawing is built, because it is
                    // paired with CivilApplication.ActiveDocument.
                    CADApp.DocumentManager.MdiActiveDocument = doc;
                    Drawings.Add(new Drawing(doc, CivilApplication.ActiveDocument));
                    OpenedDrawings.Add(doc);
                }

                cmbDrawingList.BeginUpdate();
                cmbDrawingList.Items.Clear();

                foreach (Autodesk.AutoCAD.ApplicationServices.Document doc in CADApp.DocumentManager)
                {
                    cmbDrawingList.Items.Add(Path.GetFileName(doc.Name));
                }

                cmbDrawingList.Sorted = true;
                // Selecting the first chosen file makes it the source through
                // SelectedIndexChanged.
                cmbDrawingList.SelectedItem = Path.GetFileName(firstfilename);

                cmbDrawingList.EndUpdate();

                PopulateDrawingGridView();
            }
            // Restores the previously active document whether or not files were chosen.
            CADApp.DocumentManager.MdiActiveDocument = docStart;
        }

        private void gvDrawingStyleSelection_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only Include edits change the model; the DrawingName column is read-only.
            if (gvDrawingStyleSelection.Columns[e.ColumnIndex].Name == "Include")
            {
                var includeCell = (DataGridViewCheckBoxCell)gvDrawingStyleSelection.Rows[e.RowIndex].Cells["Include"];
                var drawingNameCell = (DataGridViewTextBoxCell)gvDrawingStyleSelection.Rows[e.RowIndex].Cells["DrawingName"];
                // Mono's grid (unlike the host's) raises this while Rows.Add fills the row, before its name is set.
                if (drawingNameCell.Value == null) return;

                var drawing = Drawings.Find(c => Path.GetFileName(c.Name) == drawingNameCell.Value.ToString());
                // The row is mapped back to its Drawing by file name, then the tick is copied to
                // Include.
                if (!(bool)includeCell.Value)
                    drawing.Include = false;
                else drawing.Include = true;
            }
            gvDrawingStyleSelection.Invalidate();
        }

        /// <summary>
        /// Activates and locks the source while the modal tree view works on its Drawing.
        /// </summary>
        private void btnPickStyles_Click(object sender, EventArgs e)
        {
            CADApp.DocumentManager.MdiActiveDocument = ExportDoc;
            var drawing = Drawings.Find(c => c.Name == ExportDoc.Name);
            using (var dlock = CADApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                var treeView = new PrivaNex.EvdeTix.Styles.TreeView.TreeViewView();
                treeView.DataContext = new CategoriesViewModel(drawing);
                CADApp.ShowModalWindow(treeView);
            }
        }

        /// <summary>
        /// Only documents this dialog opened are discarded; they were opened read-only.
        /// </summary>
        private void ImportStylesNet_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (OpenedDrawings.Count > 0 && chkCloseOpenedDrawings.Checked)
            {
                foreach (var doc in OpenedDrawings)
                {
                    doc.CloseAndDiscard();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Makes the source the active document before the export loop.
        /// </summary>
        private void btnOkay_Click(object sender, EventArgs e)
        {
            CADApp.DocumentManager.MdiActiveDocument = ExportDoc;
            Drawing drawing = Drawings.Find(c => c.Name == ExportDoc.Name);
            foreach (Category category in drawing.Categories.Flattened)
            {
                foreach (Style style in category.StyleCollection)
                {
                    ExportStyle(style);
                }
            }

            this.Close();
        }

        /// <summary>
        /// Each style gets its own transaction. Every grid row is mapped to its Drawing, and when
        /// that drawing is included and the style is checked, the style is opened for write and
        /// exported to the target database. Children are visited after the commit, each in a new
        /// transaction. For example, a style with two children and three included targets runs
        /// three transactions, each making up to three exports. An unchecked style still has its
        /// children visited.
        /// </summary>
        private void ExportStyle(Style style)
        {
            using (Transaction trans = PrivaNex.AutoCAD.Active.Database.TransactionManager.StartTransaction())
            using (PrivaNex.AutoCAD.Active.Document.LockDocument())
            {

                foreach (DataGridViewRow row in gvDrawingStyleSelection.Rows)
                {
                    var drawingNameCell = (DataGridViewTextBoxCell)row.Cells["DrawingName"];

                    var drawing = Drawings.Find(c => Path.GetFileName(c.Name) == drawingNameCell.Value.ToString());

                    if (drawing.Include)
                    {
                        if (style.Checked)
                        {
                            StyleBase styleBase = trans.GetObject(style.ObjectId, OpenMode.ForWrite) as StyleBase;
                            styleBase.ExportTo(drawing.Document.Database, StyleConflictResolverType);
                        }
                    }
                }
                // Commits once after all target rows have been handled.
                trans.Commit();
            }
            if (style.Children != null)
            {
                foreach (var child in style.Children)
                {
                    ExportStyle(child);
                }
            }
        }

        /// <summary>
        /// Opens each chosen file read-only and records it in OpenedDrawings, then restores the
        /// active document. Returns true only when the user confirmed the dialog.
        /// </summary>
        private bool OpenDrawingInitially()
        {
            bool OpenDrawingSuccess = false;

            Autodesk.AutoCAD.ApplicationServices.Document docStart = CADApp.DocumentManager.MdiActiveDocument;

            OpenFileDialog openFileDialog = new OpenFileDialog(
                "Select drawing(s) to export from",
                "", "dwg;dwt", "",
                OpenFileDialog.OpenFileDialogFlags.AllowMultiple
            );

            openFileDialog.GetFilenames();
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                foreach (string filename in openFileDialog.GetFilenames())
                {
                    OpenedDrawings.Add(CADApp.DocumentManager.Open(filename, true));
                }
                OpenDrawingSuccess = true;
            }

            CADApp.DocumentManager.MdiActiveDocument = docStart;
            return OpenDrawingSuccess;
        }
    }
}
