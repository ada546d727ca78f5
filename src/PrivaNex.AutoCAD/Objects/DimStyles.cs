/*
 * Builds a name-sorted list of the dimension styles in a document when constructed. populateList
 * walks the dimension style table under a document lock and one transaction, and wraps each live
 * record whose name has no '|'. Sort then orders the wrappers through DimStyle.CompareTo.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using System.Collections.Generic;

namespace PrivaNex.AutoCAD.Objects
{
    public class DimStyles : List<DimStyle>
    {
        public Document Document { get; protected set; }

        public DimStyles(Document document)
        {
            Document = document;
            populateList();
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
                    using (DimStyleTable dst = (DimStyleTable)tm.GetObject(db.DimStyleTableId, OpenMode.ForWrite))
                    {
                        try
                        {
                            foreach (ObjectId id in dst)
                            {
                                if (!id.IsErased)
                                {
                                    var record = (DimStyleTableRecord)tr.GetObject(id, OpenMode.ForRead, false);
                                    // Names with '|' are styles that come from an external
                                    // reference (xref|style), so only the drawing's own styles are
                                    // listed.
                                    if (!record.Name.Contains("|"))
                                    {
                                        Add(new DimStyle(Document, record));
                                    }


                                }
                            }
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // On an AutoCAD error the transaction is rolled back and the message
                            // is shown. Styles added before the failure stay in the list and are
                            // still sorted by the constructor.
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }









    }
}
