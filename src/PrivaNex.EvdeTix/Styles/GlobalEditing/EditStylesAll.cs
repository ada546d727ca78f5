/*
 * Applies two optional edits, a created-by value and a prefix/suffix rename, to the checked styles
 * of every drawing marked Include, and to their child styles. On load the created-by box holds the
 * Windows user name and both options start unticked, so OK changes nothing until one is ticked. OK
 * makes each included drawing active before editing its styles, because EditStyle takes its
 * database and editor from the active document. When all drawings are done, the starting document
 * is made active again and the form closes.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.Civil3D.Styles.Data;
using System;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    /// <summary>
    /// Edits styles of every type: created-by and prefix/suffix on the checked styles of the
    /// included drawings.
    /// </summary>
    public partial class EditStylesAll : Form
    {
        public EditStylesAll()
        {
            InitializeComponent();
        }

        private void EditStylesAll_Load(object sender, EventArgs e)
        {
            // Prefilled so that ticking created-by stamps the current login name unless the user
            // types another.
            editStyleCreatedBy.Value = Environment.UserName;
            editStyleCreatedBy.Checked = false;
            editStylePrefixSuffix.Checked = false;
            drawingStyleSelection.Initialize(StyleType.All);
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
            foreach (Drawing drawing in drawingStyleSelection.Drawings)
            {
                if (drawing.Include)
                {
                    // This must come before EditStyle, which opens styles through the active
                    // document's database.
                    drawingStyleSelection.SetActiveDrawing(drawing.Name);
                    foreach (Category category in drawing.Categories.Flattened)
                    {
                        foreach (Style style in category.StyleCollection)
                        {
                            // EditStyle visits the style's children itself.
                            EditStyle(style);
                        }
                    }
                }
            }

            // The loop leaves the last included drawing active, so the drawing that was active at
            // the start is restored.
            Application.DocumentManager.MdiActiveDocument = drawingStyleSelection.Drawings.StartingDocument;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also has DialogResult.Cancel and is the form's CancelButton, so Escape
            // closes the form the same way.
            Close();
        }

        /// <summary>
        /// Edits the style when it is checked, then each of its child styles the same way.
        /// </summary>
        private void EditStyle(Style style)
        {
            // Each call opens and commits its own transaction, even for an unchecked style; the
            // children are edited afterwards, each in a separate transaction.
            Autodesk.AutoCAD.EditorInput.Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
            Database database = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                using (DocumentLock documentLock = Application.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    // An unchecked style is left unchanged, but its children are still visited
                    // below.
                    if (style.Checked)
                    {
                        StyleBase styleBase = transaction.GetObject(style.ObjectId, OpenMode.ForWrite) as StyleBase;

                        if (editStyleCreatedBy.Checked)
                        {
                            try
                            {
                                // A failure is written to the command line and the rename below is
                                // still tried, so one bad style does not stop the batch.
                                styleBase.CreateBy = editStyleCreatedBy.Value;
                            }
                            catch (System.Exception exception)
                            {
                                editor.WriteMessage("\n " + exception.Message);
                                editor.WriteMessage("\nProblem setting CreatedBy for " + styleBase.Name);
                            }
                        }

                        if (editStylePrefixSuffix.Checked)
                        {
                            try
                            {
                                // The new name is derived from the current name by the
                                // prefix/suffix control.
                                styleBase.Name = editStylePrefixSuffix.AddRemovePrefixSuffix(styleBase.Name);
                            }
                            catch (System.Exception exception)
                            {
                                editor.WriteMessage("\n " + exception.Message);
                                editor.WriteMessage("\nProblem renaming " + styleBase.Name);
                            }
                        }
                    }
                    transaction.Commit();
                }
            }

            // Recursion follows the style tree, so its depth equals the depth of nesting.
            foreach (Style child in style.Children)
            {
                EditStyle(child);
            }
        }
    }
}
