/*
 * Builds a sorted list of one document's linetypes. The constructor sets Document, fills the list,
 * then sorts it, so populateList depends on Document being set first. populateList locks the
 * document and walks the linetype table in one transaction. It wraps each record that passes its
 * filters in a Linetype and adds it. An AutoCAD runtime error aborts the transaction and is
 * reported in the editor.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

using System.Collections.Generic;


namespace PrivaNex.AutoCAD.Objects
{
    public class Linetypes : List<Linetype>
    {
        public Document Document { get; protected set; }

        public Linetypes(Document document)
        {
            Document = document;
            populateList();
            // Sorted ordinally by name through Linetype.CompareTo.
            Sort();
        }

        private void populateList()
        {
            Database db = Document.Database;
            Editor ed = Document.Editor;
            Autodesk.AutoCAD.DatabaseServices.TransactionManager tm = db.TransactionManager;

            using (Document.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (LinetypeTable lt = (LinetypeTable)tm.GetObject(db.LinetypeTableId, OpenMode.ForWrite))
                    {
                        try
                        {
                            foreach (ObjectId id in lt)
                            {
                                // The table enumerator can still yield erased records, so they are
                                // skipped before being opened.
                                if (!id.IsErased)
                                {
                                    var record = (LinetypeTableRecord)tr.GetObject(id, OpenMode.ForRead, false);
                                    // External reference linetypes, whose names contain "|", are
                                    // left out.
                                    if (!record.Name.Contains("|"))
                                    {
                                        Add(new Linetype(Document, record));
                                    }


                                }
                            }
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // Records read before the failure remain in the list.
                            tr.Abort();
                            // Failures surface only as this editor message; the constructor still
                            // sorts and returns whatever was added.
                            ed.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }
    }
}
