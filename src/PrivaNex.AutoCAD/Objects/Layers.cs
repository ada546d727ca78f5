/*
 * Builds a name-sorted list of Layer wrappers for a document's layers when constructed.
 * populateList opens the layer table under a document lock and walks its ids. It keeps each
 * non-erased layer that does not come from an external reference and is neither frozen nor locked,
 * and the constructor then sorts the result. LayerDialogViewModel uses this list as the set of
 * layers offered for selection.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using System.Collections.Generic;

namespace PrivaNex.AutoCAD.Objects
{
    /// <summary>
    /// Class Layers.
    /// Implements the <see cref="System.Collections.Generic.List{PrivaNex.AutoCAD.Objects.Layer}" />
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{PrivaNex.AutoCAD.Objects.Layer}" />
    public class Layers : List<Layer>
    {
        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <value>The document.</value>
        public Document Document { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Layers" /> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public Layers(Document document)
        {
            Document = document;
            populateList();
            Sort();
        }

        /// <summary>
        /// Populates the list.
        /// </summary>
        private void populateList()
        {
            Database db = Document.Database;
            Editor ed = Document.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            // Locking the document lets the layer table be opened for write even when this runs
            // from outside a command.
            using (Document.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (LayerTable lt = (LayerTable)tm.GetObject(db.LayerTableId, OpenMode.ForWrite))
                    {
                        try
                        {
                            foreach (ObjectId id in lt)
                            {
                                if (!id.IsErased)
                                {
                                    var record = (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead, false);
                                    // Example: a layer named "Base|Walls" is skipped as
                                    // xref-dependent, and a local layer "Walls" is skipped as well
                                    // if it is frozen or locked.
                                    if (!record.Name.Contains("|") && !record.IsFrozen && !record.IsLocked)
                                    {
                                        Add(new Layer(Document, record));
                                    }


                                }
                            }
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // Layers added before the error stay in the list and are still sorted
                            // by the constructor.
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }
    }
}
